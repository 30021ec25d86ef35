/*
 * On start, spawns one turret from the Game/Turret resource at a randomly chosen pickup position.
 * Its z is replaced by a random value from 4.5 to 14, capped at the optional max-z transform, and
 * its x is kept in _lastObjX.
 */
using UnityEngine;

public class SegmentPickups : MonoBehaviour {

	[SerializeField] private Transform[] _pickupPositions;
	[SerializeField] private Transform _maxZTransform;
	private float _lastObjX;

	// Use this for initialization
	void Start () {	
		CreateTurret();
	}

	void Init()
	{
	}

	void CreateTurret()
	{
		int idx = Random.Range(0, _pickupPositions.Length);
		Vector3 pos = _pickupPositions[idx].position;
		pos.z = Random.Range(4.5f, 14f);

		if (_maxZTransform != null)
		{
			if (pos.z > _maxZTransform.position.z)
			{
				pos.z = _maxZTransform.position.z;
			}
		}

		GameObject turret = GameFactory.CreateGameObject("Game/Turret", pos, Quaternion.identity);
		turret.transform.position = pos;
		_lastObjX = pos.x;
	}

	void CreateStandardPickup()
	{
	}
}
