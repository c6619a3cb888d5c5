/// <summary>
/// Shared game settings: the game mode, which starts as countdown, coin rewards per star count, a
/// scale factor of 1, and level time limits.
/// </summary>
public static class Constants
{
	public enum GAME_MODE { Countdown, Multiplayer }

	public static GAME_MODE GameMode = GAME_MODE.Countdown;
	// Coins by stars: 1, 2, 3.
	public static int[] LEVELCOMPLETEREWARD = { 100, 200, 300 };
	public static float XSCALE = 1;
	// Seconds by [episode - 1, level - 1].
	public static float[,] timePerLevel = {
		{ 150, 90, 90, 90, 100, 100, 100, 110, 110, 120, 120, 130 },
		{ 90, 90, 100, 100, 110, 110, 120, 120, 130, 130, 140, 150 }
	};
}
