using UnityEngine;

/// <summary>
/// A road segment's fences; SpawnNextSegment holds one and calls nothing on it.
/// </summary>
public class FencesList : MonoBehaviour
{
}
