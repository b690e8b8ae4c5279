/*
 * An empty script component that every plane prefab carries.
 */
using UnityEngine;

[System.Serializable]
public class ai_sys : MonoBehaviour
{
}
