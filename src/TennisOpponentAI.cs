/*
 * Drives the computer opponent as a small state machine: Update calls whichever method is stored
 * in _action, and event handlers and timed Invoke calls replace that delegate. Init has to run
 * first, because it sets the delegate, the singleton, the difficulty and the motion sampler that
 * feeds _isInMotion. When GameModel raises OnPlayerServe, the opponent chases the ball inside the
 * court bounds. Once the ball is within reach it plays a lob animation, and on the next frame it
 * builds and aims a trajectory object and hands it to TennisBall. After a 0.3 second pause it
 * chases again, and a score change holds it in the stand pose.
 */
using UnityEngine;
using UnityEngine.UI;

public class TennisOpponentAI : MonoBehaviour
{
    /// <summary>
    /// Clip names looked up in _animation; they must match the clip names on the Animation
    /// component, or the indexer returns no state.
    /// </summary>
    private const string PLAYER_RUN = "PlayerRun";
    private const string PLAYER_STAND = "PlayerStand";
    /// <summary>
    /// Units per second. ActionRunToBall multiplies it by Time.deltaTime, so at full speed the
    /// opponent covers 0.7 units in each 0.1 second motion sample.
    /// </summary>
    private const int speed = 7;

    [SerializeField]
    public CharacterCustomizationVisuals Visuals;
    /// <summary>
    /// The behaviour Update runs every frame. It stays null until Init assigns ActionWaitForServe,
    /// so Init must run before the first Update.
    /// </summary>
    [SerializeField]
    private System.Action _action;
    [SerializeField]
    private Animation _animation;
    /// <summary>
    /// Trajectory object from the previous hit. It is destroyed before a new one is created, so at
    /// most one of them exists per opponent.
    /// </summary>
    private GameObject _currentTrajectory;
    /// <summary>
    /// Refreshed every 0.1 seconds by CheckIsInMotion. It picks between the run and stand
    /// animations and allows turning toward the target.
    /// </summary>
    private bool _isInMotion;
    [SerializeField]
    private Transform _targetCube;
    public static TennisOpponentAI Instance;
    [SerializeField]
    private ArrowBleep _arrowBleep;
    /// <summary>
    /// Read once in Init. The hit code uses 1 - _difficulty as difficultyFactor, so a larger value
    /// lowers the chance of aiming at the field centre and narrows the random x spread. It also
    /// widens the margin kept from the player.
    /// </summary>
    private float _difficulty;
    private float _hitSpeedMultiplier = 1f;
    /// <summary>
    /// Position at the previous motion sample, compared with the current one in CheckIsInMotion.
    /// </summary>
    private Vector3 _oldPos;
    private Transform _serveTarget;
    /// <summary>
    /// Seconds since the last hit. ActionHitBall zeroes it and ActionSuccessHitBall counts it up.
    /// </summary>
    private float _timerWait;

    #region MonoBehaviour

    /// <summary>
    /// Each subscription here has a matching unsubscribe in OnDisable, so a disabled opponent does
    /// not react to serves or score changes.
    /// </summary>
    private void OnEnable()
    {
        GameModel.OnPlayerServe += OnPlayerHitBall;
        GameModel.OnTennisScoreChanged += OnRoundEnd;
    }

    private void OnDisable()
    {
        GameModel.OnPlayerServe -= OnPlayerHitBall;
        GameModel.OnTennisScoreChanged -= OnRoundEnd;
    }

    public void Init(Transform targetCube)
    {
        _targetCube = targetCube;
        Instance = this;
        _difficulty = GameModel.Difficulty;

        Visuals.Refresh();

        _action = ActionWaitForServe;

        _oldPos = transform.position;

        // Samples motion ten times a second. The 0.13 unit threshold per sample means the opponent
        // counts as moving above about 1.3 units per second.
        InvokeRepeating(nameof(CheckIsInMotion), 0f, 0.1f);
    }

    /// <summary>
    /// Compares the current position with the previous sample and then stores the current one. The
    /// result describes the last 0.1 seconds, not a single frame.
    /// </summary>
    private void CheckIsInMotion()
    {
        var distance = Vector3.Distance(transform.position, _oldPos);
        _isInMotion = distance > 0.13f;
        _oldPos = transform.position;
    }

