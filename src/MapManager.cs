/*
 * A MonoBehaviour whose Start and Update are both empty, so it does nothing.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
	#region MonoBehaviour method
	void Start()
	{

	}

	void Update()
	{

	}
    #endregion
}
