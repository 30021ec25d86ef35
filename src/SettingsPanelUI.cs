/*
 * Shows and edits GameModel's bird and ball-pass-through toggles and its ball trail mode. Each
 * enable reloads the controls from GameModel, and each handler plays the click sound before
 * writing back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsPanelUI : MonoBehaviour {

	[SerializeField] private Toggle _toggleBirdEnabled;
	[SerializeField] private Toggle _toggleBallPassThroughPlayer;
	[SerializeField] private TextMeshProUGUI _textBallTrail;
	[SerializeField] private AudioSource _buttonSound;

	public void PlayButtonSound()
	{
		_buttonSound.Play();
	}

	void OnEnable()
	{
		RefreshSettings();
	}

	void Start () 
	{	
	}

	void Update () {
	
	}

	void RefreshSettings()
	{
		// Labels are indexed by GameModel.BallTrail, which the trail button keeps at 0, 1 or 2.
		string[] trailTexts = {"Ball Trail: Type A", "Ball Trail: Type B", "Ball Trail: Off"};
		_textBallTrail.text = trailTexts[GameModel.BallTrail];
		_toggleBirdEnabled.isOn = GameModel.BirdEnabled;
		_toggleBallPassThroughPlayer.isOn = GameModel.BallPassesThroughPlayer;
	}

	public void OnTogglePressed()
	{
		PlayButtonSound();

		GameModel.BirdEnabled = _toggleBirdEnabled.isOn;
		GameModel.BallPassesThroughPlayer = _toggleBallPassThroughPlayer.isOn;
	}

	public void OnPressButtonTrail()
	{
		PlayButtonSound();

		GameModel.BallTrail = GameModel.BallTrail + 1;
		// Cycles 0, 1, 2, 0: from 2 the step gives 3, which wraps to 0.
		if (GameModel.BallTrail > 2)
		{
			GameModel.BallTrail = 0;
		}
		RefreshSettings();
	}
}