    private void Update()
    {
        _action();
    }

    #endregion MonoBehaviour

    /// <summary>
    /// Starts the chase only while a rally is live. If the round is over, Player1 has lost or the
    /// ball is out, the current action stays unchanged.
    /// </summary>
    private void OnPlayerHitBall()
    {
        if (GameModel.TennisGameState == TennisGameState.RoundOver ||
            GameModel.Player1Lost || GameModel.BallOut)
        {
            return;
        }

        Debug.Log("Opponent Hit Ball");
        _action = ActionRunToBall;
    }

    public void PlayAttackSound()
    {
    }

    /// <summary>
    /// Sets yaw to 180 degrees with no pitch or roll. This pose is used for serving, for round end
    /// and whenever the run animation switches to stand.
    /// </summary>
    public void ResetRotation()
    {
        transform.eulerAngles = new Vector3(0f, 180f, 0f);
    }

    /// <summary>
    /// Faces forward and parks on the empty ActionServeToPlayer so nothing moves, then stores the
    /// target that ActionHitBall will aim at. It places the arrow effect on the opponent. The hit
    /// starts after 0.8 plus Random.value seconds, between 0.8 and 1.8.
    /// </summary>
    public void SetActionServeToPlayer(Transform serveTarget)
    {
        ResetRotation();
        _action = ActionServeToPlayer;
        _serveTarget = serveTarget;

        ArrowBleep.Instance.PlayAnimation();
        ArrowBleep.Instance.transform.position = transform.position;

        Invoke(nameof(StartActionHitBall), 0.8f + Random.value);
    }

    /// <summary>
    /// These three actions are empty. While _action points at one of them, Update does nothing and
    /// the opponent stays where it is.
    /// </summary>
    private void ActionServeToPlayer()
    {
    }

    private void ActionWaitForServe()
    {
    }

    private void ActionRecieveServe()
    {
    }

    /// <summary>
    /// Switches to the stand pose. SecondReset repeats the same two steps 0.2 seconds later, so any
    /// action or rotation assigned in between is overwritten.
    /// </summary>
    private void OnRoundEnd()
    {
        _action = ActionRoundEnd;
        ResetRotation();

        Invoke(nameof(SecondReset), 0.2f);
    }

    private void SecondReset()
    {
        _action = ActionRoundEnd;
        ResetRotation();
    }

    private void ActionRoundEnd()
    {
        // The cross-fade starts only when nothing is playing or another clip is current, so it is
        // not restarted every frame.
        if (_animation.isPlaying == false ||
            _animation.clip != _animation[PLAYER_STAND].clip)
        {
            _animation.CrossFade(PLAYER_STAND);
            // Animation.clip is set by hand here so that the next frame's comparison sees the
            // stand clip as the current one.
            _animation.clip = _animation[PLAYER_STAND].clip;
        }
    }

    /// <summary>
    /// Runs every frame during a rally. It moves toward the ball, plays run or stand to match the
    /// motion, and starts the hit when close. The marker cube follows the chosen target.
    /// </summary>
    private void ActionRunToBall()
    {
        var ballInside = true;
        var targetPos = TennisBall.Instance.transform.position;

        // Balls whose z is below FieldCenter.z + 1 count as on the other side. For example, with
        // the centre at z 0 the threshold is 1, and a ball at z -3 sends the opponent toward z 6
        // without any chance of a hit.
        var z = TennisCourtVisuals.Instance.FieldCenter.position.z + 1f;
        if (targetPos.z < z)
        {
            targetPos.z = z + 5f;
            ballInside = false;
        }

        var pos = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        // Height is kept, and z is clamped so the opponent never crosses the threshold line.
        pos.y = transform.position.y;
        if (pos.z < z)
        {
            pos.z = z;
        }

        // The opponent keeps 3 units inside PointTopLeft.x and PointTopRight.x on each side.
        var xMin = TennisCourtVisuals.Instance.PointTopLeft.position.x + 3;
        if (pos.x < xMin)
        {
            pos.x = xMin;
        }

        var xMax = TennisCourtVisuals.Instance.PointTopRight.position.x - 3;
        if (pos.x > xMax)
        {
            pos.x = xMax;
        }

        transform.position = pos;

        if (_isInMotion)
        {
            if (_animation.isPlaying == false ||
            _animation.clip != _animation[PLAYER_RUN].clip)
            {
                _animation.CrossFade(PLAYER_RUN);
                _animation.clip = _animation[PLAYER_RUN].clip;
            }

        }
        else
        {
            if (_animation.isPlaying == false ||
            _animation.clip != _animation[PLAYER_STAND].clip)
            {
                _animation.CrossFade(PLAYER_STAND);
                _animation.clip = _animation[PLAYER_STAND].clip;
                // Stopping also turns the opponent back to face forward.
                ResetRotation();
            }
        }

        var attackDistance = 1.5f;
        var attackMargin = 0.5f;
        // This large distance is used while the ball is on the other side, so the hit test below
        // cannot pass.
        var ballDistance = 1000f;
        if (ballInside)
        {
            ballDistance = Vector3.Distance(transform.position, TennisBall.Instance.transform.position);
        }

        // The opponent hits inside 1.5 units. It turns toward the target only beyond 2.0 units
        // while moving, which leaves a dead band where its facing is not changed.
        if (ballDistance < attackDistance && ballInside)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
            StartActionHitBall();
        }

