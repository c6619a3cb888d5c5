/*
 * Activates the current level's object in non-multiplayer episode 1; any other case activates the
 * first level object.
 */
using UnityEngine;

public class LevelSpawning : MonoBehaviour
{
    public GameObject[] Levels;
    void Start()
    {
        if(Constants.GameMode != Constants.GAME_MODE.Multiplayer && UserPrefs.currentEpisode == 1)
            Levels[UserPrefs.currentLevel - 1].SetActive(true);
        else
            Levels[0].SetActive(true);

    }
}
