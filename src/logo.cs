/*
 * Waits two seconds, then opens help when the "help" preference is 0, including when unset, and
 * mainbar otherwise.
 */
using System;
using System.Collections;

[Serializable]
public class logo : UnityEngine.MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new UnityEngine.WaitForSeconds(2);
		if (UnityEngine.PlayerPrefs.GetInt("help") == 0) UnityEngine.Application.LoadLevel("help");
		else UnityEngine.Application.LoadLevel("mainbar");
	}
	public virtual void Main()
	{
	}
}
