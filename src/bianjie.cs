/*
 * A script component holding one GameObject reference named player, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class bianjie : MonoBehaviour
{
	public GameObject player;
}
