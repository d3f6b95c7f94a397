/*
 * Each test sets fields on a freshly built scene, calls Start and steps 0.02 s frames through
 * Player.RunFrame. It then compares positions and flags with values worked from that step. In the
 * input strings, NAME=VALUE sets a field, a key name presses it, a leading '-' releases it, and
 * "mouse:" and "touch:" carry coordinates.
 */
using System;
using UnityEngine;
using Xunit;

// Each test runs the scene that the Player builds through the Player's own frame loop. The tests
// share Unity's static Time and Input, so they stay in this one class and run one at a time.
public class GroundControllerTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each gets its own scene, while Time.time keeps
	/// running from earlier tests.
	/// </summary>
	GroundController controller = Player.BuildScene();

	[Fact]
	public void BallFliesAlongItsHeadingAndSpinsOnTheBoundary()
	{
		controller.ballAngle = 300;
		controller.ballProjectileAngle = 90;
		controller.ballProjectileHeight = 2;
		controller.ballRadius = 0.1f;
		controller.ballOnboundaryLine = true;
		controller.Start();
		Vector3 start = controller.ball.transform.position;
		Player.RunFrame(controller, "");
		Vector3 ball = controller.ball.transform.position;
		// 20 m/s for 0.02 s along 300 degrees.
		Assert.Equal(start.x + 0.2f, ball.x, 3);
		// cos 300 = 0.5 and sin 300 = -0.866, so the 0.4 m step splits into +0.2 on x and -0.3464
		// on z.
		Assert.Equal(start.z - 0.3464f, ball.z, 3);
		// The top of the arc: sin(90) * 2 + 0.1.
		Assert.Equal(2.1f, ball.y, 3);
		// The phase moves 180 degrees a second × 0.02 s = 3.6 degrees, to 93.6.
		Assert.Equal(90 + 180 * 0.02f, controller.ballProjectileAngle, 3);
		Assert.Equal(ball, controller.ballRayCastReferenceGOTransform.position);
		// 150 is the yaw, from +z toward +x, of the heading (0.5, -0.866): atan2(0.5, -0.866).
		Assert.Equal(150, controller.ballRayCastReferenceGOTransform.eulerAngles.y, 2);
		Assert.InRange(controller.ballSpinningSpeedInX, 300, 360);
		Assert.InRange(controller.ballSpinningSpeedInZ, 300, 360);
	}

	[Fact]
	public void ShotWindowOpensBetweenTheMarkersUntilAShotIsTriggered()
	{
		controller.Start();
		controller.ball.transform.position = new Vector3(0, 0, -7.5f);
		// Heading 270 moves the ball 0.4 m toward -z a frame. At -7.9 it is short of -8, so the
		// window stays shut; at -8.3 on the next frame it lies inside.
		Player.RunFrame(controller, "");
		Assert.False(controller.canMakeShot);
		Player.RunFrame(controller, "");
		Assert.True(controller.canMakeShot);
		// Both fields are set before Update. With a shot triggered the window stays shut, though
		// the ball, now at -8.7, is inside it.
		Player.RunFrame(controller, "canMakeShot=false batsmanTriggeredShot=true");
		Assert.False(controller.canMakeShot);
	}

	/// <summary>
	/// For a right-hander bowled by the computer, the spot's x is expected 0.5 m to +x of the
	/// markers' span, so 0.1 to 0.7. The other rows expect no shift.
	/// </summary>
	[Theory]
	[InlineData("computer", "right", "RHBatsmanMaxBowlLimitGO", "RHBatsmanMinBowlLimitGO", 0.5f)]
	[InlineData("computer", "left", "LHBatsmanMaxBowlLimitGO", "LHBatsmanMinBowlLimitGO", 0)]
	[InlineData("user", "right", "userBowlingMinLimit", "userBowlingMaxLimit", 0)]
	public void NewBowlingSpotBlinksWithinItsMarkers(string bowlingBy, string hand, string marker1, string marker2, float shiftX)
	{
		controller.bowlingBy = bowlingBy;
		controller.currentBatsmanHand = hand;
		controller.Start();
		// Markers are read by field name, so one test covers three marker pairs.
		Vector3 a = ((GameObject)typeof(GroundController).GetField(marker1).GetValue(controller)).transform.position;
		Vector3 b = ((GameObject)typeof(GroundController).GetField(marker2).GetValue(controller)).transform.position;
		Vector3 spot = controller.bowlingSpotGO.transform.position;
		Assert.InRange(spot.x - shiftX, Math.Min(a.x, b.x), Math.Max(a.x, b.x));
		Assert.InRange(spot.z, Math.Min(a.z, b.z), Math.Max(a.z, b.z));
		Assert.True(controller.bowlingSpotGO.renderer.enabled);
		Assert.True(controller.bowlingSpotGO.animation.isPlaying);
	}

	[Fact]
	public void UserSteersTheSpotWithinTheMarkersUntilSFreezesIt()
	{
		controller.bowlingBy = "user";
		controller.Start();
		Transform spot = controller.bowlingSpotGO.transform;
		spot.position = new Vector3(0, 0, -5);
		// Keys: 2 m/s on x, held from the press, and clamped at the min marker.
		Player.RunFrame(controller, "LeftArrow");
		// 2 m/s × 0.02 s = 0.04 m from x = 0.
		Assert.Equal(-0.04f, spot.position.x, 4);
		// 31 frames in all would move 1.24 m, past the marker at x = -1.
		for (int i = 0; i < 30; i++)
			Player.RunFrame(controller, "");
		Assert.Equal(controller.userBowlingMinLimit.transform.position.x, spot.position.x);
		// Mouse: the drag's first frame sets the origin, then 0.02 m a pixel.
		Player.RunFrame(controller, "-LeftArrow mouse:100,100");
		// The drag is 50 pixels right and 20 up: x = -1 + 50 × 0.02 = 0 and z = -5 + 20 × 0.02 =
		// -4.6.
		Player.RunFrame(controller, "mouse:150,120");
		Player.RunFrame(controller, "-mouse");
		Assert.Equal(0, spot.position.x, 4);
		Assert.Equal(-4.6f, spot.position.z, 4);
		// Touch: 0.02 m a point on x and 0.06 on z.
		string platform = CONTROLLER.TargetPlatform;
		// The setting comes first in the line, so the touch is read as android input: x = 0 + 10 ×
		// 0.02 = 0.2 and z = -4.6 - 10 × 0.06 = -5.2. The static platform is then put back for
		// later tests.
		Player.RunFrame(controller, "TargetPlatform=android touch:10,-10");
		CONTROLLER.TargetPlatform = platform;
		Assert.Equal(0.2f, spot.position.x, 4);
		Assert.Equal(-5.2f, spot.position.z, 4);
		Player.RunFrame(controller, "S");
		// After S, neither a key nor a 300-pixel drag moves the spot.
		Player.RunFrame(controller, "RightArrow mouse:0,0");
		Player.RunFrame(controller, "mouse:300,300");
		Player.RunFrame(controller, "-mouse");
		Assert.Equal(0.2f, spot.position.x, 4);
		Assert.Equal(-5.2f, spot.position.z, 4);
		Assert.True(controller.bowlingSpotGO.renderer.enabled);
		Assert.False(controller.bowlingSpotGO.animation.isPlaying);
	}

	[Fact]
	public void ChasePointsCloseOnTheHitBallAndSnapOntoIt()
	{
		controller.Start();
		controller.ball.transform.position = new Vector3(0, 0, -9);
		Transform point = controller.fielderChasePoint[0].transform;
		point.position = new Vector3(0, 0, -2);
		// Heading 90 sends the ball toward +z. The chase point at z = -2 is expected to close on
		// it by less than 1 m in this frame.
		Player.RunFrame(controller, "ballStatus=shotSuccess ballAngle=90 ballProjectileAngle=0");
		Assert.InRange(point.position.z, -3f, -2.001f);
		// This runs at most 100 frames, until the point is within 1 mm of the ball on z.
		for (int i = 0; i < 100 && Math.Abs(point.position.z - controller.ball.transform.position.z) > 0.001f; i++)
			Player.RunFrame(controller, "");
		Assert.Equal(controller.ball.transform.position.x, point.position.x);
		Assert.Equal(0, point.position.y);
		Player.RunFrame(controller, "");
		Assert.Equal(controller.ball.transform.position.z, point.position.z);
		// A fielder who stands on his chase point waits there for the ball.
		controller.fielder[1].transform.position = controller.fielderChasePoint[1].transform.position;
		Vector3 reached = controller.fielderChasePoint[1].transform.position;
		Player.RunFrame(controller, "");
		Assert.Equal(reached, controller.fielderChasePoint[1].transform.position);
	}

	[Fact]
	public void BowlerPicksUpAStraightHitAndThrowsASecondLater()
	{
		controller.Start();
		controller.ball.transform.position = new Vector3(0, 0, -6);
		// The ball starts at z = -6 and heads toward the bowler at z = 7, who starts to run at it
		// in the first frame.
		Player.RunFrame(controller, "ballStatus=shotSuccess ballAngle=90 ballProjectileAngle=0 ballProjectileHeight=0.5");
		Assert.Equal("run", controller.fielder10Action);
		Assert.True(controller.fielder10.transform.position.z < 7);
		for (int i = 0; i < 100 && controller.fielder10Action == "run"; i++)
			Player.RunFrame(controller, "");
		Assert.Equal("pickupAttempt", controller.fielder10Action);
		Assert.True(controller.DistanceBetweenTwoVector2(controller.fielder10, controller.ball) < 0.85f);
		Player.RunFrame(controller, "");
		Vector3 ball = controller.ball.transform.position;
		Assert.Equal("pickedup", controller.fielder10Action);
		Assert.True(controller.fielder10Ball.renderer.enabled);
		Assert.False(controller.ball.renderer.enabled);
		Assert.True(controller.pauseTheBall);
		Assert.True(controller.stopTheFielders);
		// After 48 frames, 0.96 s, the bowler still holds the ball, and the paused ball has not
		// moved.
		for (int i = 0; i < 48; i++)
			Player.RunFrame(controller, "");
		Assert.Equal("pickedup", controller.fielder10Action);
		Assert.Equal(ball, controller.ball.transform.position);
		// 1 s is 50 frames; the float clock may land a frame late.
		Player.RunFrame(controller, "");
		Player.RunFrame(controller, "");
		Player.RunFrame(controller, "");
		Assert.Equal("throw", controller.fielder10Action);
	}

	[Fact]
	public void WicketKeeperLengthsFollowTheBallsHeading()
	{
		controller.ball.transform.position = new Vector3(0, 0, 0);
		controller.wicketKeeper.transform.position = new Vector3(3, 0, -4);
		controller.Start();
		// The keeper is 5 m away, 36.87 degrees off the ball's line toward -z.
		Assert.True(controller.wicketKeeperIsActive);
		Assert.Equal(5, controller.wicketKeeperAdjacentLength, 3);
		// The keeper lies at atan2(-4, 3) = 306.87 degrees from the ball. The default heading,
		// 270, less 306.87 is -36.87, kept as 323.13.
		Assert.Equal(360 - 36.87f, controller.wicketKeeperThetaBtwAdjAndHyp, 2);
		// 6.25 = 5 / cos 36.87 = 5 / 0.8, and 3.75 = 6.25 × sin 36.87 = 6.25 × 0.6.
		Assert.Equal(6.25f, controller.wicketKeeperHypotenuse, 3);
		Assert.Equal(3.75f, controller.wicketKeeperOppositeLength, 3);
	}

	[Fact]
	public void HelpersMeasureFromTheFirstObjectTowardTheSecond()
	{
		GameObject a = controller.fielder10;
		GameObject b = controller.wicketKeeper;
		a.transform.position = new Vector3(1, 0, 1);
		b.transform.position = new Vector3(1, 3, 5);
		// The two points differ by 3 on y and 4 on z: 4 on the ground plane, 5 in space.
		Assert.Equal(4, controller.DistanceBetweenTwoVector2(a, b), 4);
		Assert.Equal(5, controller.DistanceBetweenTwoGameObjects(a, b), 4);
		// Angles follow ballAngle's convention, so +z is 90 and -z is 270.
		Assert.Equal(90, controller.AngleBetweenTwoGameObjects(a, b), 3);
		Assert.Equal(270, controller.AngleBetweenTwoGameObjects(b, a), 3);
		Assert.Equal(0, controller.AngleBetweenTwoVector3(new Vector3(0, 0, 0), new Vector3(2, 0, 0)), 3);
		Assert.Equal(180, controller.AngleBetweenTwoVector3(new Vector3(0, 0, 0), new Vector3(-2, 0, 0)), 3);
	}

	[Fact]
	public void IntegratorStoresItselfAsItWakes()
	{
		Assert.NotNull(PHPIntegrator.instance);
		// AddComponent runs Awake as it adds the component, so the static instance is expected to
		// point at this test's integrator, the latest one built.
		Assert.Same(controller.gameObject.GetComponent<PHPIntegrator>(), PHPIntegrator.instance);
	}
}
