/*
 * On start, initializes localization, then sets the text to the translation of the _langText key.
 */
using UnityEngine;
using TMPro;

public class TMPROLocalization : MonoBehaviour {

	[SerializeField] private TextMeshProUGUI _textMesh;
	[SerializeField] private string _langText;

	// Use this for initialization
	void Start () 
	{	
		LocalizationRegistry.Init();
		_textMesh.text = Language.Get(_langText);
	}
}
