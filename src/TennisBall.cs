/*
 * Moves the tennis ball by swapping the per-frame _action: idle after Reset, then following a
 * hit's BallTrajectory point by point, then free Rigidbody physics. During flight it plays the
 * bounce sound, shows the trail and judges low balls that land outside the court, which ends the
 * round and scores 2 s later. In physics mode a collision scores the rally by court half. State is
 * shared through GameModel, the static OutOfBounds flag and TennisCourtVisuals.Instance.
 */
using UnityEngine;
using System;

public class TennisBall : MonoBehaviour
{
	[SerializeField] private Rigidbody _rigidbody;
	private float _minBallHeight = 0.3f;

	public static bool OutOfBounds;
	private int _pointIndex;
	private Action _action;
	private BallTrajectory _trajectory;
	private float _ballFlyTime;
	[SerializeField] private Renderer _renderer;
	[SerializeField] private ShadowTennisBall _tennisBallShadow;
	private float _ballScale = 1.7691f;
	private bool _ballHasBounced;
	private float _speed = 0.75f;
	private float _speedMultiplier = 1f;
	private bool _playedBounceSound;
	[SerializeField] private ParticleSystem _trailParticles;
	[SerializeField] private TrailRenderer _trailRenderer;
	[SerializeField] private GameObject _outCube;
	private Vector3 _oldPos;
	
	/// <summary>
	/// Starts at -4 so the first collision always passes the 3 second window in OnCollisionEnter.
	/// </summary>
	private float _lastCollisionTime = -4f;

	public static TennisBall Instance = null;

	void Start () 
	{	
		Instance = this;

		// A Difficulty of 1 keeps the speed at 0.75; a Difficulty of 0 gives 0.55.
		_speed -= (1f - GameModel.Difficulty) * 0.2f;

		if (GameModel.BallPassesThroughPlayer)
		{
			gameObject.layer = 18;
		}

		Reset();
	}

	public void TempMakeInvisible(float time)
	{
		_renderer.enabled = false;
		Invoke("SetVisible", time);
	}

	void SetVisible()
	{
		_renderer.enabled = true;
	}

	public void SetTrailEnabled(bool enabled)
	{
		// Trail mode 0 uses particle emission and mode 1 the trail renderer, cleared of old
		// points; mode 2 shows no trail.
		if (GameModel.BallTrail == 0)
		{
			_trailParticles.enableEmission = enabled;
		}

		if (GameModel.BallTrail == 1)
		{
			_trailRenderer.enabled = enabled;
			_trailRenderer.Clear();
		}
	}

	public bool IsTrailEnabled()
	{
		if (GameModel.BallTrail == 0)
		{
			return _trailParticles.enableEmission;
		}

		if (GameModel.BallTrail == 1)
		{
			return _trailRenderer.enabled;
		}

		return false;
	}

	public void Reset()
	{

		// Idles the ball: it is kinematic with no gravity, and Update does nothing until
		// OnPlayerHitBall starts a flight.
		_action = NoAction;
		_rigidbody.isKinematic = true;
		_rigidbody.useGravity = false;
		OutOfBounds = false;
		_ballFlyTime = 0;

		if (_tennisBallShadow != null)
		{
			_tennisBallShadow.SetShadowActive(false);
		}

		transform.localScale = new Vector3(_ballScale, _ballScale, _ballScale);
		SetTrailEnabled(false);

		_ballHasBounced = false;

		// Ball bounce sound
		_playedBounceSound = false;

		_outCube.SetActive(false);
	}

	void Update () 
	{	
		_action();
	}

	public void OnPlayerHitBall(Transform playerHitPoint, BallTrajectory trajectory, float speedMultiplier)
	{
		_pointIndex = 0;
		_ballFlyTime = 0;
		_action = ActionFlyTrajectory;
		_trajectory = trajectory;
		_rigidbody.isKinematic = true;
		_rigidbody.useGravity = false;

		_tennisBallShadow.SetShadowActive(true);

		SetTrailEnabled(false);

		_ballHasBounced = false;

		SetSpeedMultiplier(speedMultiplier);

		// Ball bounce sound
		_playedBounceSound = false;
	}

