using UnityEngine;

/// <summary>
/// GroundController's fields, set in the Inspector, and the Start and Update that Unity calls.
/// Distances are in metres, times in seconds and angles in degrees.
/// </summary>
public partial class GroundController : MonoBehaviour
{
	public const float DEG2RAD = Mathf.PI / 180;
	public const float RAD2DEG = 180 / Mathf.PI;

	public GameObject ball;
	public GameObject bowlingSpotGO;
	// The bowler, who also fields a straight hit.
	public GameObject fielder10;
	// The ball in the bowler's hand, shown once he has picked the ball up.
	public GameObject fielder10Ball;
	public GameObject wicketKeeper;
	// The markers that bound the computer's bowling spot for each batsman's hand.
	public GameObject RHBatsmanMaxBowlLimitGO;
	public GameObject RHBatsmanMinBowlLimitGO;
	public GameObject LHBatsmanMaxBowlLimitGO;
	public GameObject LHBatsmanMinBowlLimitGO;
	// The markers that bound the spot the user steers: min has the smaller x and the larger z.
	public GameObject userBowlingMinLimit;
	public GameObject userBowlingMaxLimit;
	// The batsman can play a shot while the ball's z lies between these two.
	public GameObject shotActivationMinLimit;
	public GameObject shotActivationMaxLimit;
	public GameObject[] fielder;
	// Index for index, the point that each fielder runs to.
	public GameObject[] fielderChasePoint;
	public Transform ballRayCastReferenceGOTransform;
	public BowlingSpot bowlingSpotScript;
	// The ball's own transform, taken from ball in Start.
	public Transform ballTransform;

	public string bowlingBy = "computer";
	public string currentBatsmanHand = "right";
	public string bowlerSide = "right";
	// "shotSuccess" once the batsman has hit the ball.
	public string ballStatus = "";
	public string shotPlayed = "";
	public string fielder10Action = "idle";

	// The ball's heading on the ground: 0 along +x, 90 along +z, 270 toward the batsman.
	public float ballAngle = 270;
	public float horizontalSpeed = 20;
	public float fielderSpeed = 6;
	// The arc's phase: 0 on the ground, 90 at the top of the arc, 180 back on the ground.
	public float ballProjectileAngle = 0;
	public float ballProjectileHeight = 1;
	public float ballProjectileAnglePerSecond = 180;
	public float ballRadius = 0.036f;
	public float ballSpinningSpeedInX = 0;
	public float ballSpinningSpeedInZ = 0;
	public float fielderThrowElapsedTime = 0;
	public float wicketKeeperAdjacentLength;
	public float wicketKeeperThetaBtwAdjAndHyp;
	public float wicketKeeperHypotenuse;
	public float wicketKeeperOppositeLength;

	// The user may move the spot until S freezes it.
	public bool userBowlerCanMoveBowlingSpot = true;
	public bool userBowlingSpotSelected = false;
	public bool upArrowKeyDown = false;
	public bool downArrowKeyDown = false;
	public bool leftArrowKeyDown = false;
	public bool rightArrowKeyDown = false;
	public bool canMakeShot = false;
	public bool batsmanTriggeredShot = false;
	public bool ballOnboundaryLine = false;
	public bool pauseTheBall = false;
	public bool stopTheFielders = false;
	public bool canBlowerReach = false;
	public bool wicketKeeperIsActive = false;
	public Vector2 prevMousePos;

	public virtual void Start()
	{
		ballTransform = ball.transform;
		FindNewBowlingSpot();
		ActivateWicketKeeper();
	}
	//_____________________________________________________________________

	public virtual void Update()
	{
		UserChangingBowlingSpot();
		if (pauseTheBall == false)
		{
			BallMovement();
			FindBatsmanCanMakeShot();
		}
		if (ballStatus == "shotSuccess" && stopTheFielders == false)
		{
			for (int i = 0; i < fielder.Length; i++)
				setChasePoint(i);
		}
		StartCoroutine(blockedByBowler());
	}
	//_____________________________________________________________________

	public virtual void ShowBall(bool show)
	{
		ball.renderer.enabled = show;
	}
}
