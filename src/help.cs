/*
 * Plays a timed tutorial. It marks PlayerPrefs help as seen, shows help0 to help5 one after
 * another, then removes the banner if loading.showad is set and loads the loading scene with
 * levelname set to mainbar.
 */
using UnityEngine;
using System.Collections;
using Prime31;

[System.Serializable]
public class help : MonoBehaviour
{
		public GameObject help0;
		public GameObject help1;
		public GameObject help2;
		public GameObject help3;
		public GameObject help4;
		public GameObject help5;
		public virtual IEnumerator  Start ()
		{
				PlayerPrefs.SetInt ("help", 1);
				// Panels stay up for 5, 4, 10, 10, 12 and 7 seconds, so the scene switches about
				// 52 seconds after Start.
				yield return new WaitForSeconds (2);
				help0.SetActive (true);
				yield return new WaitForSeconds (5);
				help0.SetActive (false);
				help1.SetActive (true);
				yield return new WaitForSeconds (4);
				help1.SetActive (false);
				help2.SetActive (true);
				yield return new WaitForSeconds (10);
				help2.SetActive (false);
				help3.SetActive (true);
				yield return new WaitForSeconds (10);
				help3.SetActive (false);
				help4.SetActive (true);
				yield return new WaitForSeconds (12);
				help4.SetActive (false);
				help5.SetActive (true);
				yield return new WaitForSeconds (7);
				help5.SetActive (false);
				yield return new WaitForSeconds (2);
				if (loading.showad) {
						AdMobAndroid.destroyBanner ();
				}
				loading.levelname = "mainbar";
				Application.LoadLevel ("loading");
		}

		public virtual void Update ()
		{
		}

		public void Main ()
		{
		}
}
