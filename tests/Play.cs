using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts scenes and points for the tests as the game's own start would, on the stand-in's frames.
/// </summary>
static class Play
{
	public const float Frame = 1f / 60f;

	/// <summary>
	/// An empty scene and a new match with the default settings.
	/// </summary>
	public static void NewScene(string name = "Game", int seed = 3)
	{
		SceneManager.LoadScene(name);
		UnityEngine.Random.InitState(seed);
		GameModel.TennisGameScoring = new TennisScore();
		GameModel.TennisGameMode = TennisGameMode.SingleMatch;
		GameModel.TennisGameState = TennisGameState.OpponentServe;
		GameModel.Player1Lost = false;
		GameModel.PlayerWasLastToServe = false;
		GameModel.BallTrail = 0;
		GameModel.BallPassesThroughPlayer = false;
		GameModel.BirdEnabled = false;
		GameModel.OpponentInfo = null;
		GameModel.Difficulty = 0.5f;
	}

	/// <summary>
	/// The example's court scene, run for half a second.
	/// </summary>
	public static CourtScene Court(int seed = 3)
	{
		NewScene("Game", seed);
		var scene = CourtScene.Build();
		Host.Run(0.5f);
		return scene;
	}

	public static Transform Marker(float x, float z)
	{
		var marker = new GameObject("Marker");
		marker.transform.position = new Vector3(x, 0f, z);
		return marker.transform;
	}

	public static void Serve(CourtScene scene, float x, float z)
	{
		scene.Serve(scene.Court.OpponentServePosA, Marker(x, z));
	}

	/// <summary>
	/// What the player's hit does with the ball: a slice from one point toward another, its length
	/// scaled.
	/// </summary>
	public static void Shoot(Vector3 from, Vector3 toward, float length = 1f)
	{
		var shot = GameFactory.CreateGameObject("Game/TennisBallPoints/SlicePoints", from);
		shot.transform.LookAt(toward);
		shot.transform.localScale = new Vector3(1f, 1f, length);
		GameModel.TennisGameState = TennisGameState.BallFlyToPlayer;
		TennisBall.Instance.transform.position = from;
		TennisBall.Instance.OnPlayerHitBall(GameModel.Player.transform, shot.GetComponent<BallTrajectory>(), 1f);
	}

	/// <summary>
	/// Runs frames until the condition holds or the seconds run out; tells whether it held.
	/// </summary>
	public static bool Until(Func<bool> condition, float seconds = 10f)
	{
		for (var time = 0f; time < seconds && !condition(); time += Frame)
		{
			Host.Step(Frame);
		}
		return condition();
	}

	public static bool Playing(CourtScene scene, string group) => scene.Sounds[group].Any(source => source.isPlaying);

	public static GameObject Made(string name) => SceneManager.Objects.FirstOrDefault(o => o.name == name);
}
