using UnityEngine;

public class Rotate : MonoBehaviour
{
	// Degrees a second.
	[SerializeField] public Vector3 Vector;

	void Update()
	{
		// Per frame: a Vector y of 90 over 0.1 s turns 9 degrees.
		transform.Rotate(Vector.x * Time.deltaTime, Vector.y * Time.deltaTime, Vector.z * Time.deltaTime);
	}
}
