using UnityEngine;

public class SetRandomRotationSpeed : MonoBehaviour {

	[SerializeField] private float _min;
	[SerializeField] private float _max = 1f;
	[SerializeField] private Rotate _rotate;

	// Use this for initialization
	void Start () {

		// Only the y component is randomized; the float overload includes both _min and _max.
		_rotate.Vector = new Vector3(0, Random.Range(_min, _max), 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
