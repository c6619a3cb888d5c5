/*
 * The static constructor calls Load, so the first touch of any member fills the fields from
 * PlayerPrefs or from defaults. Only progress and settings are saved, with bools as 1 or 0; the
 * fields from currentVehicle down are never written and start at their type defaults on each run.
 */
using UnityEngine;

/// <summary>
/// Player progress and settings; Save keeps them in PlayerPrefs and Load, run at start, reads them back.
/// </summary>
public static class UserPrefs
{
	public static int totalCoins;
	public static int[] unlockLevelsArrays;
	public static bool[] episodeUnlockArray;
	public static int[] starsAgainstLevel;
	public static bool isSound;
	// 0 steering wheel, 1 tilt, 2 touch buttons.
	public static int accelerometerFactor;
	public static int currentEpisode;
	public static int currentLevel;
	public static int LastPlayedLevel1;
	public static int LastPlayedLevel2;
	public static bool isTutorialShown;

	public static int currentVehicle;
	public static int mistakes;
	public static int healthBonus;
	public static int timeBonus;
	public static int adCounter;
	public static int unlockedEpisodeNumber;
	public static bool initialezed;
	public static bool isAudioDisabled;
	public static bool isNewEpisodeUnlocked;
	public static Vector3 respawnPosition;
	public static Quaternion respawnRotation;

	static UserPrefs ()
	{
		Load ();
	}

	public static void Save ()
	{
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		// Writes exactly two entries per array, under the keys "unlockLevels0", "unlockLevels1",
		// "episodeUnlock0" and "episodeUnlock1"; an array shorter than two makes this throw.
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetInt ("unlockLevels" + i, unlockLevelsArrays [i]);
			PlayerPrefs.SetInt ("episodeUnlock" + i, episodeUnlockArray [i] ? 1 : 0);
		}
		// One key per entry, "stars0" up to "stars11" for the array that Load builds.
		for (int i = 0; i < starsAgainstLevel.Length; i++)
			PlayerPrefs.SetInt ("stars" + i, starsAgainstLevel [i]);
		PlayerPrefs.SetInt ("isSound", isSound ? 1 : 0);
		PlayerPrefs.SetInt ("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("currentLevel", currentLevel);
		PlayerPrefs.SetInt ("LastPlayedLevel1", LastPlayedLevel1);
		PlayerPrefs.SetInt ("LastPlayedLevel2", LastPlayedLevel2);
		PlayerPrefs.SetInt ("isTutorialShown", isTutorialShown ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static void Load ()
	{
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);
		// Load allocates new arrays, so references taken from the old ones stop seeing later
		// changes.
		unlockLevelsArrays = new int[2];
		episodeUnlockArray = new bool[2];
		for (int i = 0; i < 2; i++) {
			// With nothing saved, each episode starts with level 1 unlocked.
			unlockLevelsArrays [i] = PlayerPrefs.GetInt ("unlockLevels" + i, 1);
			// Only the first episode is unlocked by default; a stored value other than 1 reads as
			// locked.
			episodeUnlockArray [i] = PlayerPrefs.GetInt ("episodeUnlock" + i, i == 0 ? 1 : 0) == 1;
		}
		starsAgainstLevel = new int[12];
		for (int i = 0; i < starsAgainstLevel.Length; i++)
			starsAgainstLevel [i] = PlayerPrefs.GetInt ("stars" + i, 0);
		isSound = PlayerPrefs.GetInt ("isSound", 1) == 1;
		accelerometerFactor = PlayerPrefs.GetInt ("accelerometerFactor", 2);
		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 1);
		LastPlayedLevel1 = PlayerPrefs.GetInt ("LastPlayedLevel1", 0);
		LastPlayedLevel2 = PlayerPrefs.GetInt ("LastPlayedLevel2", 0);
		isTutorialShown = PlayerPrefs.GetInt ("isTutorialShown", 0) == 1;
	}
}
