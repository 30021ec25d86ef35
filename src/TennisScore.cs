/*
 * Holds a tennis match score as public counters: points, games, sets, tiebreak points and tiebreak
 * serve bookkeeping. The AddPoint methods send a point to either the tiebreak counter or the
 * normal counter, depending on TieBreak. The two string properties turn normal point counts into
 * tennis calls. Nothing here decides who wins a game or set, and ResetPoints and ResetGamesCount
 * clear only the counters they name.
 */
using UnityEngine;

public class TennisScore
{
    public int PointsPlayer1;
    public int PointsPlayer2;

    public int GamesPlayer1;
    public int GamesPlayer2;

    public int SetsPlayer1;
    public int SetsPlayer2;

    /// <summary>
    /// RoundCount is cleared by ResetPoints, and GamesCount is cleared by ResetGamesCount.
    /// </summary>
    public int RoundCount;
    public int GamesCount;


    public bool TieBreak;

    public int TieBreakPointsPlayer1;
    public int TieBreakPointsPlayer2;

    public int TieBreakServeCounter;
    public int TieBreakTotalServeCounter;
    public bool TieBreakPlayer1StartedServe;

    public bool TieBreakPlayer1IsServing;

    /// <summary>
    /// The set counts and TieBreakPlayer1IsServing are not assigned here, but they start at their
    /// defaults of 0 and false.
    /// </summary>
    public TennisScore()
    {
        PointsPlayer1 = 0;
        PointsPlayer2 = 0;

        GamesPlayer1 = 0;
        GamesPlayer2 = 0;

        RoundCount = 0;
        GamesCount = 0;

        TieBreak = false;
        TieBreakPointsPlayer1 = 0;
        TieBreakPointsPlayer2 = 0;

        TieBreakServeCounter = 0;
        TieBreakTotalServeCounter = 0;
        TieBreakPlayer1StartedServe = false;
    }

    /// <summary>
    /// While TieBreak is true, PointsPlayer1 is left alone, so the normal call strings do not move
    /// during a tiebreak.
    /// </summary>
    public void AddPointPlayer1()
    {
        if (TieBreak)
        {
            TieBreakPointsPlayer1++;
        }
        else
        {
            PointsPlayer1++;
        }
    }

    public void AddPointPlayer2()
    {
        if (TieBreak)
        {
            TieBreakPointsPlayer2++;
        }
        else
        {
            PointsPlayer2++;
        }
    }

    /// <summary>
    /// Clears normal points, RoundCount and both tiebreak serve counters. The TieBreak flag and the
    /// tiebreak points are left as they are.
    /// </summary>
    public void ResetPoints()
    {
        PointsPlayer1 = 0;
        PointsPlayer2 = 0;

        RoundCount = 0;

        TieBreakServeCounter = 0;
        TieBreakTotalServeCounter = 0;
    }

    /// <summary>
    /// Clears games only. The set counts remain.
    /// </summary>
    public void ResetGamesCount()
    {
        GamesPlayer1 = 0;
        GamesPlayer2 = 0;
        GamesCount = 0;
    }

    /// <summary>
    /// Counts 0, 1 and 2 map to 0, 15 and 30, and 3 or more map to 40. Once both players have at
    /// least 3, the leader reads "AD", the trailer "-" and a tie "40". For example, 5–4 gives "AD",
    /// and 4–2 still gives "40".
    /// </summary>
    public string GetPointsStringPlayer1
    {
        get
        {
            var result = "0";

            switch (PointsPlayer1)
            {
                case 0:
                    result = "0";
                    break;
                case 1:
                    result = "15";
                    break;
                case 2:
                    result = "30";
                    break;
                case 3:
                    result = "40";
                    break;
                default:
                    result = "40";
                    break;
            }

            if (PointsPlayer1 > 2 && PointsPlayer2 > 2)
            {
                if (PointsPlayer1 > PointsPlayer2)
                {
                    result = "AD";
                }
                else if (PointsPlayer2 == PointsPlayer1)
                {
                    result = "40";
                }
                else
                {
                    result = "-";
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Mirrors GetPointsStringPlayer1 from player 2's side. At 4–5, player 2 reads "AD" and player
    /// 1 reads "-".
    /// </summary>
    public string GetPointsStringPlayer2
    {
        get
        {
            var result = "0";

            switch (PointsPlayer2)
            {
                case 0:
                    result = "0";
                    break;
                case 1:
                    result = "15";
                    break;
                case 2:
                    result = "30";
                    break;
                case 3:
                    result = "40";
                    break;
                default:
                    result = "40";
                    break;
            }

            if (PointsPlayer1 > 2 && PointsPlayer2 > 2)
            {
                if (PointsPlayer2 > PointsPlayer1)
                {
                    result = "AD";
                }
                else if (PointsPlayer2 == PointsPlayer1)
                {
                    result = "40"; 
                }
                else
                {
                    result = "-"; 
                }
            }

            return result;
        }
    }
}
