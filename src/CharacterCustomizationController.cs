using UnityEngine;
using UnityEngine.UI;

public class CharacterCustomizationController : MonoBehaviour
{
	[SerializeField] public Image BackgroundPanel;

	public static CharacterCustomizationController Instance;

	void Start()
	{
		// Set in Start, not Awake, so earlier readers find it null.
		Instance = this;
	}
}
