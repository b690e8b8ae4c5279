/*
 * Holds static selections that carry over between scenes, and as a transition scene waits two
 * seconds at full volume before loading levelname, which callers must set first.
 */
using System;
using System.Collections;

[Serializable]
public class loading : UnityEngine.MonoBehaviour
{
	[NonSerialized] public static bool acefight;
	[NonSerialized] public static string levelname;
	[NonSerialized] public static int plane_id;
	[NonSerialized] public static bool gamestart;
	[NonSerialized] public static bool showad;
	[NonSerialized] public static int select_mission;
	[NonSerialized] public static int bosstype;
	[NonSerialized] public static int select_stage;
	public virtual IEnumerator Start()
	{
		UnityEngine.AudioListener.volume = 1;
		yield return new UnityEngine.WaitForSeconds(2);
		UnityEngine.Application.LoadLevel(levelname);
	}
	public virtual void Main()
	{
	}
}
