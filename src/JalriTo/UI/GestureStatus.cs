namespace JalriTo.UI
{
	/// <summary>
	/// What GestureHandler reports with a gesture: for Drag the pixels moved since the last event
	/// (dx, dy); for a Wipe the speed in pixels per second (vx, vy); 0, 0 otherwise.
	/// </summary>
	public class GestureStatus
	{
		public float[] floatArgs;
	}
}
