/*
 * Holds the won-game counts of player 1 and player 2, filled in by the constructor.
 */
using UnityEngine;

public class SetStatistic {

	public int Player1WonGames;
	public int Player2WonGames;

	public SetStatistic (int player1WonGames, int player2WonGames)
	{
		Player1WonGames = player1WonGames;
		Player2WonGames = player2WonGames;
	}

}
