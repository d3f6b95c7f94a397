/// <summary>
/// <para>Settings shared by the game's scripts.</para>
/// </summary>
public static class CONTROLLER
{
	/// <summary>
	/// The platform the game is built for: "ios" and "android" steer by touch, any other by mouse.
	/// </summary>
	public static string TargetPlatform = "standalone";
}
