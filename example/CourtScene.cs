// The host's part: builds, in code, the court scene that Unity would load, with the serialized
// fields set as the scene sets them, and registers blank placeholders for the engine assets that the
// game loads by path. No rules here: scoring, aiming and flight are the game's own scripts.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class CourtScene
{
	public TennisCourtVisuals Court;
	public TennisBall Ball;
	public ShadowTennisBall Shadow;
	public ParticleSystem TrailParticles;
	public TennisOpponentAI Opponent;
	public Animation OpponentAnimation;
	public Transform TargetCube;
	public readonly Dictionary<string, AudioSource[]> Sounds = new Dictionary<string, AudioSource[]>();
	// Name, points, games and sets of player 1, then of player 2.
	public Text[] Scoreboard;
	public GameObject[] ServeArrows;
	public Text Notice;
	public Material[] CourtMaterials;
	public Renderer CourtInner;
	public Renderer CourtOuter;
	public GameObject Reticle;

	public static CourtScene Build()
	{
		// Registered before the root is activated, so scripts that load these paths as they wake
		// find them.
		RegisterPlaceholders();
		var scene = new CourtScene();
		// The scene is built inactive and then activated, so that components wake with their fields set.
		var root = new GameObject("Scene");
		root.SetActive(false);

		var court = Child(root, "Court", 0f, 0f, 0f);
		// The court spans x -5 to 5 and z -12 to 12. The player's half is z < 0, with the player
		// at z -10; the opponent's half is z > 0, with the serve spots at z 12.5. Host.Set takes
		// pairs of field name and value and returns the component.
		scene.Court = Host.Set(court.AddComponent<TennisCourtVisuals>(),
			"FieldCenter", Child(court, "FieldCenter", 0f, 0f, 0f).transform,
			"CourtTopLeft", Child(court, "CourtTopLeft", -5f, 0f, 12f).transform,
			"CourtBottomRight", Child(court, "CourtBottomRight", 5f, 0f, -12f).transform,
			"PointTopLeft", Child(court, "PointTopLeft", -8f, 0f, 14f).transform,
			"PointTopRight", Child(court, "PointTopRight", 8f, 0f, 14f).transform,
			"OpponentServePosA", Child(court, "OpponentServePosA", 2.5f, 0f, 12.5f).transform,
			"OpponentServePosB", Child(court, "OpponentServePosB", -2.5f, 0f, 12.5f).transform,
			"OpponentNormalServeCenter", Child(court, "OpponentNormalServeCenter", 0f, 0f, -6f).transform,
			"PlayerServeCenter", Child(court, "PlayerServeCenter", 0f, 0f, -12.5f).transform,
			"TrainingMachinePos", Child(court, "TrainingMachinePos", 0f, 0f, 12f).transform,
			"ShadowPosY", Child(court, "ShadowPosY", 0f, 0f, 0f).transform);

		scene.CourtMaterials = new[] { new Material { name = "CourtDark" }, new Material { name = "CourtBlue" }, new Material { name = "CourtClay" } };
		scene.CourtInner = Child(court, "CourtInner", 0f, 0f, 0f).AddComponent<Renderer>();
		scene.CourtOuter = Child(court, "CourtOuter", 0f, 0f, 0f).AddComponent<Renderer>();
		Host.Set(court.AddComponent<SetTennisFieldMaterial>(), "_materials", scene.CourtMaterials, "_rendererInner", scene.CourtInner, "_rendererOuter", scene.CourtOuter);
		scene.Reticle = Child(root, "TargetReticle", 0f, 0f, -6f);
		Host.Set(scene.Reticle.AddComponent<TargetReticle>(), "_renderers", new[] { scene.Reticle.AddComponent<SpriteRenderer>() },
			"_colorWhite", new Color(1f, 1f, 1f), "_colorDarkBlue", new Color(0.1f, 0.1f, 0.4f));
		Child(root, "Background", 0f, 0f, 0f).AddComponent<TennisBackground>();

		// The ball starts at OpponentServePosA, (2.5, 1, 12.5), with its shadow on the ground
		// below it.
		var ball = Child(root, "TennisBall", 2.5f, 1f, 12.5f);
		var ballRenderer = ball.AddComponent<Renderer>();
		var shadow = Child(root, "TennisBallShadow", 2.5f, 0f, 12.5f);
		// The shadow is built first because the ball's _tennisBallShadow field refers to it.
		scene.Shadow = Host.Set(shadow.AddComponent<ShadowTennisBall>(), "TennisBall", ball.transform, "_renderer", shadow.AddComponent<Renderer>());
		scene.TrailParticles = ball.AddComponent<ParticleSystem>();
		scene.Ball = Host.Set(ball.AddComponent<TennisBall>(), "_rigidbody", ball.AddComponent<Rigidbody>(), "_renderer", ballRenderer,
			"_tennisBallShadow", scene.Shadow, "_trailParticles", scene.TrailParticles, "_trailRenderer", ball.AddComponent<TrailRenderer>(), "_outCube", Child(ball, "OutCube", 2.5f, 1f, 12.5f));

		var serveBall = Child(root, "TennisBallServeContainer", 0f, 0f, 0f);
		Host.Set(serveBall.AddComponent<TennisBallServeContainer>(), "_ballRenderer", serveBall.AddComponent<Renderer>(),
			"_trailerRenderer", serveBall.AddComponent<TrailRenderer>(), "_animator", serveBall.AddComponent<Animator>());

		var arrow = Child(root, "ArrowBleep", 0f, 3f, 0f);
		var arrowAnimation = arrow.AddComponent<Animation>();
		arrowAnimation.AddClip(new AnimationClip { name = "ArrowBleep", length = 1f }, "ArrowBleep");
		var arrowBleep = Host.Set(arrow.AddComponent<ArrowBleep>(), "_animation", arrowAnimation);

		var opponent = Child(root, "Opponent", 2.5f, 0f, 12.5f);
		scene.OpponentAnimation = opponent.AddComponent<Animation>();
		// Each clip is stored under its own name, so playing it by that name finds it. Each lasts
		// one second.
		foreach (var clip in new[] { "PlayerRun", "PlayerStand", "PlayerAttackLob" })
		{
			scene.OpponentAnimation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
		}
		var visuals = Host.Set(opponent.AddComponent<CharacterCustomizationVisuals>(), "BallHitPoint", Child(opponent, "BallHitPoint", 3f, 1f, 12f).transform,
			"_material", new Material { name = "OpponentLook" }, "_renderers", new[] { opponent.AddComponent<Renderer>() });
		scene.TargetCube = Child(root, "TargetCube", 0f, 0f, 0f).transform;
		// The visuals, target cube and arrow are all built above because the opponent's fields
		// refer to them.
		scene.Opponent = Host.Set(opponent.AddComponent<TennisOpponentAI>(), "Visuals", visuals, "_animation", scene.OpponentAnimation,
			"_targetCube", scene.TargetCube, "_arrowBleep", arrowBleep);

		GameModel.Player = Child(root, "Player", 0f, 0f, -10f);
		// Tagged so that a search by the Player tag finds this object.
		GameModel.Player.tag = "Player";

		var sounds = Child(root, "Sounds", 0f, 0f, 0f);
		var controller = Host.Set(sounds.AddComponent<SoundsController>(), "_buttonAudio", sounds.AddComponent<AudioSource>());
		// Every non-public SoundsGroup field of SoundsController gets a group of two sources and
		// two half-second clips, filed in Sounds under the field's name. A public SoundsGroup
		// field is not picked up and stays unset.
		foreach (var field in typeof(SoundsController).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (field.FieldType == typeof(SoundsGroup))
			{
				var group = Child(sounds, field.Name, 0f, 0f, 0f);
				scene.Sounds[field.Name] = new[] { group.AddComponent<AudioSource>(), group.AddComponent<AudioSource>() };
				var clips = new[] { new AudioClip { name = field.Name + "0", length = 0.5f }, new AudioClip { name = field.Name + "1", length = 0.5f } };
				Host.Set(controller, field.Name, Host.Set(group.AddComponent<SoundsGroup>(), "_soundClips", clips, "_audioSource", scene.Sounds[field.Name]));
			}
		}

		var board = Child(root, "Scoreboard", 0f, 0f, 0f);
		var scoreUI = board.AddComponent<TennisScoreUI>();
		// Same order as Scoreboard: indices 0 to 3 are player 1 and 4 to 7 are player 2.
		string[] texts = { "_namePlayer1", "_pointsPlayer1", "_gamesPlayer1", "_setsPlayer1", "_namePlayer2", "_pointsPlayer2", "_gamesPlayer2", "_setsPlayer2" };
		scene.Scoreboard = new Text[texts.Length];
		for (var i = 0; i < texts.Length; i++)
		{
			scene.Scoreboard[i] = Child(board, texts[i], 0f, 0f, 0f).AddComponent<Text>();
			Host.Set(scoreUI, texts[i], scene.Scoreboard[i]);
		}
		scene.ServeArrows = new[] { Child(board, "ArrowPlayer1Serve", 0f, 0f, 0f), Child(board, "ArrowPlayer2Serve", 0f, 0f, 0f) };
		Host.Set(scoreUI, "_arrowPlayer1Serve", scene.ServeArrows[0], "_arrowPlayer2Serve", scene.ServeArrows[1]);

		var notification = Child(root, "Notification", 0f, 0f, 0f);
		scene.Notice = notification.AddComponent<Text>();
		Host.Set(notification.AddComponent<NotificationUI>(), "_text", scene.Notice);

		root.SetActive(true);
		// What the match's own start does: the opponent must be initialised before its first Update.
		scene.Opponent.Init(scene.TargetCube);
		return scene;
	}

	/// <summary>
	/// Starts a point as the match code, which is not among the scripts, would: the opponent on its
	/// serve spot serves toward the target.
	/// </summary>
	public void Serve(Transform spot, Transform target)
	{
		Opponent.transform.position = spot.position;
		// Cleared so that a point lost earlier does not carry into this one.
		GameModel.Player1Lost = false;
		GameModel.TennisGameState = TennisGameState.OpponentServe;
		Opponent.SetActionServeToPlayer(target);
	}

	/// <summary>
	/// A child of parent, placed at a world position.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, float x, float y, float z)
	{
		var child = new GameObject(name);
		// The parent is set first because the parent setter keeps the world position, so the
		// position set next is in world space. OutCube at (2.5, 1, 12.5), under the ball at the
		// same spot, ends at local zero.
		child.transform.parent = parent.transform;
		child.transform.position = new Vector3(x, y, z);
		return child;
	}

	private static void RegisterPlaceholders()
	{
		// A slice runs forward along +z: an arc to its first bounce 20 units on, then a lower hop.
		var slice = new GameObject("SlicePoints");
		var points = new List<Transform>();
		for (var z = 0f; z <= 28f; z += 2f)
		{
			// z 10 gives 1.5 + 3 - 0.6 = 3.9. At z 20 both pieces give 0.3, so the curve is
			// continuous. z 24 gives 0.3 + 0.96 = 1.26.
			var y = z <= 20f ? 1.5f + z * (20f - z) * 0.03f - z * 0.06f : 0.3f + (z - 20f) * (28f - z) * 0.06f;
			points.Add(Child(slice, "Point" + points.Count, 0f, y, z).transform);
		}
		// Fifteen points for z 0, 2, ..., 28; index 10 is z 20, the bounce.
		Host.Set(slice.AddComponent<BallTrajectory>(), "Points", points.ToArray(), "PointOfFirstBounce", 10);
		Host.Register("Game/TennisBallPoints/SlicePoints", slice);

		foreach (var path in new[] { "TennisFx/Expl0", "TennisFx/Expl1", "TennisFx/ExplDirectional" })
		{
			Host.Register(path, new GameObject(path));
		}
		for (var i = 0; i < 10; i++)
		{
			Host.Register("TennisBackgrounds/TennisBackground" + i, new GameObject("TennisBackground" + i));
		}
	}
}
