/// <summary>
/// Holds shared compile-time settings: achievement and leaderboard identifiers, the main camera's
/// name, a mode flag, and the lowest y that DeleteIfOutside allows.
/// </summary>
public class Constants {
	public const bool EXTREME_MODE = false;
	public const string MAIN_CAMERA_NAME = "Main Camera";
	public const string ACHIEVEMENT_MAX_SPEED = "YOUR_ACHIEVEMENT_ID_MAX_SPEED";
	public const string ACHIEVEMENT_TAPING_10 = "YOUR_ACHIEVEMENT_ID_TAPING_10";
	public const string ACHIEVEMENT_DIE_HARD_5 = "YOUR_ACHIEVEMENT_ID_DIE_HARD_5";
	public const string ACHIEVEMENT_BE_FREE = "YOUR_ACHIEVEMENT_ID_BE_FREE";
	public const string ACHIEVEMENT_GET_100_COINS = "YOUR_ACHIEVEMENT_ID_GET_100_COINS";
	public const string ACHIEVEMENT_SLIDE_TOBOGGAN = "YOUR_ACHIEVEMENT_ID_SLIDE_TOBOGGAN";
	public const string ACHIEVEMENT_UP_AND_DOWN = "YOUR_ACHIEVEMENT_ID_UP_AND_DOWN";
	public const string ACHIEVEMENT_FLY_AND_DIE = "YOUR_ACHIEVEMENT_ID_FLY_AND_DIE";
	public const string ACHIEVEMENT_BE_RICH = "YOUR_ACHIEVEMENT_ID_BE_RICH";
	public const string ACHIEVEMENT_YOURE_A_MILLIONAIRE = "YOUR_ACHIEVEMENT_ID_YOURE_A_MILLIONAIRE";
	public const string LEADERBOARD_TAPS = "YOUR_LEADERBOARD_ID_TAPS";
	public const string LEADERBOARD_DISTANCE = "YOUR_LEADERBOARD_ID_DISTANCE";

	/// <summary>
	/// DeleteIfOutside deactivates an object and frees its Karma once the object's y falls below
	/// this value.
	/// </summary>
	public const int MIN_Y = -20;
}
