/*
 * Controls a ball machine with the same delegate-per-frame design: Update runs _action only after
 * 1.5 seconds since level load. The machine slides along x on a fixed z line within
 * CourtTopLeft/CourtBottomRight minus 3 units. It hits from 0.5 units away, and after each hit it
 * waits 3 seconds before it can fire again. Unlike a player it plays no animation, sound or hit
 * effect. SetActionServeToPlayer re-runs Init before scheduling a shot.
 */
using UnityEngine;

public class TennisTrainingMachine : MonoBehaviour
{
    private const string PLAYER_RUN = "PlayerRun";
    private const string PLAYER_STAND = "PlayerStand";
    /// <summary>
    /// Units per second along x. MoveTowards covers speed × deltaTime, and the z value is then
    /// overwritten.
    /// </summary>
    private const int speed = 7;

    [SerializeField]
    private System.Action _action;
    private GameObject _currentTrajectory;
    private bool _isInMotion;
    [SerializeField]
    private Transform _targetCube;
    [SerializeField]
    private Transform _ballPoint;

    public static TennisTrainingMachine Instance;

    private float _difficulty;
    private Vector3 _oldPos;
    private Transform _serveTarget;
    private float _timerWait;
    /// <summary>
    /// Starting at -5 keeps the first hit from being blocked, because t − 3 &lt; −5 would need a
    /// negative level time.
    /// </summary>
    private float _lastServeTime = -5f;

    #region MonoBehaviour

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

        _action = ActionWaitForServe;

        _oldPos = transform.position;

