// Stand-in for NGUI's UILabel: a label on the screen, here only its text.
public class UILabel : UnityEngine.MonoBehaviour
{
	public string text = "";
}
