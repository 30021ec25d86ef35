using System;
using UnityEngine;

/// <summary>
/// The game's settings and the state of the match in play, shared by every script.
/// </summary>
public static class GameModel
{
	// 0 particles, 1 trail renderer, 2 off.
	public static int BallTrail;
	public static bool BirdEnabled;
	public static bool BallPassesThroughPlayer;
	// From 0 to 1.
	public static float Difficulty = 0.5f;

	public static TennisGameMode TennisGameMode;
	public static TennisGameState TennisGameState;
	public static TennisScore TennisGameScoring = new TennisScore();
	public static bool Player1Lost;
	public static bool BallOut;
	public static bool PlayerWasLastToServe;

	public static GameObject Player;
	public static string PlayerName = "Player";
	public static EnemyTennisPlayerInfo OpponentInfo;
	public static SoundsController SoundsController;

	/// <summary>
	/// Raised by the player's hit; a plain delegate so that the player's code can call it.
	/// </summary>
	public static Action OnPlayerServe;
	public static Action OnTennisScoreChanged;

	public static void OnTennisScoreChangeInvoke()
	{
		if (OnTennisScoreChanged != null)
		{
			OnTennisScoreChanged();
		}
	}
}

public enum TennisGameMode
{
	SingleMatch,
	Tournament,
	Training
}

public enum TennisGameState
{
	OpponentServe,
	BallFlyToPlayer,
	RoundOver
}

public enum BallHitTypes
{
	Slice
}

public enum EnemyAttackSoundTypes
{
	SwordsNGrunts,
	HitWithArms,
	HitWithArmsNGrunts,
	MetalClangs,
	ElectricHit
}

/// <summary>
/// Court colours chosen by a tournament's first match, kept for its later matches.
/// </summary>
public static class TournamentRegistry
{
	public static bool TournamentFieldColorsSet;
	public static int CourtInnerColorIndex;
	public static int CourtOuterColorIndex;
}

public class EnemyTennisPlayerInfo
{
	public string Name = "Opponent";
}
