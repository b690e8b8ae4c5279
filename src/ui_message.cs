/*
 * On click, calls method func on target with values, ignoring missing receivers.
 */
using UnityEngine;

[System.Serializable]
public class ui_message : MonoBehaviour
{
	
	public GameObject target;
	public int values;
    public string func;
    
	public void OnClick()
	{
		target.SendMessage(func,values,SendMessageOptions.DontRequireReceiver);
	}
	
}
