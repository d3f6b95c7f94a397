/*
 * Drives the ball's flight, the fielders' chase targets, placement of the bowling spot and the
 * bowler's own fielding, all through fields shared across this partial class. Directions follow
 * one convention: ballAngle is in degrees from +x toward +z, and BallMovement steps the ball by
 * its cosine and sine. setChasePoint moves chase points back along that same line, and the two
 * angle helpers return headings in that form for fielder movement. FindNewBowlingSpot places a
 * bowling spot at random, then a user bowler can drag or key it within the user limits each frame
 * until S freezes it. blockedByBowler runs fielder10 through a pickup state machine and, a second
 * after the pickup, calls ResetBowler to start the throw; ActivateWicketKeeper sets
 * wicketKeeperIsActive and stores triangle lengths for the keeper.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class GroundController : MonoBehaviour
{
	/// <summary>
	/// Moves the chase point of the fielder at fielderIndex one frame's step along the ball's line,
	/// or onto the ball once they are close. fielder and fielderChasePoint are parallel arrays read
	/// with the same index, so their entries must line up.
	/// </summary>
	public virtual void setChasePoint(int fielderIndex)
	{
	    GameObject fielderGO = fielder[fielderIndex];
	    GameObject chasePointGO = fielderChasePoint[fielderIndex];
	    // Time ratio: time2Run is how long the fielder needs to reach the chase point, and
	    // time2Travel is how long the ball needs to reach the fielder. If the fielder needs 2
	    // s and the ball needs 1 s, the point moves at 0.5 units per second.
	    var distance2Run = DistanceBetweenTwoGameObjects(fielderGO, chasePointGO); 
	    // When the fielder already stands on the chase point, time2Run is 0: the point then holds
	    // still and he waits there for the ball.
	    var time2Run = distance2Run / fielderSpeed;
	    // The ball's time uses its full 3D distance to the fielder divided by horizontalSpeed, so
	    // the ball's height adds to that time.
	    var time2Travel = DistanceBetweenTwoGameObjects(ball, fielderGO) / horizontalSpeed;
	    var ball2PointSpeed = time2Run > 0 ? time2Travel / time2Run : 0;
	    float x;
	    float z;                    
	    // x and z are the same cos/sin split of ballAngle that BallMovement adds to the ball; here
	    // they are subtracted, so the chase point slides against the ball's heading. Example:
	    // ballAngle 0, ratio 0.5 and deltaTime 0.02 give x = 0.01 and z = 0, so the point moves
	    // 0.01 units toward -x.
	    x = Mathf.Cos(ballAngle * DEG2RAD) * (ball2PointSpeed * Time.deltaTime);
	    z = Mathf.Sin(ballAngle * DEG2RAD) * (ball2PointSpeed * Time.deltaTime);
	    // The test uses full 3D distance, ball height included; within 1 unit the stepping stops
	    // and the point is pinned under the ball.
	    if (DistanceBetweenTwoGameObjects(chasePointGO, ball) > 1)
	    {
	      chasePointGO.transform.position = new Vector3(chasePointGO.transform.position.x - x, chasePointGO.transform.position.y, chasePointGO.transform.position.z);
	      chasePointGO.transform.position = new Vector3(chasePointGO.transform.position.x, chasePointGO.transform.position.y, chasePointGO.transform.position.z - z);
	    }
	    else
	    {
	      // Only x and z are copied from the ball; the chase point keeps its own y, so it stays at
	      // its height while the ball flies overhead.
	      chasePointGO.transform.position = new Vector3(ball.transform.position.x, chasePointGO.transform.position.y, chasePointGO.transform.position.z);
	      chasePointGO.transform.position = new Vector3(chasePointGO.transform.position.x, chasePointGO.transform.position.y, ball.transform.position.z);
	    }
  	}
	//_____________________________________________________________________
  
  	public virtual void fielderThrowCamChange()
  	{    
	}
  
  	/// <summary>
  	/// Distance on the ground plane only, with y ignored: a ball 2 units straight above a fielder
  	/// gives 0. blockedByBowler uses this for its 0.85 pickup test.
  	/// </summary>
  	public virtual float DistanceBetweenTwoVector2(GameObject go1, GameObject go2)
  	{
    	float distanceBetweenTwoVectorX = go1.transform.position.x - go2.transform.position.x;
    	float distanceBetweenTwoVectorZ = go1.transform.position.z - go2.transform.position.z;
    	return Mathf.Sqrt(distanceBetweenTwoVectorX * distanceBetweenTwoVectorX + distanceBetweenTwoVectorZ * distanceBetweenTwoVectorZ);
	}
	//________________________________________________________________________
  
  	public virtual float DistanceBetweenTwoGameObjects(GameObject go1, GameObject go2)
  	{
    	// Full 3D straight-line distance, height included; setChasePoint uses this version.
    	return Vector3.Distance(go1.transform.position, go2.transform.position);
	}
	//________________________________________________________________________
 
  	public virtual float AngleBetweenTwoGameObjects(GameObject go1, GameObject go2)
  	{
    	// Returns the heading from go1 to go2 in degrees, 0 to 360, measured from +x toward +z to
    	// match ballAngle. Example: go2 one unit along +x from go1 gives Atan2(-1, 0) = -90, then
    	// (270 + 90 + 360) % 360 = 0; go2 along +z gives 180, then 90. The Atan2 argument order
    	// and the remap together produce this; blockedByBowler steps with cos and sin of the
    	// result.
    	float x_distance = go1.transform.position.x - go2.transform.position.x;
    	float z_distance = go1.transform.position.z - go2.transform.position.z;
    	float result = Mathf.Atan2(x_distance, z_distance) * RAD2DEG;
    	result = (270 - result + 360) % 360;
    	return result;
	}
	//________________________________________________________________________
  
  	public virtual float AngleBetweenTwoVector3(Vector3 v1, Vector3 v2)
  	{
    	// Same computation as AngleBetweenTwoGameObjects on raw positions: v1 is the origin and v2
    	// the target.
    	float x_distance = v1.x - v2.x;
    	float z_distance = v1.z - v2.z;
    	float result = Mathf.Atan2(x_distance, z_distance) * RAD2DEG;
    	result = (270 - result + 360) % 360;
    	return result;
	}
	//__________________________________________________________________________
 
  	public virtual void FindNewBowlingSpot()
  	{
    	// The spot is shown before any branch, so it appears even when bowlingBy or
    	// currentBatsmanHand matches none of the handled strings and its position is left as it
    	// was.
    	bowlingSpotScript.ShowBowlingSpot();
    	if (bowlingBy == "computer")
    	{
      		if (currentBatsmanHand == "right")
      		{
        		float x;
        		float z;
        		// x and z are drawn independently, so the spot lands anywhere in the rectangle
        		// spanned by the two limit objects for this batting hand.
        		x = UnityEngine.Random.Range(RHBatsmanMaxBowlLimitGO.transform.position.x, RHBatsmanMinBowlLimitGO.transform.position.x);
        		bowlingSpotGO.transform.position = new Vector3(x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
        		z = UnityEngine.Random.Range(RHBatsmanMaxBowlLimitGO.transform.position.z, RHBatsmanMinBowlLimitGO.transform.position.z);
        		bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, z);
        		// Only the right-handed branch has this shift: with the bowler on the right side,
        		// the random x moves 0.5 units toward +x.
        		if (bowlerSide == "right")
        		{
          			bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x + 0.5f, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
        		}
      		}
      		else if (currentBatsmanHand == "left")
      		{
        		float x;
        		float z;
        		x = UnityEngine.Random.Range(LHBatsmanMaxBowlLimitGO.transform.position.x, LHBatsmanMinBowlLimitGO.transform.position.x);
        		bowlingSpotGO.transform.position = new Vector3(x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
        		z = UnityEngine.Random.Range(LHBatsmanMaxBowlLimitGO.transform.position.z, LHBatsmanMinBowlLimitGO.transform.position.z);
        		bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, z);
      		}
    	}
    	else if (bowlingBy == "user")
    	{
      		float sposX;
      		float sposZ;
      		// User bowling starts at a random point inside the same limits that
      		// UserChangingBowlingSpot clamps to.
      		sposX = UnityEngine.Random.Range(userBowlingMinLimit.transform.position.x, userBowlingMaxLimit.transform.position.x);
      		bowlingSpotGO.transform.position = new Vector3(sposX, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
      		sposZ = UnityEngine.Random.Range(userBowlingMaxLimit.transform.position.z, userBowlingMinLimit.transform.position.z);
      		bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, sposZ);
    	}
  	}
  	//___________________________________________________________________
  
  	public virtual void UserChangingBowlingSpot()
  	{ 
	    // Called per frame. Once the spot is selected, userBowlerCanMoveBowlingSpot is false and
	    // the whole body is skipped.
	    if (bowlingBy == "user" && userBowlerCanMoveBowlingSpot == true)
	    {
	      // Arrow flags are latched: set on the key-down frame and cleared on the key-up frame, so
	      // a held key keeps moving the spot in the block below.
	      if (UnityEngine.Input.GetKeyDown(KeyCode.UpArrow) == true)
	        upArrowKeyDown = true;
	      if (UnityEngine.Input.GetKeyDown(KeyCode.DownArrow) == true)
	        downArrowKeyDown = true;
	      if (UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow) == true)
	        leftArrowKeyDown = true;
	      if (UnityEngine.Input.GetKeyDown(KeyCode.RightArrow) == true)
	        rightArrowKeyDown = true;
	      if (UnityEngine.Input.GetKeyUp(KeyCode.UpArrow) == true)
	        upArrowKeyDown = false;
	      if (UnityEngine.Input.GetKeyUp(KeyCode.DownArrow) == true)
	        downArrowKeyDown = false;
	      if (UnityEngine.Input.GetKeyUp(KeyCode.LeftArrow) == true)
	        leftArrowKeyDown = false;
	      if (UnityEngine.Input.GetKeyUp(KeyCode.RightArrow) == true)
	        rightArrowKeyDown = false;
	      // Pressing S selects and freezes the spot. On that frame the else branch is skipped, so
	      // no movement is applied.
	      if (UnityEngine.Input.GetKeyDown(KeyCode.S) == true && userBowlingSpotSelected == false) 
	      {
	        userBowlingSpotSelected = true;
	        userBowlerCanMoveBowlingSpot = false;
	        bowlingSpotScript.FreezeBowlingSpot();
	      }
	      else
	      {
	      	if (userBowlingSpotSelected == false)
		    {
		        // Mouse drag is used on platforms other than iOS and Android, and always in the
		        // editor; otherwise touch drives the spot.
		        if ((CONTROLLER.TargetPlatform != "ios" && CONTROLLER.TargetPlatform != "android") || UnityEngine.Application.isEditor == true)
		        {
		          	if (UnityEngine.Input.GetMouseButton(0) == true)
			        { //GameObject moving with mouse
			            // A prevMousePos of (0,0) means no drag is in progress, so the first held
			            // frame records the pointer and moves by zero.
			            if (prevMousePos.x == 0 && prevMousePos.y == 0)
			              	prevMousePos = UnityEngine.Input.mousePosition; //Assign the mouse initial pos to 'prevMousePos'
			            var mouseDeltaPosition = new Vector2(UnityEngine.Input.mousePosition.x - prevMousePos.x, UnityEngine.Input.mousePosition.y - prevMousePos.y);
			            prevMousePos = UnityEngine.Input.mousePosition;
			            // Screen pixels map to world units at 0.02, with screen y driving world z:
			            // dragging 50 pixels right moves the spot 1 unit along +x.
			            bowlingSpotGO.transform.position = bowlingSpotGO.transform.position + new Vector3(mouseDeltaPosition.x * 0.02f, 0, mouseDeltaPosition.y * 0.02f);
			            if (bowlingSpotGO.transform.position.x < userBowlingMinLimit.transform.position.x)
			              bowlingSpotGO.transform.position = new Vector3(userBowlingMinLimit.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
			            if (bowlingSpotGO.transform.position.x > userBowlingMaxLimit.transform.position.x)
			              bowlingSpotGO.transform.position = new Vector3(userBowlingMaxLimit.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
			            // On z the roles are inverted: userBowlingMinLimit bounds z from above and
			            // userBowlingMaxLimit from below. The key and touch clamps follow the same
			            // rule.
			            if (bowlingSpotGO.transform.position.z > userBowlingMinLimit.transform.position.z)
			              bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, userBowlingMinLimit.transform.position.z);
			            if (bowlingSpotGO.transform.position.z < userBowlingMaxLimit.transform.position.z)
			              bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, userBowlingMaxLimit.transform.position.z);
			        }
			        // Releasing the mouse clears every arrow flag along with the drag origin, so
			        // keys still held then stop moving the spot until pressed again.
			        if (UnityEngine.Input.GetMouseButtonUp(0) == true) 
			        {
			            leftArrowKeyDown = false;
			            rightArrowKeyDown = false;
			            upArrowKeyDown = false;
			            downArrowKeyDown = false;
			            prevMousePos = Vector2.zero;
			        }
		        }
		        else
		        {
		        	if (UnityEngine.Input.touchCount > 0 && UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						Vector2 touchDeltaPosition = UnityEngine.Input.GetTouch(0).deltaPosition;
						// Touch moves z three times faster than x (0.06 against 0.02): a 10-pixel
						// swipe up moves the spot 0.6 units along +z, and a 10-pixel swipe right
						// moves it 0.2 units along +x.
						bowlingSpotGO.transform.position = bowlingSpotGO.transform.position + new Vector3(touchDeltaPosition.x * 0.02f, 0, touchDeltaPosition.y * 0.06f);
						if (bowlingSpotGO.transform.position.x < userBowlingMinLimit.transform.position.x)
							bowlingSpotGO.transform.position = new Vector3(userBowlingMinLimit.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
						if (bowlingSpotGO.transform.position.x > userBowlingMaxLimit.transform.position.x)
							bowlingSpotGO.transform.position = new Vector3(userBowlingMaxLimit.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
						if (bowlingSpotGO.transform.position.z > userBowlingMinLimit.transform.position.z)
							bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, userBowlingMinLimit.transform.position.z);
						if (bowlingSpotGO.transform.position.z < userBowlingMaxLimit.transform.position.z)
							bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, userBowlingMaxLimit.transform.position.z);
					}
					//For ios and android platforms_______________________________________________
					if (UnityEngine.Application.isEditor == false && UnityEngine.Input.touchCount == 0)
		            {
		              	leftArrowKeyDown = false;
		              	rightArrowKeyDown = false;
		              	upArrowKeyDown = false;
		              	downArrowKeyDown = false;
		          	}
		        }
		      
		        // Key movement scales with deltaTime: 2 units per second along x and 5 along z,
		        // each clamped to the same limits as the drag code. At deltaTime 0.02 a held up
		        // arrow adds 0.1 to z.
		        if (leftArrowKeyDown == true)
		        {
		          	bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x - (2) * UnityEngine.Time.deltaTime, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
		          	if (bowlingSpotGO.transform.position.x < userBowlingMinLimit.transform.position.x)
		          		bowlingSpotGO.transform.position = new Vector3(userBowlingMinLimit.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
		        }
		        if (rightArrowKeyDown == true)
		        {
		          	bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x + (2) * UnityEngine.Time.deltaTime, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
		          	if (bowlingSpotGO.transform.position.x > userBowlingMaxLimit.transform.position.x)
		          		bowlingSpotGO.transform.position = new Vector3(userBowlingMaxLimit.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z);
		        }
		        if (upArrowKeyDown == true)
		        {
		          	bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z + (5) * UnityEngine.Time.deltaTime);
		          	if (bowlingSpotGO.transform.position.z > userBowlingMinLimit.transform.position.z)
		          		bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, userBowlingMinLimit.transform.position.z);
		        }
		        if (downArrowKeyDown == true)
		        {
		          	bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, bowlingSpotGO.transform.position.z - (5) * UnityEngine.Time.deltaTime);
		          	if (bowlingSpotGO.transform.position.z < userBowlingMaxLimit.transform.position.z)
		          		bowlingSpotGO.transform.position = new Vector3(bowlingSpotGO.transform.position.x, bowlingSpotGO.transform.position.y, userBowlingMaxLimit.transform.position.z);
		        }
		    }
	      }
	    }
  	}
  	//______________________________________________________________
  
  	public virtual void FindBatsmanCanMakeShot()
  	{
    	// Sets canMakeShot when the ball's z lies strictly between the two activation limits and
    	// no shot has been triggered. This method only ever sets the flag to true.
    	if (ball.transform.position.z > shotActivationMinLimit.transform.position.z)
    	{
      		if (ball.transform.position.z < shotActivationMaxLimit.transform.position.z && batsmanTriggeredShot == false)
        		canMakeShot = true;
    	}
  	}
  	//__________________________________________________________________
  
  	public virtual void BallMovement()
  	{
    	// cos and sin of ballAngle split horizontalSpeed into x and z steps. Example: ballAngle
    	// 90, horizontalSpeed 20 and deltaTime 0.02 give a step of about 0.4 along +z and about 0
    	// along x.
    	var distanceCoveredX = Mathf.Cos(ballAngle * DEG2RAD) * horizontalSpeed * Time.deltaTime;
    	var distanceCoveredZ = Mathf.Sin(ballAngle * DEG2RAD) * horizontalSpeed * Time.deltaTime;
    	// Height comes from the arc phase: y = sin(ballProjectileAngle) * ballProjectileHeight +
    	// ballRadius. With phase 90, height 2 and radius 0.1, y = 2.1.
    	var height = Mathf.Sin(ballProjectileAngle * DEG2RAD) * ballProjectileHeight + ballRadius;
    	
    	ballTransform.position = new Vector3(ballTransform.position.x, height, ballTransform.position.z);
    	ballTransform.position = new Vector3(ballTransform.position.x + distanceCoveredX, ballTransform.position.y, ballTransform.position.z);
    	ballTransform.position = new Vector3(ballTransform.position.x, ballTransform.position.y, ballTransform.position.z + distanceCoveredZ);
    	// The arc phase advances after the height is set, so each frame's height uses the phase
    	// from before the update. Once the phase passes 180 the sine turns negative and y drops
    	// below ballRadius.
    	ballProjectileAngle = ballProjectileAngle + ballProjectileAnglePerSecond * Time.deltaTime;    
    	// The raycast reference copies the ball's position axis by axis and sets its yaw to (90 -
    	// ballAngle) mod 360. This converts ballAngle into Unity yaw, where 0 faces +z: ballAngle
    	// 0 (+x) gives yaw 90 and ballAngle 90 (+z) gives yaw 0.
    	ballRayCastReferenceGOTransform.position = new Vector3(ballTransform.position.x, ballRayCastReferenceGOTransform.position.y, ballRayCastReferenceGOTransform.position.z);
    	ballRayCastReferenceGOTransform.position = new Vector3(ballRayCastReferenceGOTransform.position.x, ballTransform.position.y, ballRayCastReferenceGOTransform.position.z);
    	ballRayCastReferenceGOTransform.position = new Vector3(ballRayCastReferenceGOTransform.position.x, ballRayCastReferenceGOTransform.position.y, ballTransform.position.z);
    	ballRayCastReferenceGOTransform.eulerAngles = new Vector3(ballRayCastReferenceGOTransform.eulerAngles.x, (90 - ballAngle + 360) % 360, ballRayCastReferenceGOTransform.eulerAngles.z);
    	if (ballOnboundaryLine == true)
    	{
      		// On the boundary line both spin rates are redrawn every frame as 300 plus an integer
      		// from 0 to 60, since integer Random.Range excludes its upper bound.
      		ballSpinningSpeedInX = 300 + UnityEngine.Random.Range(0, 61);
      		ballSpinningSpeedInZ = 300 + UnityEngine.Random.Range(0, 61);
    	}
    	// Spin is applied about world axes rather than the ball's own, so it does not depend on
    	// how the ball is already turned.
    	ballTransform.Rotate(Vector3.right * Time.deltaTime * ballSpinningSpeedInX, Space.World);
    	ballTransform.Rotate(Vector3.forward * Time.deltaTime * ballSpinningSpeedInZ, Space.World);
  	}
  	//_______________________________________________________________________
  
  	public virtual IEnumerator blockedByBowler()
  	{
    	// A coroutine that keeps fielder10's state in fielder10Action: idle, run, pickupAttempt,
    	// pickedup. Each call advances at most about one step, so the sequence needs repeated
    	// calls over frames. Defensive shots never enter it.
    	if (ballStatus == "shotSuccess" && shotPlayed != "defense" && shotPlayed != "backFootDefenseHighBall" && shotPlayed != "frontFootOffSideDefense")
    	{
      		// The bowler reacts only to a ball no higher than 1 inside a 4 by 16 unit box around
      		// the origin. If fielder10 is null, the else branch below runs instead.
      		if (ball.transform.position.x >= -2f && ball.transform.position.x <= 2f && ball.transform.position.z >= -8f && ball.transform.position.z <= 8f && ball.transform.position.y <= 1f && fielder10 != null)
      		{
        		// idle and run are separate ifs, not else-if, so the call that starts the run
        		// animation also takes the first running step.
        		if (fielder10Action == "idle")
        		{
          			fielder10.animation.CrossFade("run");
          			fielder10.animation.Play("run");
          			fielder10Action = "run";
        		}
        		if (fielder10Action == "run")
        		{
	        		var fielder10Angle = AngleBetweenTwoGameObjects(fielder10, ball);
	          		// fielder10 steps toward the ball at fielderSpeed along the heading from
	          		// AngleBetweenTwoGameObjects. LookAt aims at the ball at y 0, which turns him
	          		// about the vertical only.
	          		fielder10.transform.position = new Vector3(fielder10.transform.position.x + Mathf.Cos(fielder10Angle * DEG2RAD) * fielderSpeed * Time.deltaTime, fielder10.transform.position.y, fielder10.transform.position.z);
				    fielder10.transform.position = new Vector3(fielder10.transform.position.x, fielder10.transform.position.y, fielder10.transform.position.z + Mathf.Sin(fielder10Angle * DEG2RAD) * fielderSpeed * Time.deltaTime);
				    fielder10.transform.LookAt(new Vector3(ball.transform.position.x, 0, ball.transform.position.z));
				    // Pickup is tested on ground distance, so a ball just above him still counts;
				    // the catch animation runs at speed 5 for a quick grab.
				    if (DistanceBetweenTwoVector2(fielder10, ball) < 0.85f)
				    {
				      fielder10Action = "pickupAttempt";
				      fielder10.animation.CrossFade("lowCatch");
				      fielder10.animation["lowCatch"].speed = 5;
				    }
				}
				else if (fielder10Action == "pickupAttempt")
				{
				      // On the next call the ball in the fielder's hand is shown and the real ball
				      // hidden, the ball is paused and the fielders stopped, and after one second
				      // ResetBowler starts the throw. In the pickedup state no branch matches, so
				      // later calls inside the box simply end.
				      fielder10Action = "pickedup";
				      fielder10Ball.renderer.enabled = true;
				      fielder10.animation["lowCatch"].speed = 1;
				      ShowBall(false);
				      fielderThrowElapsedTime = 0;
				      pauseTheBall = true;
				      stopTheFielders = true;
				      yield return new WaitForSeconds(1);
				      ResetBowler();
				}
				yield break;
			}
			else 
			{
				// Whenever the ball is outside the box, or fielder10 is null, the state returns to
				// idle, even mid-run, and canBlowerReach is set.
				canBlowerReach = true;
			    fielder10Action = "idle";
			}
        }
    }
	//_________________________________________________________
  
  	public virtual void ResetBowler()
  	{
    		// Acts only in the pickedup state, crossfading to throw over 0.3 s; in any other state
    		// the call does nothing.
    		if (fielder10Action == "pickedup")
    		{
		    	fielder10.animation.CrossFade("throw", 0.3f);
		    	fielder10Action = "throw";
	    	}
  	}
  	//_______________________________________________________________
  
  	public virtual void ActivateWicketKeeper()
  	{
    	// Builds a right triangle from the keeper and the ball's path. The adjacent side is the
    	// keeper-to-ball ground distance. The angle is the keeper's bearing from the ball minus
    	// the ball's heading in the same bearing form (90 - ballAngle).
    	wicketKeeperIsActive = true;
    	var disX = wicketKeeper.transform.position.x - ball.transform.position.x;
    	var disZ = wicketKeeper.transform.position.z - ball.transform.position.z;
    	wicketKeeperAdjacentLength = Mathf.Sqrt(disX*disX + disZ*disZ);
    	// Example: adjacent 10 and angle 60 give hypotenuse 10 / 0.5 = 20 and opposite sqrt(400 -
    	// 100) ≈ 17.32; angle 0 gives hypotenuse 10 and opposite 0. The angle is not normalized,
    	// which cos tolerates, and a negative cos gives a negative hypotenuse whose square still
    	// leaves the opposite side positive.
    	wicketKeeperThetaBtwAdjAndHyp = Mathf.Atan2(disX, disZ) * RAD2DEG - (90 - ballAngle);
    	wicketKeeperHypotenuse = wicketKeeperAdjacentLength / Mathf.Cos(wicketKeeperThetaBtwAdjAndHyp * DEG2RAD);
    	wicketKeeperOppositeLength = Mathf.Sqrt((wicketKeeperHypotenuse * wicketKeeperHypotenuse)
                                              - (wicketKeeperAdjacentLength * wicketKeeperAdjacentLength));
  	}
}
