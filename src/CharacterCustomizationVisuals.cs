using UnityEngine;

public class CharacterCustomizationVisuals : MonoBehaviour
{
	[SerializeField] public Transform BallHitPoint;
	[SerializeField] private Material _material;
	[SerializeField] private Renderer[] _renderers;

	/// <summary>
	/// Puts the character's look on its renderers.
	/// </summary>
	public void Refresh()
	{
		for (int i = 0 ; i < _renderers.Length ; i++)
		{
			_renderers[i].material = _material;
		}
	}
}