	public void SetSpeedMultiplier(float multiplier)
	{
		_speedMultiplier = multiplier;
	}

	void NoAction()
	{
	}

	void CheckOutOfBounds()
	{
		// Landing is judged only once, so it is skipped after an out call or after the first
		// bounce.
		if (OutOfBounds || _ballHasBounced) 
		{
			return;
		}

		Debug.Log("OutOfBounds " + OutOfBounds + ", _ballHasBounced " + _ballHasBounced);

		// Below height 0.4, a ball out in the far half (past the field center) calls
		// OnBallOutPlayer1, and one out in the near half calls OnBallOutPlayer2; each half checks
		// its end line and both side lines.
		if (transform.position.y < _minBallHeight + 0.1f)
		{
			if (transform.position.z > TennisCourtVisuals.Instance.FieldCenter.position.z)
			{
				if (transform.position.z > TennisCourtVisuals.Instance.CourtTopLeft.position.z)
				{
					OnBallOutPlayer1();
				}
				else if (transform.position.x > TennisCourtVisuals.Instance.CourtBottomRight.position.x)
				{
					OnBallOutPlayer1();
				}
				else if (transform.position.x < TennisCourtVisuals.Instance.CourtTopLeft.position.x)
				{
					OnBallOutPlayer1();
				}
			}
			else if (transform.position.z < TennisCourtVisuals.Instance.CourtBottomRight.position.z)
			{
				OnBallOutPlayer2();
			}
			else if (transform.position.x > TennisCourtVisuals.Instance.CourtBottomRight.position.x)
			{
				OnBallOutPlayer2();
			}
			else if (transform.position.x < TennisCourtVisuals.Instance.CourtTopLeft.position.x)
			{
				OnBallOutPlayer2();
			}
		}
	}

	private void ActionOutOfBounds()
	{
	}

	public void OnBallOutPlayer1()
	{
		// Player 1 lost; OutOfBounds stays set so that OnPlayer2Win, 2 s later, passes its check
		// despite RoundOver.
		OutOfBounds = true;
		GameModel.TennisGameState = TennisGameState.RoundOver;
		GameModel.Player1Lost = true;
		NotificationUI.Instance.BallOut(false);
		Invoke("OnPlayer2Win", 2f);
	}

	public void OnBallOutPlayer2()
	{
		OutOfBounds = true;
		GameModel.TennisGameState = TennisGameState.RoundOver;
		NotificationUI.Instance.BallOut(true);
		Invoke("OnPlayer1Win", 2f);
	}

	void ActionRigidbodyPhysics()
	{
        // The trail turns off once both the x and z speeds drop below 0.01.
        if (IsTrailEnabled())
        {
            if (Mathf.Abs(_rigidbody.velocity.x) < 0.01f)
            {
                if (Mathf.Abs(_rigidbody.velocity.z) < 0.01f)
                {
                    SetTrailEnabled(false);
                }
            }
        }
	}

    public void DisableTrail()
    {
        SetTrailEnabled(false);
    }

	void EnableRigidbodyPhysics()
	{
		Debug.Log("EnableRigidbodyPhysics");
		_action = ActionRigidbodyPhysics;
		_rigidbody.isKinematic = false;
		_rigidbody.useGravity = true;
		// Carries on the flight's momentum: last frame's displacement times 2000, so 0.02 units
		// gives a force of 40.
		_rigidbody.AddForce((transform.position - _oldPos) * 2000f);
	}

