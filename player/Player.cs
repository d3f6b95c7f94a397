// Stand-in for Unity's player, which cannot run here. It does the host's part and no more: it
// builds the scene that Unity would load, applies the Inspector's values, calls Start, and runs one
// frame per line of standard input, feeding Time and Input, then Update, then the due coroutines.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// The pitch runs along z: the batsman's stumps at z = -10, the bowler's end at z = 10.
	/// </summary>
	public static GroundController BuildScene()
	{
		GameObject ground = new GameObject("Ground");
		GroundController controller = ground.AddComponent<GroundController>();
		// AddComponent runs any Awake on the component as it adds it, so PHPIntegrator wakes here,
		// before any field is set. Main then reports whether PHPIntegrator.instance is this
		// component.
		ground.AddComponent<PHPIntegrator>();
		// The ball rests at y = 0.036, the default ballRadius, near the bowler's end.
		controller.ball = Place("Ball", 0, 0.036f, 8);
		controller.bowlingSpotGO = Place("BowlingSpot", 0, 0, -5);
		// The spot begins hidden. ShowBowlingSpot enables its renderer and plays "blink".
		controller.bowlingSpotGO.renderer.enabled = false;
		controller.bowlingSpotScript = controller.bowlingSpotGO.AddComponent<BowlingSpot>();
		// The right-hander's markers mirror the left-hander's across x = 0: x from -0.4 to 0.2
		// against 0.4 to -0.2, and z from -8 to -3 for both.
		controller.RHBatsmanMaxBowlLimitGO = Place("RHBatsmanMaxBowlLimit", -0.4f, 0, -8);
		controller.RHBatsmanMinBowlLimitGO = Place("RHBatsmanMinBowlLimit", 0.2f, 0, -3);
		controller.LHBatsmanMaxBowlLimitGO = Place("LHBatsmanMaxBowlLimit", 0.4f, 0, -8);
		controller.LHBatsmanMinBowlLimitGO = Place("LHBatsmanMinBowlLimit", -0.2f, 0, -3);
		// The user may steer the spot over x from -1 to 1 and z from -8 to -2.
		controller.userBowlingMinLimit = Place("UserBowlingMinLimit", -1, 0, -2);
		controller.userBowlingMaxLimit = Place("UserBowlingMaxLimit", 1, 0, -8);
		// The shot window is z from -11 to -8, around the stumps at -10.
		controller.shotActivationMinLimit = Place("ShotActivationMinLimit", 0, 0, -11);
		controller.shotActivationMaxLimit = Place("ShotActivationMaxLimit", 0, 0, -8);
		controller.fielder10 = Place("Bowler", 0, 0, 7);
		controller.fielder10Ball = Place("BowlerBall", 0.3f, 1.5f, 7);
		controller.fielder10Ball.renderer.enabled = false;
		controller.wicketKeeper = Place("WicketKeeper", 0.5f, 0, -13);
		controller.fielder = new GameObject[] { Place("Point", 15, 0, -5), Place("MidOn", 12, 0, 4), Place("LongOn", 6, 0, 45) };
		controller.fielderChasePoint = new GameObject[] { Place("PointChasePoint", 10, 0, -8), Place("MidOnChasePoint", 2, 0, 8), Place("LongOnChasePoint", 0, 0, 40) };
		controller.ballRayCastReferenceGOTransform = Place("BallRayCastReference", 0, 0.036f, 8).transform;
		return controller;
	}

	/// <summary>
	/// Each new GameObject already carries a Transform, Animation and Renderer, with the renderer
	/// enabled, so only the position is set here.
	/// </summary>
	static GameObject Place(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// NAME=VALUE sets a field of GroundController or, failing that, a setting of CONTROLLER.
	/// </summary>
	public static void Inspect(GroundController controller, string token)
	{
		// Only pair[1] is used as the value, so a value that holds '=' is cut short.
		string[] pair = token.Split('=');
		// GroundController is searched first, so a name that both types declare sets the
		// controller's field. GetField(string) finds public fields only; an unknown name leaves
		// field null.
		FieldInfo field = typeof(GroundController).GetField(pair[0]) ?? typeof(CONTROLLER).GetField(pair[0]);
		// Static fields, such as CONTROLLER.TargetPlatform, take a null target. The text converts
		// with the invariant culture, so "ballAngle=90.5" needs a dot and "pauseTheBall=true"
		// gives a bool.
		field.SetValue(field.IsStatic ? null : controller, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
	}

	public static void RunFrame(GroundController controller, string line)
	{
		// Every frame is exactly 0.02 s, 50 a second, and Time.time sums them as a float, so it
		// drifts from exact multiples of 0.02.
		Time.deltaTime = 0.02f;
		Time.time += Time.deltaTime;
		// Pressed and released keys, the button's release and touches last one frame. The held
		// button and its position carry over until "-mouse".
		Input.keysDown.Clear();
		Input.keysUp.Clear();
		Input.mouseButtonUp = false;
		Input.touches.Clear();
		foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// Any token with ':' has the numbers after it parsed, so "mouse:100,100" gives [100,
			// 100].
			float[] xy = token.Contains(':') ? token.Substring(token.IndexOf(':') + 1).Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray() : null;
			// Tokens apply in order and before Update, so one line can set a field and feed input
			// for the same frame.
			if (token.Contains('='))
				Inspect(controller, token);
			else if (token.StartsWith("mouse:"))
			{
				Input.mouseButton = true;
				Input.mousePosition = new Vector3(xy[0], xy[1], 0);
			}
			else if (token == "-mouse")
			{
				Input.mouseButton = false;
				Input.mouseButtonUp = true;
			}
			else if (token.StartsWith("touch:"))
				Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(xy[0], xy[1]) });
			else if (token.StartsWith("-"))
				Input.keysUp.Add(Enum.Parse<KeyCode>(token.Substring(1)));
			else
				Input.keysDown.Add(Enum.Parse<KeyCode>(token));
		}
		// Update runs first, so it sees this frame's input. A coroutine parked with no wait is due
		// at the current time and is stepped again in this same call.
		controller.Update();
		MonoBehaviour.ResumeCoroutines();
	}

	public static void Main(string[] args)
	{
		GroundController controller = BuildScene();
		Console.WriteLine("PHPIntegrator.instance is the scene's integrator: " + (PHPIntegrator.instance == controller.gameObject.GetComponent<PHPIntegrator>()));
		// Settings are applied before Start, so Start sees them.
		foreach (string arg in args)
			Inspect(controller, arg);
		controller.Start();
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "keeper adjacent {0:F3} theta {1:F3} hypotenuse {2:F3} opposite {3:F3}",
			controller.wicketKeeperAdjacentLength, controller.wicketKeeperThetaBtwAdjAndHyp, controller.wicketKeeperHypotenuse, controller.wicketKeeperOppositeLength));
		string line;
		// Frames count from 1; the loop ends when standard input closes.
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
		{
			RunFrame(controller, line);
			Console.WriteLine("frame {0} ball {1} {2} spot {3} {4} canMakeShot {5} bowler {6} {7} handBall {8} pause {9} chase {10}",
				frame, controller.ball.transform.position, controller.ball.renderer.enabled ? "shown" : "hidden",
				controller.bowlingSpotGO.transform.position, controller.bowlingSpotGO.animation.isPlaying ? "blinking" : "still",
				controller.canMakeShot, controller.fielder10Action, controller.fielder10.transform.position,
				controller.fielder10Ball.renderer.enabled ? "shown" : "hidden", controller.pauseTheBall,
				string.Join(" ", controller.fielderChasePoint.Select(point => point.transform.position.ToString())));
		}
	}
}
