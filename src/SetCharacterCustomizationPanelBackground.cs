/*
 * Waits 0.02 seconds after start, then tints the customization controller's background panel with
 * the serialized color.
 */
using UnityEngine;

public class SetCharacterCustomizationPanelBackground : MonoBehaviour {

	[SerializeField] private Color _color;

	// Use this for initialization
	void Start () 
	{	
		Invoke("Init", 0.02f);
	}

	void Init()
	{
		CharacterCustomizationController.Instance.BackgroundPanel.color = _color;
	}
}
