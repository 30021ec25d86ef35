using UnityEngine;

/// <summary>
/// Materials shared by the road items.
/// </summary>
public class MaterialRefrences : MonoBehaviour
{
	[SerializeField] public Material MaterialDestroyed;
	[SerializeField] public Material MaterialDestroyedTransparent;

	public static MaterialRefrences Instance;

	void Start()
	{
		Instance = this;
	}
}
