// The start: does Unity's part for the game's scripts. It loads the Game scene, builds the court,
// plays a few points served by the opponent and prints what the game's code made of each.
// Arguments: [difficulty from 0 to 1] [random seed].
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

const float FrameTime = 1f / 60f;

GameModel.Difficulty = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0.5f;
var seed = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 1;
UnityEngine.Random.InitState(seed);

SceneManager.LoadScene("Game");
TennisBackground.SelectRandom();
var scene = CourtScene.Build();
Host.Run(0.5f, FrameTime);

// The serve targets: in, in, wide of the court's left side, in.
var targets = new[] { new Vector3(-2.5f, 0f, -6f), new Vector3(2.5f, 0f, -6f), new Vector3(-7f, 0f, -6f), new Vector3(2.5f, 0f, -6f) };
for (var point = 0; point < targets.Length; point++)
{
	var spot = point % 2 == 0 ? scene.Court.OpponentServePosA : scene.Court.OpponentServePosB;
	var target = CourtScene.Child(scene.Court.gameObject, "ServeTarget", targets[point].x, targets[point].y, targets[point].z).transform;
	var score = GameModel.TennisGameScoring;
	var before = score.PointsPlayer1 + score.PointsPlayer2;
	scene.Serve(spot, target);

	var ball = scene.Ball.transform;
	var rose = false;
	var landed = "nowhere";
	var notice = "";
	for (var time = 0f; time < 10f && score.PointsPlayer1 + score.PointsPlayer2 == before; time += FrameTime)
	{
		Host.Step(FrameTime);
		rose |= ball.position.y > 1f;
		if (rose && landed == "nowhere" && ball.position.y < 0.4f)
		{
			landed = ball.position.ToString();
		}
		notice = string.IsNullOrEmpty(scene.Notice.text) ? notice : scene.Notice.text;
	}

	Console.WriteLine();
	Console.WriteLine($"== Point {point + 1}: served from {spot.position} toward {target.position}; the ball first came down at {landed}");
	Console.WriteLine("   notice: " + (notice == "" ? "none" : notice));
	Console.WriteLine("   scoreboard: name       points games sets serve");
	for (var player = 0; player < 2; player++)
	{
		var texts = scene.Scoreboard;
		Console.WriteLine($"               {texts[player * 4].text,-10} {texts[player * 4 + 1].text,6} {texts[player * 4 + 2].text,5} {texts[player * 4 + 3].text,4} {(scene.ServeArrows[player].activeSelf ? "  <" : "")}");
	}
	UnityEngine.Object.Destroy(target.gameObject);
	// A pause between points, long enough for the notice to go.
	Host.Run(1.5f, FrameTime);
}
