/*
 * Gives the court's inner and outer renderers two different random materials from _materials. In
 * tournament mode the first pick is stored in TournamentRegistry, and while its flag stays set,
 * later loads reuse those indices instead of drawing again.
 */
using UnityEngine;

public class SetTennisFieldMaterial : MonoBehaviour {

	[SerializeField] private Material[] _materials;
	[SerializeField] private Renderer _rendererInner;
	[SerializeField] private Renderer _rendererOuter;

	private int _indexInner;
	private int _indexOuter;

	// Use this for initialization
	void Start () 
	{	
		if (GameModel.TennisGameMode == TennisGameMode.Tournament)
		{
			if (TournamentRegistry.TournamentFieldColorsSet == false)
			{
				SetRandomColors();

				TournamentRegistry.CourtInnerColorIndex = _indexInner;
				TournamentRegistry.CourtOuterColorIndex = _indexOuter;
				TournamentRegistry.TournamentFieldColorsSet = true;
				return;
			}

			_indexInner = TournamentRegistry.CourtInnerColorIndex;
			_indexOuter = TournamentRegistry.CourtOuterColorIndex;
			SetColors(_indexInner, _indexOuter);
		}
		else
		{
			SetRandomColors();
		}
	}

	void SetRandomColors()
	{
		_indexInner = Random.Range(0, _materials.Length);

		// An inner index of 0 switches the target reticle to its dark color, which is applied when
		// a reticle is next enabled.
		if (_indexInner == 0)
		{
			TargetReticle.IsDark = true;
		}
		else
		{
			TargetReticle.IsDark = false;
		}

		_indexOuter = GetNewInt(_indexInner);
		SetColors(_indexInner, _indexOuter);
	}

	void SetColors(int indexInner, int indexOuter)
	{
		_rendererInner.material = _materials[_indexInner];
		_rendererOuter.material = _materials[_indexOuter];
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private int GetNewInt(int excludedIndex)
	{
		int x = Random.Range(0, _materials.Length);

		// Redraws until the index differs from the inner one, so ending the loop needs at least
		// two materials.
		while(x == excludedIndex)
		{
			x = Random.Range(0, _materials.Length);
		}

		return x;
	}
}
