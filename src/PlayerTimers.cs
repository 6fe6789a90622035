public class PlayerTimers
{
	/// <summary>
	/// Hours, minutes and seconds. For example, 5400 gives "1:30:00".
	/// </summary>
	public static string GetTimeStringFromSeconds(int seconds)
	{
		return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, (seconds / 60) % 60, seconds % 60);
	}
}
