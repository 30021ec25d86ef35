/*
 * Checks TennisScore's calls through love, 15, 30, 40, deuce and advantage, then tie-break
 * counting and resets. It also checks the scoreboard texts and serve arrows after
 * GameModel.OnTennisScoreChangeInvoke.
 */
using UnityEngine;
using Xunit;

public class ScoreTests
{
	/// <summary>
	/// Joins the two calls with a hyphen. Under advantage the side behind shows "-", so player 1's
	/// advantage reads AD--.
	/// </summary>
	private static string Calls(TennisScore score) => score.GetPointsStringPlayer1 + "-" + score.GetPointsStringPlayer2;

	[Fact]
	public void Points_give_the_tennis_calls_and_reset_to_love()
	{
		var score = new TennisScore();
		var calls = Calls(score);
		for (var i = 0; i < 3; i++)
		{
			score.AddPointPlayer1();
			score.AddPointPlayer2();
			calls += " " + Calls(score);
		}
		Assert.Equal("0-0 15-15 30-30 40-40", calls);

		score.ResetPoints();
		Assert.Equal("0-0", Calls(score));
	}

	[Fact]
	public void Deuce_goes_to_advantage_and_back_for_either_side()
	{
		// 3 points each is 40-40, deuce.
		var score = new TennisScore { PointsPlayer1 = 3, PointsPlayer2 = 3 };
		score.AddPointPlayer1();
		Assert.Equal("AD--", Calls(score));
		score.AddPointPlayer2();
		Assert.Equal("40-40", Calls(score));
		score.AddPointPlayer2();
		Assert.Equal("--AD", Calls(score));
	}

	[Fact]
	public void Tie_break_points_are_counted_apart_and_a_reset_keeps_the_games()
	{
		var score = new TennisScore { TieBreak = true, GamesPlayer1 = 6, GamesPlayer2 = 6 };
		score.AddPointPlayer1();
		score.AddPointPlayer2();
		score.AddPointPlayer2();
		// In a tie-break, points go to the TieBreakPoints counts while PointsPlayer1 and
		// PointsPlayer2 stay 0. Here that is one for player 1 and two for player 2.
		Assert.Equal((0, 0, 1, 2), (score.PointsPlayer1, score.PointsPlayer2, score.TieBreakPointsPlayer1, score.TieBreakPointsPlayer2));

		score.ResetPoints();
		Assert.Equal((6, 6), (score.GamesPlayer1, score.GamesPlayer2));
	}

	[Fact]
	public void Scoreboard_shows_names_calls_games_sets_and_serve_and_refreshes_on_each_change()
	{
		var scene = Play.Court();
		var board = scene.Scoreboard;
		// Eight texts: name, points, games and sets for the player, then the same four for the
		// opponent.
		Assert.Equal(new[] { "Player", "0", "0", "0", "Opponent", "0", "0", "0" }, System.Array.ConvertAll(board, t => t.text));
		Assert.True(scene.ServeArrows[0].activeSelf);

		GameModel.TennisGameScoring.AddPointPlayer2();
		GameModel.TennisGameScoring.GamesPlayer1 = 2;
		GameModel.TennisGameScoring.SetsPlayer2 = 1;
		// The board is read after the change event is raised.
		GameModel.OnTennisScoreChangeInvoke();
		Assert.Equal(new[] { "Player", "0", "2", "0", "Opponent", "15", "0", "1" }, System.Array.ConvertAll(board, t => t.text));
	}

	[Fact]
	public void Scoreboard_shows_tie_break_counts_and_moves_the_serve_arrow_with_the_games()
	{
		var scene = Play.Court();
		GameModel.TennisGameScoring.TieBreak = true;
		for (var i = 0; i < 4; i++)
		{
			GameModel.TennisGameScoring.AddPointPlayer1();
		}
		// With 13 games played the serve arrow must move to the second side. The points text must
		// show the tie-break count, 4.
		GameModel.TennisGameScoring.GamesCount = 13;
		GameModel.OnTennisScoreChangeInvoke();
		Assert.Equal("4", scene.Scoreboard[1].text);
		Assert.False(scene.ServeArrows[0].activeSelf);
		Assert.True(scene.ServeArrows[1].activeSelf);
	}
}
