using UnityEngine;

/// <summary>
/// A shot's path: its points are children of this object, so they follow its turn and stretch.
/// </summary>
public class BallTrajectory : MonoBehaviour
{
	// In flight order.
	[SerializeField] public Transform[] Points;
	[SerializeField] public int PointOfFirstBounce;
}