	void ActionFlyTrajectory()
	{
		_ballFlyTime += Time.deltaTime;
		
		if (_ballFlyTime > 0.6f)
		{
			CheckOutOfBounds();
		}
		
		if (_trajectory != null)
		{
			// Lower balls move faster: at height 1 the rate is (4*2+20)=28, and times _speed 0.75
			// and multiplier 1 this gives 21 units per second.
			transform.position = Vector3.MoveTowards(transform.position, _trajectory.Points[_pointIndex].position, ((5f - transform.position.y) * 2f + 20f) * _speed * _speedMultiplier * Time.deltaTime);
		}

		if (_trajectory == null)
		{
			EnableRigidbodyPhysics();
			return;
		}

		if (Vector3.Distance(transform.position, _trajectory.Points[_pointIndex].position) < 0.1f)
		{
			// Reaching point 1 restores normal time scale and turns the trail on.
			if (_pointIndex == 1)
			{
				Time.timeScale = 1f;
				SetTrailEnabled(true);
			}

			// After each advance, the bounce sound plays once from two points before the first
			// bounce, and three points after that bounce the ball counts as bounced.
			_pointIndex++;

			// Ball bounce sound
			if (_pointIndex >= _trajectory.PointOfFirstBounce - 2 && !_playedBounceSound)
			{
				GameModel.SoundsController.PlayTennisBallBounce();
				_playedBounceSound = true;
			}

			if (_pointIndex >= _trajectory.PointOfFirstBounce + 3 && _ballHasBounced == false)
			{
				_ballHasBounced = true;
			}

			if (_pointIndex > _trajectory.Points.Length - 1)
			{
				EnableRigidbodyPhysics();
			}
		}

		if (_ballFlyTime > 0.6f)
		{
			if (transform.position.z > TennisCourtVisuals.Instance.PointTopLeft.position.z - 2 || transform.position.x > TennisCourtVisuals.Instance.PointTopRight.position.x || transform.position.x < TennisCourtVisuals.Instance.PointTopLeft.position.x)
			{
				EnableRigidbodyPhysics();
			}
		}

		// Saved last, so the next hand-over sees only one frame of movement.
		_oldPos = transform.position;
	}


	void OnCollisionEnter(Collision collision)
	{
		// Collisions within 3 s of the last recorded one are skipped; only Training mode records
		// that time, and it also clears Player1Lost.
		if (Time.timeSinceLevelLoad - 3f < _lastCollisionTime)
		{
			return;
		}

		if (GameModel.TennisGameMode == TennisGameMode.Training)
		{
			_lastCollisionTime = Time.timeSinceLevelLoad;
			GameModel.Player1Lost = false;
		}

		Debug.Log(" OnCollisionEnter GameModel.TennisGameState=" + GameModel.TennisGameState + ",GameModel.Player1Lost =" + GameModel.Player1Lost + ", GameModel.BallOut=" + GameModel.BallOut);

		// Scores a live rally only in physics mode, the only state with gravity on: the far half
		// gives player 1 the point, and the near half gives player 2 the point and marks player 1
		// as lost.
		if (GameModel.TennisGameState != TennisGameState.RoundOver &&
		    GameModel.Player1Lost == false &&
		    GameModel.BallOut == false &&
		    _rigidbody.useGravity)
		{
			if (transform.position.z > TennisCourtVisuals.Instance.FieldCenter.position.z)
			{
				GameModel.TennisGameScoring.AddPointPlayer1();
			}
			else
			{
				GameModel.Player1Lost = true;
				GameModel.TennisGameScoring.AddPointPlayer2();
			}

			Debug.Log(" OnTennisScoreChangeInvoke OnCollisionEnter");
			GameModel.OnTennisScoreChangeInvoke();
		}
	}

	public void OnPlayer1Win()
	{
		Debug.Log("OnPlayer1Win");

		// Passes while the round is live or after an out call; it then clears OutOfBounds, adds
		// the point and resets the ball.
		if (GameModel.TennisGameState != TennisGameState.RoundOver || OutOfBounds)
		{
			OutOfBounds = false;
			GameModel.TennisGameScoring.AddPointPlayer1();
			GameModel.OnTennisScoreChangeInvoke();
			Reset();
		}
	}

	public void OnPlayer2Win()
	{
		Debug.Log("OnPlayer2Win");

		if (GameModel.TennisGameState != TennisGameState.RoundOver || OutOfBounds)
		{
			OutOfBounds = false;
			GameModel.TennisGameScoring.AddPointPlayer2();
			GameModel.OnTennisScoreChangeInvoke();
			Reset();
		}
	}
}
