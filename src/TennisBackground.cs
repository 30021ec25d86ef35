/*
 * On start, creates TennisBackgrounds/TennisBackground plus the static index, for example
 * TennisBackground3. SelectRandom (0 to 9) or SelectIndex must set that index beforehand.
 */
using UnityEngine;

public class TennisBackground : MonoBehaviour {

	private static int _index = 0;

	// Use this for initialization
	void Start () 
	{	
		GameFactory.CreateGameObject("TennisBackgrounds/TennisBackground" + _index, Vector3.zero, Quaternion.identity);
	}

	public static void SelectRandom()
	{
		_index = Random.Range(0, 10);
	}

	public static void SelectIndex(int index)
	{
		_index = index;
	}
}
