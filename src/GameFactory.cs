using UnityEngine;

public static class GameFactory
{
	public static GameObject CreateGameObject(string path, Vector3 position)
	{
		return CreateGameObject(path, position, Quaternion.identity);
	}

	/// <summary>
	/// Makes an instance of the Resources prefab at path.
	/// </summary>
	public static GameObject CreateGameObject(string path, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(Resources.Load(path) as GameObject, position, rotation);
	}
}
