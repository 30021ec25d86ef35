/*
 * Checks the opponent and the training machine returning the ball from the far side.
 * ReturnFromPlayer plays the player's hit from under the ball and tells GameModel the player
 * served. Machine hides the opponent and puts a training machine in its place. The tests then step
 * frames and check serves, chases, where returns are aimed and where each one ends up standing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OpponentTests
{
	private static void ReturnFromPlayer(CourtScene scene, Vector3 toward, float length)
	{
		var from = scene.Ball.transform.position;
		// The shot starts on the ground below the ball; Play.Shoot also moves the ball there.
		from.y = 0f;
		Play.Shoot(from, toward, length);
		GameModel.OnPlayerServe();
	}

	[Fact]
	public void The_opponent_serves_runs_to_the_players_shot_returns_it_aimed_anew_and_stands_at_the_end()
	{
		var scene = Play.Court();
		Play.Serve(scene, -2.5f, -6f);
		// The arrow animation must already be playing right after the serve, before any frame has
		// run.
		Assert.True(ArrowBleep.Instance.GetComponent<Animation>().isPlaying);
		Assert.True(Play.Until(() => Play.Playing(scene, "_tennisBallHits")));
		Assert.True(TennisBallServeContainer.Instance.GetComponent<Renderer>().enabled);

		// Waits until the serve is deep in the player's half, past z = -4, before the player
		// returns it.
		Assert.True(Play.Until(() => scene.Ball.transform.position.z < -4f));
		// A length of 0.55 shortens the shot so it lands inside the opponent's court.
		ReturnFromPlayer(scene, new Vector3(0f, 0f, 8f), 0.55f);
		Assert.True(Play.Until(() => Play.Playing(scene, "_tennisBallHits"), 3f));
		Assert.Equal(TennisGameState.BallFlyToPlayer, GameModel.TennisGameState);
		// When the opponent hits, the ball must be at the opponent's z.
		Assert.Equal(scene.Opponent.transform.position.z, scene.Ball.transform.position.z);

		// Aimed by difficulty, the return lands in the player's court, not long at the serve target.
		Assert.True(Play.Until(() => GameModel.TennisGameScoring.PointsPlayer2 == 1));
		// A z between -12 and 0 means the return landed in the player's half.
		Assert.InRange(scene.Ball.transform.position.z, -12f, 0f);
		Assert.Equal(0, GameModel.TennisGameScoring.PointsPlayer1);

		Host.Run(0.3f);
		Assert.Equal("PlayerStand", scene.OpponentAnimation.clip.name);
		// 0.3 s after the point the opponent must be standing and facing 180 degrees in y.
		Assert.Equal(180f, scene.Opponent.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void The_opponent_chasing_a_wide_ball_stays_inside_its_half_and_the_side_limits()
	{
		var scene = Play.Court();
		// The shot is aimed wide to x = 8. On every frame for 2 s the opponent must keep x at or
		// below 5 and z at or above 1, ending at the x = 5 limit.
		ReturnFromPlayer(scene, new Vector3(8f, 0f, 10f), 1f);
		var positions = new List<Vector3>();
		Play.Until(() =>
		{
			positions.Add(scene.Opponent.transform.position);
			return false;
		}, 2f);
		Assert.All(positions, p => Assert.True(p.x <= 5f && p.z >= 1f));
		Assert.Equal(5f, positions[positions.Count - 1].x, 2);
	}

	private static TennisTrainingMachine Machine(CourtScene scene)
	{
		// The opponent is hidden and the mode set to Training, so only the machine answers the
		// ball. One second runs before it is used.
		scene.Opponent.gameObject.SetActive(false);
		GameModel.TennisGameMode = TennisGameMode.Training;
		var machine = new GameObject("TrainingMachine");
		machine.transform.position = scene.Court.TrainingMachinePos.position;
		var ai = Host.Set(machine.AddComponent<TennisTrainingMachine>(), "_ballPoint", machine.transform);
		ai.Init(scene.TargetCube);
		Host.Run(1f);
		return ai;
	}

	[Fact]
	public void The_training_machine_serves_at_most_every_3_seconds_and_aims_later_shots_anew()
	{
		var scene = Play.Court();
		var machine = Machine(scene);
		var shots = new List<float>();
		for (var i = 0; i < 2; i++)
		{
			// Each request starts with PlayerWasLastToServe true; the machine's serve shows when
			// it turns false.
			GameModel.PlayerWasLastToServe = true;
			GameModel.TennisGameState = TennisGameState.OpponentServe;
			machine.SetActionServeToPlayer(Play.Marker(-7f, -6f));
			Assert.True(Play.Until(() => !GameModel.PlayerWasLastToServe));
			shots.Add(Time.timeSinceLevelLoad);
			// The ball is parked, so that no landing ends the round before the next request.
			scene.Ball.Reset();
		}
		// Shot times at least 3 s apart show that the second request waited out the gap.
		Assert.True(shots[1] - shots[0] >= 3f);

		// A later rally ball is aimed by difficulty, not wide at the serve target. The return is
		// sent 2 s on, so it reaches the machine after its 3 seconds between shots.
		Host.Run(2f);
		// The return starts from the player's position.
		scene.Ball.transform.position = GameModel.Player.transform.position;
		ReturnFromPlayer(scene, new Vector3(0f, 0f, 12f), 1.1f);
		// The wait ends on either player 2's point or an out; the next line requires that it was
		// not an out.
		Assert.True(Play.Until(() => GameModel.TennisGameScoring.PointsPlayer2 == 1 || TennisBall.OutOfBounds));
		Assert.False(TennisBall.OutOfBounds);
	}

	[Fact]
	public void The_training_machine_slides_along_its_baseline()
	{
		var scene = Play.Court();
		var machine = Machine(scene).transform;
		ReturnFromPlayer(scene, new Vector3(6f, 0f, 10f), 1f);
		var xs = new List<float>();
		Play.Until(() =>
		{
			// On every frame z must stay at 12 while x follows the wide ball. x must end at 2 and
			// never leave -2 to 2.
			Assert.Equal(12f, machine.position.z);
			xs.Add(machine.position.x);
			return false;
		}, 1.5f);
		Assert.Equal(2f, xs[xs.Count - 1], 2);
		Assert.All(xs, x => Assert.InRange(x, -2f, 2f));
	}
}
