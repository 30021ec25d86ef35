using UnityEngine;

public class SetRandomMaterial : MonoBehaviour {

	[SerializeField] private Material[] _materials;
	[SerializeField] private Renderer[] _renderers;

	// Use this for initialization
	void Start () 
	{	
		// One index is drawn for all renderers, so they all get the same material; Random.Range
		// with ints excludes the upper bound.
		int idx = Random.Range(0, _materials.Length);

		for (int i = 0 ; i < _renderers.Length ; i++)
		{
			_renderers[i].material = _materials[idx];
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
	
	}
}
