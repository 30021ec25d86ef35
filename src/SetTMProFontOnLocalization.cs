/*
 * On start, loads Fonts/<language>_FONT from Resources for the current language, for example
 * Fonts/RU_FONT, and assigns it to the text; Russian text also gets its margin y set to 15.
 */
using UnityEngine;
using TMPro;

public class SetTMProFontOnLocalization : MonoBehaviour {

	[SerializeField] TextMeshProUGUI _textMesh;

	// Use this for initialization
	void Start () 
	{	
		string lang = Language.CurrentLanguage().ToString();
		string resLocation = "Fonts/" + lang + "_FONT";
		TextMeshProFont fontAsset = Resources.Load(resLocation) as TextMeshProFont;
		Debug.Log("fontAsset = " + fontAsset);
		_textMesh.font = fontAsset;

		if ( lang == "RU")
		{
			var margin = _textMesh.margin;
			margin.y = 15;
			_textMesh.margin = margin;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
