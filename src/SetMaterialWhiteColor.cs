using UnityEngine;
using UnityEngine.SceneManagement;

public class SetMaterialWhiteColor : MonoBehaviour {

	[SerializeField] private Material _gameMaterial;

	// Use this for initialization
	void Start () {
		// Only the Game and Outro2 scenes swap in the game material; in every other scene the
		// renderer keeps its material.
		if (SceneManager.GetActiveScene().name == "Game" ||
		    SceneManager.GetActiveScene().name == "Outro2")
		{
			Invoke("SetColor", 0.1f);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void SetColor()
	{
		// Assigning sharedMaterial changes the asset that every renderer using it shares, not just
		// this object's instance.
		GetComponent<Renderer>().sharedMaterial = _gameMaterial;
	}
}
