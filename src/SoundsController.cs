/*
 * Plays game sound effects: each public Play method asks one serialized SoundsGroup for a random
 * clip. Start stores the instance in GameModel.SoundsController, which other code uses to reach
 * it. Sword slashes are throttled by a timer advanced every frame. PlayAttackSound maps an enemy
 * attack type to a delayed sound or sound pair through Invoke.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour
{

	[SerializeField] private SoundsGroup _swordSlashGroup;
	[SerializeField] private SoundsGroup _zombieSplatGroup;
	[SerializeField] private SoundsGroup _kittens;
	[SerializeField] private SoundsGroup _fenceDamage;
	[SerializeField] private SoundsGroup _zombieAttack;
	[SerializeField] private AudioSource _buttonAudio;
	
	[SerializeField] private SoundsGroup _enemySwords;
    [SerializeField] private SoundsGroup _enemyGrunts;
    [SerializeField] private SoundsGroup _enemyPunches;
    [SerializeField] private SoundsGroup _metalClangs;
	[SerializeField] private SoundsGroup _explosions;
	[SerializeField] private SoundsGroup _electricExplosion;
	[SerializeField] private SoundsGroup _electricHit;
	[SerializeField] private SoundsGroup _tennisBallHits;
	[SerializeField] private SoundsGroup _tennisBallBounce;
	[SerializeField] private SoundsGroup _wonPoint;
	[SerializeField] private SoundsGroup _wonRound;
	
	/// <summary>
	/// Seconds since the last sword slash played; it grows every frame in Update and only
	/// PlaySwordSlash resets it.
	/// </summary>
	private float _swordSlashTimer;

	void Start () {
        GameModel.SoundsController = this;
	}

	public void PlayTennisBallHit()
	{
		_tennisBallHits.PlayRandomSound();
	}

	public void PlayTennisBallBounce()
	{
		_tennisBallBounce.PlayRandomSound();
	}

	void Update ()
	{
		_swordSlashTimer += Time.deltaTime; 
	}

	public void PlayButtonAudio()
	{
		_buttonAudio.Play();
	}

	public void WonRound()
	{
		_wonRound.PlayRandomSound();
	}

	public void WonPoint()
	{
		_wonPoint.PlayRandomSound();
	}

	public void PlayElectricExplosions()
	{
		_electricExplosion.PlayRandomSound();
	}
	
	public void PlayElectricHits()
	{
		_electricHit.PlayRandomSound();
	}
	
	public void PlaySwordSlash()
	{
		// Plays at most once per second: a call 0.4 s after the last slash is dropped, and the
		// timer keeps counting from there.
		if (_swordSlashTimer > 1)
		{
			_swordSlashGroup.PlayRandomSound();
			_swordSlashTimer = 0f;
		}
	}

	public void PlaySplat()
	{
		_zombieSplatGroup.PlayRandomSound();
	}
	
	public void PlayKitten()
	{
		_kittens.PlayRandomSound();
	}

	public void PlayFenceDamage()
	{
		_fenceDamage.PlayRandomSound();
	}

	public void PlayZombieAttack()
	{
		_zombieAttack.PlayRandomSound();
	}
	
	public void PlayExplosion()
	{
		_explosions.PlayRandomSound();
	}

	public void PlayEnemySwords()
	{
		_enemySwords.PlayRandomSound();
	}

	public void PlayEnemyGrunts()
	{
		_enemyGrunts.PlayRandomSound();
	}

	public void PlayEnemyPunches()
	{
		_enemyPunches.PlayRandomSound();
	}

	public void PlayMetalClangs()
	{
		_metalClangs.PlayRandomSound();
	}

	public void PlayAttackSound(EnemyAttackSoundTypes attackSoundType)
	{
		// Invoke finds its target by method name at runtime, so renaming any of these methods
		// silently stops the sound. Punches and clangs wait 0.9 s; the other types wait 0.5 s.
		switch(attackSoundType)
		{
			case EnemyAttackSoundTypes.SwordsNGrunts:
				Invoke("PlaySwordsNGrunts", 0.5f);
			break;
			
			case EnemyAttackSoundTypes.HitWithArms:
				Invoke("PlayEnemyPunches", 0.9f);
			break;

			case EnemyAttackSoundTypes.HitWithArmsNGrunts:
				Invoke("PlayHitWithArmsNGrunts", 0.5f);
			break;
			
			case EnemyAttackSoundTypes.MetalClangs:
				Invoke("PlayMetalClangs", 0.9f);
			break;
			
			case EnemyAttackSoundTypes.ElectricHit:
				Invoke("PlayElectricHits", 0.5f);
			break;
			
			default:
				// Any unlisted type plays enemy swords at once, with no delay.
				GameModel.SoundsController.PlayEnemySwords();
			break;
		}
	}

	/// <summary>
	/// Invoked by name from PlayAttackSound; plays a sword sound and a grunt together.
	/// </summary>
	private void PlaySwordsNGrunts()
	{
		PlayEnemySwords();
		PlayEnemyGrunts();
	}

	private void PlayHitWithArms()
	{
		PlayEnemyPunches();
	}

	private void PlayHitWithArmsNGrunts()
	{
		PlayHitWithArms();
		PlayEnemyGrunts();
	}
}