        else if (ballDistance > attackDistance + attackMargin && _isInMotion)
        {
            transform.LookAt(targetPos);
            // Keeps only the yaw from LookAt so the body never tilts toward a ball that is higher
            // or lower.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        }

        _targetCube.position = targetPos;
    }

    /// <summary>
    /// Only swaps the delegate and starts the lob clip. ActionHitBall runs on the next Update.
    /// </summary>
    private void StartActionHitBall()
    {
        _action = ActionHitBall;
        _animation.Play("PlayerAttackLob");
    }

    /// <summary>
    /// Runs once per hit. It clears the previous trajectory, plays sound and effects, moves the
    /// ball onto the opponent, then builds, scales and aims a new trajectory and hands it to
    /// TennisBall before switching to the wait state.
    /// </summary>
    private void ActionHitBall()
    {
        GameModel.PlayerWasLastToServe = false;

        if (_currentTrajectory != null)
        {
            Destroy(_currentTrajectory);
        }

        GameModel.SoundsController.PlayTennisBallHit();

        // On the opponent's serve the ball is hidden for 0.5 seconds while the serve effect plays
        // from the ball's position.
        if (GameModel.TennisGameState == TennisGameState.OpponentServe)
        {
            TennisBall.Instance.TempMakeInvisible(0.5f);
            TennisBallServeContainer.Instance.Play(TennisBall.Instance.transform.position, transform.eulerAngles);
        }

        var firstTouchPostion = transform.position;
        // The trajectory object is placed under the opponent at shadow height.
        firstTouchPostion.y = TennisCourtVisuals.Instance.ShadowPosY.position.y;
        _currentTrajectory = GameFactory.CreateGameObject("Game/TennisBallPoints/" + BallHitTypes.Slice + "Points", firstTouchPostion);

        // Chooses between two effects at even odds. The integer Random.Range(0, 2) excludes its
        // upper bound, so one branch loads Expl0 or Expl1 at the body. The other branch loads the
        // directional effect at Visuals.BallHitPoint.
        if (Random.value > 0.5f)
        {
            var fxIndex = Random.Range(0, 2);
            var effect = Resources.Load("TennisFx/Expl" + fxIndex) as GameObject;
            var fxPos = transform.position;
            fxPos.y += 0.3f;
            Instantiate(effect, fxPos, Quaternion.identity);
        }
        else
        {
            var effect = Resources.Load("TennisFx/ExplDirectional") as GameObject;
            var fxPos = Visuals.BallHitPoint.position;
            fxPos.y += 0.3f;
            Instantiate(effect, fxPos, Quaternion.identity);
        }

        TennisBall.Instance.transform.position = transform.position;
        // The ball is moved onto the opponent and reparented to the court before the trajectory is
        // handed over.
        TennisBall.Instance.transform.parent = TennisCourtVisuals.Instance.transform;

        var difficultyFactor = 1 - _difficulty;

        var zPosMax = TennisCourtVisuals.Instance.PointTopLeft.position.z - TennisCourtVisuals.Instance.FieldCenter.position.z;
        var zPosDifference = transform.position.z - TennisCourtVisuals.Instance.FieldCenter.position.z;
        // The length grows with depth behind the field centre. At half of zPosMax the factor is
        // 0.1 + 0.5 plus up to 0.3, so 0.6 to 0.9. At PointTopLeft depth it is 0.7 to 1.0.
        var trajectoryLengthFactor =
            zPosDifference / zPosMax * 0.2f + 0.5f + Random.value * 0.3f;

        Debug.Log("trajectoryLengthFactor = " + trajectoryLengthFactor);

        // A serve aims at its target at full length; the target is cleared once it is hit, so
        // later shots are aimed by difficulty.
        if (_serveTarget != null)
        {
            _currentTrajectory.transform.LookAt(_serveTarget.position);
            // This is the integer overload of Random.Range, so the yaw nudge is -1 or 0 degrees.
            _currentTrajectory.transform.Rotate(0, Random.Range(-1, 1), 0);
            trajectoryLengthFactor = 1;
            _serveTarget = null;
        }
        else
        {
            // Only the z scale is stretched, which shortens or lengthens the shot along its aim.
            _currentTrajectory.transform.localScale = new Vector3(_currentTrajectory
                    .transform.localScale.x, _currentTrajectory
                    .transform.localScale.y, _currentTrajectory
                    .transform.localScale.z * trajectoryLengthFactor);

            // The chance to aim at the centre is P(difficultyFactor × U1 > U2) = difficultyFactor
            // / 2. At difficulty 0 that is 50%, and at difficulty 0.5 it is 25%. The jitter then
            // spans ±10 to ±20 degrees.
            var goToFieldCenterChance = difficultyFactor * Random.value;
            if (goToFieldCenterChance > Random.value)
            {
                _currentTrajectory.transform.LookAt(TennisCourtVisuals.Instance.FieldCenter.position);
                var rotateRange = 10 + difficultyFactor * 10;
                _currentTrajectory.transform.Rotate(0, Random.Range(-rotateRange, rotateRange), 0);
            }
            else
            {
                // Otherwise the shot aims at OpponentNormalServeCenter with a random x across the
                // court, widened by 2 × difficultyFactor on each side.
                var targetPos = TennisCourtVisuals.Instance.OpponentNormalServeCenter.position;
                var xSpread = difficultyFactor * 2;
                targetPos.x = Random.Range(
                    TennisCourtVisuals.Instance.CourtTopLeft.position.x - xSpread,
                    TennisCourtVisuals.Instance.CourtBottomRight.position.x + xSpread);


                // A target too close to the player is pushed away from the player's side of the
                // centre. At difficulty 0.5 the margin is 1.9 units and the push is 2.5 units.
                var nearPlayerMargin = 1.4f + _difficulty;
                if (Vector3.Distance(targetPos, GameModel.Player.transform.position) < nearPlayerMargin)
                {
                    Debug.Log("Too close to player!");
                    if (GameModel.Player.transform.position.x < TennisCourtVisuals.Instance.FieldCenter.position.x)
                    {
                        targetPos.x += 0.5f + _difficulty * 4;
                    }
                    else
                    {
                        targetPos.x -= 0.5f + _difficulty * 4;
                    }
                }

                _currentTrajectory.transform.LookAt(targetPos);
            }
        }

        // The trajectory's pitch and roll are zeroed so that only its yaw aims the shot.
        _currentTrajectory.transform.eulerAngles = new Vector3(0f, _currentTrajectory.transform.eulerAngles.y, 0f);

        // The state changes before the ball receives the trajectory, which is read from the new
        // object's BallTrajectory component.
        GameModel.TennisGameState = TennisGameState.BallFlyToPlayer;

        TennisBall.Instance.OnPlayerHitBall(transform,
            _currentTrajectory.GetComponent<BallTrajectory>(), 1f);

        _action = ActionSuccessHitBall;
        _timerWait = 0;
    }

    /// <summary>
    /// After 0.3 seconds the opponent resumes chasing, which gives the lob animation time to play.
    /// </summary>
    private void ActionSuccessHitBall()
    {
        _timerWait += Time.deltaTime;
        if (_timerWait > 0.3f)
        {
            _action = ActionRunToBall;
        }
    }
}
