/*
 * Each time the object is enabled, tints every reticle sprite dark blue or white, following the
 * static IsDark flag that the court-material picker sets. Start publishes the instance as
 * TargetReticle.Instance.
 */
using UnityEngine;

public class TargetReticle : MonoBehaviour {

	[SerializeField] private SpriteRenderer[] _renderers;
	[SerializeField] private Color _colorWhite;
	[SerializeField] private Color _colorDarkBlue;
	public static bool IsDark;

	public static TargetReticle Instance = null;

	void OnEnable()
	{
		if (IsDark)
		{
			SetColors(_colorDarkBlue);
		}
		else
		{
			SetColors(_colorWhite);
		}
	}

	void Start () 
	{	
		Instance = this;
	}

	void Update () 
	{	
	}

    private void SetColors(Color color)
	{
		for (int i = 0 ; i < _renderers.Length ; i++)
		{	
			// Only the RGB changes; each sprite keeps its current alpha.
			float a = _renderers[i].color.a;
			Color newColor = color;
			newColor.a = a;
			_renderers[i].color = newColor;
		}
	}
}
