/*
 * Checks the menu interface. The settings panel shows the GameModel settings, writes them back and
 * cycles the trail type. Localized text and fonts follow CultureInfo.CurrentUICulture, and the
 * culture tests restore the previous culture in finally.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests
{
	/// <summary>
	/// Builds the settings panel inactive, so its fields are set before it is shown. Returns the
	/// panel with its trail text and both toggles.
	/// </summary>
	private static (SettingsPanelUI, TextMeshProUGUI, Toggle, Toggle) Settings()
	{
		Play.NewScene("Menu");
		var panel = new GameObject("Settings");
		panel.SetActive(false);
		var trail = panel.AddComponent<TextMeshProUGUI>();
		var bird = panel.AddComponent<Toggle>();
		var passThrough = panel.AddComponent<Toggle>();
		var ui = Host.Set(panel.AddComponent<SettingsPanelUI>(), "_toggleBirdEnabled", bird, "_toggleBallPassThroughPlayer", passThrough,
			"_textBallTrail", trail, "_buttonSound", panel.AddComponent<AudioSource>());
		return (ui, trail, bird, passThrough);
	}

	[Fact]
	public void The_settings_panel_shows_the_settings_and_its_trail_button_cycles_A_B_Off()
	{
		var (ui, trail, bird, passThrough) = Settings();
		GameModel.BallTrail = 1;
		GameModel.BirdEnabled = true;
		// The settings are made before activation. The panel must then show BallTrail 1 as Type B,
		// with the toggles matching BirdEnabled and BallPassesThroughPlayer.
		ui.gameObject.SetActive(true);
		Assert.Equal(("Ball Trail: Type B", true, false), (trail.text, bird.isOn, passThrough.isOn));

		var shown = "";
		for (var i = 0; i < 3; i++)
		{
			// Each press advances the trail, from Type B to Off, then Type A, then back to Type B.
			// Three presses end where they started.
			ui.OnPressButtonTrail();
			shown += trail.text + "; ";
		}
		Assert.Equal("Ball Trail: Off; Ball Trail: Type A; Ball Trail: Type B; ", shown);
	}

	[Fact]
	public void The_settings_toggles_write_the_settings()
	{
		var (ui, _, bird, passThrough) = Settings();
		ui.gameObject.SetActive(true);
		bird.isOn = true;
		passThrough.isOn = true;
		// The toggles are set directly; OnTogglePressed must then copy both into GameModel.
		ui.OnTogglePressed();
		Assert.True(GameModel.BirdEnabled && GameModel.BallPassesThroughPlayer);
	}

	[Fact]
	public void Localized_texts_follow_the_current_language_and_an_unknown_key_stays_itself()
	{
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			var shown = "";
			// The same key under two languages shows that the text changes with the culture. An
			// unknown key must show the key itself.
			foreach (var (language, key) in new[] { ("en-GB", "Settings"), ("ru-RU", "Settings"), ("ru-RU", "NoSuchKey") })
			{
				CultureInfo.CurrentUICulture = new CultureInfo(language);
				Play.NewScene("Menu");
				var text = new GameObject("Title").AddComponent<TextMeshProUGUI>();
				Host.Set(text.gameObject.AddComponent<TMPROLocalization>(), "_textMesh", text, "_langText", key);
				Host.Step(Play.Frame);
				shown += text.text + "; ";
			}
			Assert.Equal("Settings; Настройки; NoSuchKey; ", shown);
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void The_font_follows_the_language_with_a_top_margin_for_RU()
	{
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			// de-DE must get EN_FONT with no margin; ru-RU must get RU_FONT with a top margin of
			// 15.
			foreach (var (language, font, margin) in new[] { ("de-DE", "EN_FONT", 0f), ("ru-RU", "RU_FONT", 15f) })
			{
				CultureInfo.CurrentUICulture = new CultureInfo(language);
				Play.NewScene("Menu");
				// The fonts are registered after each NewScene, once the scene has been reset.
				Host.Register("Fonts/EN_FONT", new TextMeshProFont { name = "EN_FONT" });
				Host.Register("Fonts/RU_FONT", new TextMeshProFont { name = "RU_FONT" });
				var text = new GameObject("Title").AddComponent<TextMeshProUGUI>();
				Host.Set(text.gameObject.AddComponent<SetTMProFontOnLocalization>(), "_textMesh", text);
				Host.Step(Play.Frame);
				Assert.Equal((font, margin), (text.font.name, text.margin.y));
			}
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}
}
