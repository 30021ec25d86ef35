/*
 * Covers the ball from serve to landing: its flight, the bounce sound and trail, out calls and who
 * gets each point. It also checks the trail setting, the pass-through layer and the shadow. Each
 * test begins with Play.NewScene or Play.Court, which reset the shared GameModel statics. Time
 * moves only through Host.Step, Host.Run or Play.Until.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BallTests
{
	[Fact]
	public void A_serve_flies_with_bounce_sound_and_trail_then_physics_lands_it_for_the_opponent_and_harder_is_faster()
	{
		// Holds four flight times: two serves at difficulty 0, then two at difficulty 1. Index 0
		// is the first serve at the easiest setting and index 2 the first at the hardest.
		var flightTimes = new List<float>();
		foreach (var difficulty in new[] { 0f, 1f })
		{
			// NewScene comes before the difficulty is set because NewScene puts Difficulty back to
			// 0.5.
			Play.NewScene();
			GameModel.Difficulty = difficulty;
			var scene = CourtScene.Build();
			Host.Run(0.5f);
			var body = scene.Ball.GetComponent<Rigidbody>();
			// A second serve after a point that physics decided starts its flight anew.
			for (var serve = 1; serve <= 2; serve++)
			{
				Play.Serve(scene, -2.5f, -6f);
				// Flight time counts from the first frame the ball is kinematic and above y = 2,
				// so the moments before the serve leaves are not included.
				Assert.True(Play.Until(() => body.isKinematic && scene.Ball.transform.position.y > 2f));
				var start = Time.timeSinceLevelLoad;

				Assert.True(Play.Until(() => Play.Playing(scene, "_tennisBallBounce")));
				Assert.True(scene.TrailParticles.enableEmission);
				// The ball turning non-kinematic marks the hand-over to physics. The time up to
				// here is the scripted flight that the final assertion compares.
				Assert.True(Play.Until(() => !body.isKinematic));
				flightTimes.Add(Time.timeSinceLevelLoad - start);
				// PointsPlayer2 must equal the serve number, so the second serve has to add a
				// second point, not leave the first standing. The wait is capped at 2 seconds.
				Assert.True(Play.Until(() => GameModel.TennisGameScoring.PointsPlayer2 == serve, 2f));
				Assert.True(scene.Ball.transform.position.z < 0f);
				Assert.True(GameModel.Player1Lost);
			}
		}
		// Harder play must give a shorter first flight: flightTimes[2] was taken at difficulty 1
		// and flightTimes[0] at difficulty 0.
		Assert.True(flightTimes[2] < flightTimes[0]);
	}

	[Fact]
	public void An_out_on_the_players_side_gives_player_1_the_point_after_2_seconds_and_only_once()
	{
		var scene = Play.Court();
		// A target at x = -7 with z = -6 lies wide on the player's side, so an out is called
		// there.
		Play.Serve(scene, -7f, -6f);
		Assert.True(Play.Until(() => !string.IsNullOrEmpty(scene.Notice.text)));
		Assert.Equal("OUT! Point to Player", scene.Notice.text);
		Assert.Equal(TennisGameState.RoundOver, GameModel.TennisGameState);

		// Running 1.9 s and then 0.2 s brackets the 2-second delay. No point is added at 1.9 s and
		// one is added by 2.1 s.
		Host.Run(1.9f);
		Assert.Equal(0, GameModel.TennisGameScoring.PointsPlayer1);
		Host.Run(0.2f);
		Assert.Equal(1, GameModel.TennisGameScoring.PointsPlayer1);

		// The ball still lands after the call, and a late award finds the round over.
		scene.Ball.OnPlayer1Win();
		// Three more seconds let the landing and the late award run; the score must still read
		// 1-0.
		Host.Run(3f);
		Assert.Equal((1, 0), (GameModel.TennisGameScoring.PointsPlayer1, GameModel.TennisGameScoring.PointsPlayer2));
	}

	[Fact]
	public void An_out_on_the_opponents_side_gives_player_2_the_point()
	{
		var scene = Play.Court();
		// A shot from z = -10 toward x = 6.5, z = 8.9 goes out on the opponent's side, so player 2
		// gets the point and Player1Lost is set.
		Play.Shoot(new Vector3(0f, 0f, -10f), new Vector3(6.5f, 0f, 8.9f));
		Assert.True(Play.Until(() => GameModel.TennisGameScoring.PointsPlayer2 == 1));
		Assert.True(GameModel.Player1Lost);
		Assert.Equal("OUT! Point to Opponent", scene.Notice.text);
		Assert.Equal(0, GameModel.TennisGameScoring.PointsPlayer1);
	}

	[Fact]
	public void A_ball_that_lands_in_the_opponents_half_after_physics_gives_player_1_the_point()
	{
		var scene = Play.Court();
		// A shot straight down the middle to z = 10 lands in. The empty Notice shows that no out
		// was called.
		Play.Shoot(new Vector3(0f, 0f, -10f), new Vector3(0f, 0f, 10f));
		Assert.True(Play.Until(() => GameModel.TennisGameScoring.PointsPlayer1 == 1));
		Assert.True(scene.Ball.transform.position.z > 0f);
		Assert.True(string.IsNullOrEmpty(scene.Notice.text));
	}

	[Fact]
	public void The_trail_follows_each_of_the_three_settings()
	{
		for (var trail = 0; trail < 3; trail++)
		{
			Play.NewScene();
			// BallTrail is set after NewScene, which resets it to 0. Settings 0 and 1 must show a
			// trail once the ball is hit; setting 2 must not.
			GameModel.BallTrail = trail;
			var scene = CourtScene.Build();
			Host.Run(0.5f);
			// No setting shows a trail before the serve.
			Assert.False(scene.Ball.IsTrailEnabled());
			Play.Serve(scene, -2.5f, -6f);
			Assert.True(Play.Until(() => Play.Playing(scene, "_tennisBallHits")));
			Host.Run(0.6f);
			Assert.Equal(trail != 2, scene.Ball.IsTrailEnabled());
		}
	}

	[Fact]
	public void Pass_through_puts_the_ball_on_its_own_layer()
	{
		Play.NewScene();
		// The setting is made before the scene is built, and the layer is checked after a single
		// frame.
		GameModel.BallPassesThroughPlayer = true;
		var scene = CourtScene.Build();
		Host.Step(Play.Frame);
		Assert.Equal(18, scene.Ball.gameObject.layer);
	}

	[Fact]
	public void The_shadow_follows_the_ball_on_its_plane_and_shrinks_with_height()
	{
		var scene = Play.Court();
		Play.Serve(scene, -2.5f, -6f);
		// Waiting until y is above 3 gives a clearly shrunken shadow. At y = 3 the scale is (5 -
		// 3) * 0.1 = 0.2.
		Assert.True(Play.Until(() => scene.Ball.transform.position.y > 3f));
		// One more frame passes before the ball position is read, so the ball and shadow are
		// compared on the same frame.
		Host.Step(Play.Frame);
		var ball = scene.Ball.transform.position;
		var shadow = scene.Shadow.transform;
		Assert.Equal((ball.x, 0f, ball.z), (shadow.position.x, shadow.position.y, shadow.position.z));
		Assert.Equal((5f - ball.y) * 0.1f, shadow.localScale.x, 3);
		Assert.True(scene.Shadow.GetComponent<Renderer>().enabled);
	}
}
