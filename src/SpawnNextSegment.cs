/*
 * Holds next-segment prefabs, a spawn anchor, a fence list, a road flag, and distances of 10 and
 * 30.
 */
using UnityEngine;

public class SpawnNextSegment : MonoBehaviour {

	[SerializeField] GameObject[] _nextSegments;
	private bool _spawnedNext;
	private int _spawnNextDist = 10;
	private int _destroyDist = 30;
	[SerializeField] Transform _nextObjectPosition;
	[SerializeField] public FencesList fencesList;
	[SerializeField] bool IsRoad = true;
}
