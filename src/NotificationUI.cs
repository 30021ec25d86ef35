using UnityEngine;
using UnityEngine.UI;

public class NotificationUI : MonoBehaviour
{
	[SerializeField] private Text _text;

	public static NotificationUI Instance;

	void Start()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the out notice; player1Wins tells whose point the out gives.
	/// </summary>
	public void BallOut(bool player1Wins)
	{
		_text.text = "OUT! Point to " + (player1Wins ? GameModel.PlayerName : GameModel.OpponentInfo.Name);
		// Hidden again a second after the point is given.
		Invoke(nameof(Hide), 3f);
	}

	void Hide()
	{
		_text.text = "";
	}
}