        // Samples motion every 0.1 seconds. The 0.13 unit threshold per sample sets _isInMotion,
        // which only the empty branch in ActionRunToBall reads.
        InvokeRepeating(nameof(CheckIsInMotion), 0f, 0.1f);
    }

    private void CheckIsInMotion()
    {
        var distance = Vector3.Distance(transform.position, _oldPos);
        _isInMotion = distance > 0.13f;
        _oldPos = transform.position;
    }

    private void Update()
    {
        // For the first 1.5 seconds after level load, no action runs.
        if (Time.timeSinceLevelLoad > 1.5f)
        {
            _action();
        }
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
    /// The machine faces yaw 0.
    /// </summary>
    public void ResetRotation()
    {
        transform.eulerAngles = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Re-running Init resets the delegate, difficulty, singleton and motion baseline with the
    /// stored cube. The shot fires after 0.8 to 1.8 seconds.
    /// </summary>
    public void SetActionServeToPlayer(Transform serveTarget)
    {
        Init(_targetCube);
        
        Debug.Log("TennisTrainingMachine SetActionServeToPlayer!");
        ResetRotation();
        _action = ActionServeToPlayer;
        _serveTarget = serveTarget;

        Invoke(nameof(StartActionHitBall), 0.8f + Random.value);
    }

    private void ActionServeToPlayer()
    {
    }

    private void ActionWaitForServe()
    {
    }

    private void ActionRecieveServe()
    {
    }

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

    /// <summary>
    /// Empty, so at round end the machine simply stops.
    /// </summary>
    private void ActionRoundEnd()
    {
    }

    private void ActionRunToBall()
    {
        var ballInside = true;
        var targetPos = TennisBall.Instance.transform.position;

        var z = TennisCourtVisuals.Instance.FieldCenter.position.z + 1f;
        // Balls whose z is below FieldCenter.z + 1 count as on the other side. The target then
        // moves 5 units past that line and no hit can happen.
        if (targetPos.z < z)
        {
            targetPos.z = z + 5f;
            ballInside = false;
        }

        var pos = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        pos.y = transform.position.y;
        // z is pinned to CourtTopLeft.z, so the machine only tracks the ball sideways.
        pos.z = TennisCourtVisuals.Instance.CourtTopLeft.position.z;

        var xMin = TennisCourtVisuals.Instance.CourtTopLeft.position.x + 3;
        if (pos.x < xMin)
        {
            pos.x = xMin;
        }

        var xMax = TennisCourtVisuals.Instance.CourtBottomRight.position.x - 3;
        if (pos.x > xMax)
        {
            pos.x = xMax;
        }

        transform.position = pos;

        // The ball has to pass within 0.5 units of the machine's fixed line to trigger a hit. The
        // 1000-unit default blocks hits while the ball is on the other side.
        var attackDistance = 0.5f;
        var attackMargin = 0.5f;
        var ballDistance = 1000f;
        if (ballInside)
        {
            ballDistance = Vector3.Distance(transform.position, TennisBall.Instance.transform.position);
        }

        if (ballDistance < attackDistance && ballInside)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            StartActionHitBall();
        }

        else if (ballDistance > attackDistance + attackMargin && _isInMotion)
        {

        }

        _targetCube.position = targetPos;
    }

    private void StartActionHitBall()
    {
        _action = ActionHitBall;
    }

    /// <summary>
    /// The cooldown keeps this action selected and retries every frame. With a last hit at 10.0, a
    /// call at 12.5 returns because 9.5 &lt; 10, and the shot goes out at 13.0 or later.
    /// </summary>
    private void ActionHitBall()
    {
        if (Time.timeSinceLevelLoad - 3 < _lastServeTime)
        {
            return;
        }

        _lastServeTime = Time.timeSinceLevelLoad;

        Debug.Log("ActionHitBall");

        GameModel.PlayerWasLastToServe = false;

        if (_currentTrajectory != null)
        {
            Destroy(_currentTrajectory);
        }

        if (GameModel.TennisGameState == TennisGameState.OpponentServe)
        {
            TennisBall.Instance.TempMakeInvisible(0.5f);
            TennisBallServeContainer.Instance.Play(TennisBall.Instance.transform.position, transform.eulerAngles);
        }

        var firstTouchPostion = transform.position;
        firstTouchPostion.y = TennisCourtVisuals.Instance.ShadowPosY.position.y;
        _currentTrajectory = GameFactory.CreateGameObject("Game/TennisBallPoints/" + BallHitTypes.Slice + "Points", firstTouchPostion);

        TennisBall.Instance.transform.position = transform.position;
        TennisBall.Instance.transform.parent = TennisCourtVisuals.Instance.transform;

        var difficultyFactor = 1 - _difficulty;

        var zPosMax = TennisCourtVisuals.Instance.PointTopLeft.position.z - TennisCourtVisuals.Instance.FieldCenter.position.z;
        var zPosDifference = transform.position.z - TennisCourtVisuals.Instance.FieldCenter.position.z;
        // The length factor depends only on depth, with no random part. It is 0.75 at half of
        // zPosMax and 1.0 at PointTopLeft depth.
        var trajectoryLengthFactor =
            zPosDifference / zPosMax * 0.5f + 0.5f;

        if (_serveTarget != null)
        {
            _currentTrajectory.transform.LookAt(_serveTarget.position);
            // This is the integer Random.Range, so the yaw nudge is -1 or 0 degrees.
            _currentTrajectory.transform.Rotate(0, Random.Range(-1, 1), 0);
            trajectoryLengthFactor = 1;
            _serveTarget = null;
        }
        else
        {
            _currentTrajectory.transform.localScale = new Vector3(_currentTrajectory
                    .transform.localScale.x, _currentTrajectory
                    .transform.localScale.y, _currentTrajectory
                    .transform.localScale.z * trajectoryLengthFactor);

            // The chance to aim at the centre is difficultyFactor / 2, for example 25% at
            // difficulty 0.5. The jitter then spans ±10 to ±20 degrees.
            var goToFieldCenterChance = difficultyFactor * Random.value;
            if (goToFieldCenterChance > Random.value)
            {
                _currentTrajectory.transform.LookAt(TennisCourtVisuals.Instance.FieldCenter.position);
                var rotateRange = 10 + difficultyFactor * 10;
                _currentTrajectory.transform.Rotate(0, Random.Range(-rotateRange, rotateRange), 0);
            }
            else
            {
                var targetPos = TennisCourtVisuals.Instance.OpponentNormalServeCenter.position;
                var xSpread = difficultyFactor * 2;
                targetPos.x = Random.Range(
                    TennisCourtVisuals.Instance.CourtTopLeft.position.x - xSpread,
                    TennisCourtVisuals.Instance.CourtBottomRight.position.x + xSpread);

                // A target too close to the player is shifted away from the player's side by 0.5 +
                // 4 × difficulty, for example 2.5 units at difficulty 0.5.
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

        _currentTrajectory.transform.eulerAngles = new Vector3(0f, _currentTrajectory.transform.eulerAngles.y, 0f);

        // No game state is set here. The ball receives the machine's transform and the new
        // trajectory.
        TennisBall.Instance.OnPlayerHitBall(transform,
            _currentTrajectory.GetComponent<BallTrajectory>(), 1f);

        _action = ActionSuccessHitBall;
        _timerWait = 0;
    }

    /// <summary>
    /// After 0.3 seconds the machine resumes tracking the ball.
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
