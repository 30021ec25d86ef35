using UnityEngine;

/// <summary>
/// Keeps an empty per-frame hook on whatever object carries it.
/// </summary>
public class SetAmbientColors : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{	
	}
}
