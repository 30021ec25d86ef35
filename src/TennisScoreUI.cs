/*
 * Shows both names, points, games, sets and a serve arrow from GameModel.TennisGameScoring. It
 * redraws whenever OnTennisScoreChanged fires, and once 0.25 seconds after the component is
 * enabled. A default opponent info object is created if none is set, so the opponent name can be
 * read.
 */
using UnityEngine;
using UnityEngine.UI;

public class TennisScoreUI : MonoBehaviour
{
    [SerializeField]
    private Text _namePlayer1;

    [SerializeField]
    private Text _namePlayer2;

    [SerializeField]
    private Text _pointsPlayer1;

    [SerializeField]
    private Text _pointsPlayer2;

    [SerializeField]
    private Text _gamesPlayer1;

    [SerializeField]
    private Text _gamesPlayer2;

    [SerializeField]
    private Text _setsPlayer1;

    [SerializeField]
    private Text _setsPlayer2;

    [SerializeField]
    private GameObject _arrowPlayer1Serve;

    [SerializeField]
    private GameObject _arrowPlayer2Serve;

    private void OnEnable()
    {
        Debug.Log("GameModel.OpponentInfo  = " + GameModel.OpponentInfo);

        if (GameModel.OpponentInfo == null)
        {
            GameModel.OpponentInfo = new EnemyTennisPlayerInfo();
        }

        _namePlayer1.text = GameModel.PlayerName;
        _namePlayer2.text = GameModel.OpponentInfo.Name;

        GameModel.OnTennisScoreChanged += UpdateScore;

        _arrowPlayer1Serve.SetActive(false);
        _arrowPlayer2Serve.SetActive(false);

        // The delayed first refresh runs even if no score event fires.
        Invoke(nameof(UpdateScore), 0.25f);
    }

    private void OnDisable()
    {
        GameModel.OnTennisScoreChanged -= UpdateScore;
    }

    /// <summary>
    /// In a tiebreak, raw tiebreak counts are shown instead of tennis calls.
    /// </summary>
    public void UpdateScore()
    {
        if (GameModel.TennisGameScoring.TieBreak)
        {
            _pointsPlayer1.text = GameModel.TennisGameScoring.TieBreakPointsPlayer1.ToString();
            _pointsPlayer2.text = GameModel.TennisGameScoring.TieBreakPointsPlayer2.ToString();
        }
        else
        {
            _pointsPlayer1.text = GameModel.TennisGameScoring.GetPointsStringPlayer1;
            _pointsPlayer2.text = GameModel.TennisGameScoring.GetPointsStringPlayer2;
        }

        _gamesPlayer1.text = GameModel.TennisGameScoring.GamesPlayer1.ToString();
        _gamesPlayer2.text = GameModel.TennisGameScoring.GamesPlayer2.ToString();

        _setsPlayer1.text = GameModel.TennisGameScoring.SetsPlayer1.ToString();
        _setsPlayer2.text = GameModel.TennisGameScoring.SetsPlayer2.ToString();

        // Both arrows are cleared first so exactly one is shown.
        _arrowPlayer1Serve.SetActive(false);
        _arrowPlayer2Serve.SetActive(false);

        // The serve arrow follows the parity of GamesCount. An even count such as 2 marks player
        // 1, and an odd count such as 3 marks player 2.
        if (GameModel.TennisGameScoring.GamesCount % 2 == 0)
        {
            _arrowPlayer1Serve.SetActive(true);
        }
        else
        {
            _arrowPlayer2Serve.SetActive(true);
        }
    }
}
