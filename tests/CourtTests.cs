/*
 * Checks how the court scene dresses itself. The inner and outer courts must get two different
 * materials, and the reticle shade must follow them. A tournament's later matches keep the first
 * match's colours. Backgrounds are chosen or random, and only some scenes swap in the game
 * material. The customization panel takes its colour, and segment pickups place a turret.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CourtTests
{
	[Fact]
	public void The_court_gets_two_different_colours_and_the_first_material_darkens_the_reticle()
	{
		var sawDark = false;
		var sawLight = false;
		// The final assertion requires both a dark and a light reticle among these twelve seeds.
		for (var seed = 0; seed < 12; seed++)
		{
			var scene = Play.Court(seed);
			var inner = System.Array.IndexOf(scene.CourtMaterials, scene.CourtInner.material);
			var outer = System.Array.IndexOf(scene.CourtMaterials, scene.CourtOuter.material);
			// Both court parts must use entries of CourtMaterials, and never the same one.
			Assert.True(inner >= 0 && outer >= 0 && inner != outer);

			// The reticle takes its colour when it is shown.
			scene.Reticle.SetActive(false);
			scene.Reticle.SetActive(true);
			// A blue below 1 is read as the darkened reticle. It must be dark exactly when the
			// inner court uses the first material.
			var dark = scene.Reticle.GetComponent<SpriteRenderer>().color.b < 1f;
			Assert.Equal(inner == 0, dark);
			sawDark |= dark;
			sawLight |= !dark;
		}
		Assert.True(sawDark && sawLight);
	}

	[Fact]
	public void A_tournaments_later_match_keeps_the_first_matchs_colours()
	{
		// The tournament flag is static, so it is cleared before the matches and again afterwards.
		TournamentRegistry.TournamentFieldColorsSet = false;
		var colours = new string[3];
		for (var match = 0; match < colours.Length; match++)
		{
			// Each match uses a different seed, so equal material names show the colours were kept
			// rather than rolled again.
			Play.NewScene("Game", match);
			GameModel.TennisGameMode = TennisGameMode.Tournament;
			var scene = CourtScene.Build();
			Host.Step(Play.Frame);
			colours[match] = scene.CourtInner.material.name + " " + scene.CourtOuter.material.name;
		}
		Assert.Equal(colours[0], colours[1]);
		Assert.Equal(colours[0], colours[2]);
		TournamentRegistry.TournamentFieldColorsSet = false;
	}

	[Fact]
	public void The_background_is_the_chosen_or_a_random_one()
	{
		// Index 7 must produce a clone named TennisBackground7(Clone).
		TennisBackground.SelectIndex(7);
		Play.Court();
		Assert.NotNull(Play.Made("TennisBackground7(Clone)"));

		TennisBackground.SelectRandom();
		Play.Court();
		// After a random pick exactly one background clone may exist. This also rules out one left
		// over from the earlier Court call.
		Assert.Single(UnityEngine.SceneManagement.SceneManager.Objects, o => o.name.StartsWith("TennisBackground") && o.name.EndsWith("(Clone)"));
	}

	[Fact]
	public void Only_the_Game_and_Outro2_scenes_get_the_game_material()
	{
		// Menu is the control case: there the renderer must keep its own material.
		foreach (var (sceneName, changes) in new[] { ("Game", true), ("Outro2", true), ("Menu", false) })
		{
			Play.NewScene(sceneName);
			var own = new Material();
			var game = new Material();
			var item = new GameObject("Item");
			// The item stays inactive until its renderer and material fields are set.
			item.SetActive(false);
			item.AddComponent<Renderer>().material = own;
			Host.Set(item.AddComponent<SetMaterialWhiteColor>(), "_gameMaterial", game);
			item.SetActive(true);
			Host.Run(0.2f);
			// The materials are compared by reference.
			Assert.Same(changes ? game : own, item.GetComponent<Renderer>().sharedMaterial);
		}
	}

	[Fact]
	public void The_customization_panel_takes_its_background_colour_once_the_controller_is_up()
	{
		Play.NewScene("Menu");
		var panel = new GameObject("Panel");
		var image = panel.AddComponent<Image>();
		Host.Set(panel.AddComponent<CharacterCustomizationController>(), "BackgroundPanel", image);
		Host.Set(panel.AddComponent<SetCharacterCustomizationPanelBackground>(), "_color", new Color(0.2f, 0.4f, 0.6f));
		// 0.1 s spans several frames, giving the background script time to run after the
		// controller.
		Host.Run(0.1f);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f), image.color);
	}

	[Fact]
	public void Segment_pickups_place_a_turret_at_a_configured_x_and_y_within_the_z_range()
	{
		for (var seed = 0; seed < 6; seed++)
		{
			Play.NewScene("Game", seed);
			Host.Register("Game/Turret", new GameObject("Turret"));
			var segment = new GameObject("Segment");
			segment.SetActive(false);
			// Even seeds add a maximum-z marker at 8 and odd seeds give none. The turret's z must
			// then lie within 4.5 to 8, or 4.5 to 14 without the marker.
			var maxZ = seed % 2 == 0 ? Play.Marker(0f, 8f) : null;
			Host.Set(segment.AddComponent<SegmentPickups>(), "_pickupPositions", new[] { Play.Marker(-2f, 0f), Play.Marker(2f, 0f) }, "_maxZTransform", maxZ);
			segment.SetActive(true);
			Host.Step(Play.Frame);

			var turret = Play.Made("Turret(Clone)").transform.position;
			// x must match one of the two pickup markers, and y must stay at the markers' 0.
			Assert.True(turret.x == -2f || turret.x == 2f);
			Assert.Equal(0f, turret.y);
			Assert.InRange(turret.z, 4.5f, maxZ == null ? 14f : 8f);
		}
	}
}
