using UnityEngine;

/// <summary>
/// The marker on the pitch where the next ball lands. It blinks while it may still move.
/// </summary>
public class BowlingSpot : MonoBehaviour
{
	public virtual void ShowBowlingSpot()
	{
		renderer.enabled = true;
		animation.Play("blink");
	}
	//_____________________________________________________________________

	public virtual void FreezeBowlingSpot()
	{
		// The spot stays shown where it is; only the blinking stops.
		animation.Stop();
	}
}
