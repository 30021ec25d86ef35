/*
 * Each test builds a court scene with Play.Court, triggers sounds through
 * GameModel.SoundsController, advances simulated time with UnityEngine.Host.Run, and checks which
 * audio sources of a named group are playing.
 */
using System.Linq;
using Xunit;

public class SoundTests
{
	[Fact]
	public void A_sound_plays_a_random_clip_of_its_group_on_the_first_idle_source_and_is_dropped_when_all_are_busy()
	{
		var scene = Play.Court();
		var sources = scene.Sounds["_wonPoint"];
		GameModel.SoundsController.WonPoint();
		// The first sound takes source 0 and leaves source 1 idle.
		Assert.Equal((true, false), (sources[0].isPlaying, sources[1].isPlaying));
		Assert.StartsWith("_wonPoint", sources[0].clip.name);

		GameModel.SoundsController.WonPoint();
		UnityEngine.Host.Run(0.3f);
		// At 0.3 s both sources are still busy, so this sound is dropped.
		GameModel.SoundsController.WonPoint();
		// Clips last 0.5 s: a third sound on a busy source would still be playing.
		UnityEngine.Host.Run(0.3f);
		// At 0.6 s the first two clips have ended.
		Assert.DoesNotContain(sources, source => source.isPlaying);
	}

	[Fact]
	public void Sword_slashes_play_at_most_once_a_second()
	{
		var scene = Play.Court();
		UnityEngine.Host.Run(0.6f);
		var controller = GameModel.SoundsController;
		controller.PlaySwordSlash();
		controller.PlaySwordSlash();
		// The second slash in the same instant is refused.
		Assert.Equal(1, scene.Sounds["_swordSlashGroup"].Count(source => source.isPlaying));

		UnityEngine.Host.Run(0.6f);
		controller.PlaySwordSlash();
		// Only 0.6 s have passed since the last slash, so this one is refused.
		Assert.False(Play.Playing(scene, "_swordSlashGroup"));
		UnityEngine.Host.Run(0.5f);
		controller.PlaySwordSlash();
		// At 1.1 s since the last slash, this one plays.
		Assert.True(Play.Playing(scene, "_swordSlashGroup"));
	}

	[Fact]
	public void A_delayed_attack_sound_plays_only_after_its_delay()
	{
		var scene = Play.Court();
		GameModel.SoundsController.PlayAttackSound(EnemyAttackSoundTypes.HitWithArmsNGrunts);
		UnityEngine.Host.Run(0.45f);
		Assert.False(Play.Playing(scene, "_enemyPunches") || Play.Playing(scene, "_enemyGrunts"));
		UnityEngine.Host.Run(0.1f);
		// At 0.55 s the delay has passed and both groups play together.
		Assert.True(Play.Playing(scene, "_enemyPunches") && Play.Playing(scene, "_enemyGrunts"));
	}
}
