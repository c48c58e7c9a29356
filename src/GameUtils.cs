public static class GameUtils
{
	/// <summary>
	/// Seconds as "mm:ss"; 75 gives "01:15".
	/// </summary>
	public static string getFormattedTimeFromSecond (float _seconds)
	{
		int seconds = (int)_seconds;
		return string.Format ("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
