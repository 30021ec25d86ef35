/*
 * After 0.2 seconds, turns the object to a random whole-degree yaw from 0 to 359.
 */
using UnityEngine;

public class SetRandomRotationStart : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Invoke("Rotate", 0.2f);
	}
	
	void Rotate()
	{
		transform.Rotate( 0f, Random.Range(0, 360), 0f);
	}
}
