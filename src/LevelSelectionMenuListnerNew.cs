/*
 * Drives one level button in the level-selection menu: the GameObject's name is parsed as its
 * level number and compared with the episode's unlocked count in UserPrefs.unlockLevelsArrays to
 * hide the lock sprite and to mark the last played level. On click, an unlocked level becomes the
 * current level and the menu moves on, while a locked one raises one of two game states depending
 * on whether it is the next level to unlock.
 */
using UnityEngine;
public class LevelSelectionMenuListnerNew : MonoBehaviour
{
    public GameObject[] Stars = new GameObject[3];
    public GameObject lockedSprite;
    public GameObject SelectedSprite;
    /// <summary>
    /// Shared by every level button; Start resets it to -1, and OnClick stores the clicked level's
    /// number.
    /// </summary>
    public static int CurrentLevelClicked;
    void Start()
    {
        CurrentLevelClicked = -1;
        RefreshStatus();
        if (UserPrefs.currentEpisode == 1)
        {
            if (UserPrefs.LastPlayedLevel1 == int.Parse(this.gameObject.name))
            {

                SelectedSprite.SetActive(true);
            }
            else
            {
                SelectedSprite.SetActive(false);
            }
        }

        if (UserPrefs.currentEpisode == 2)
        {
            if (UserPrefs.LastPlayedLevel2 == int.Parse(this.gameObject.name))
            {

                SelectedSprite.SetActive(true);
            }
            else
            {
                SelectedSprite.SetActive(false);
            }
        }
    }

    public void RefreshStatus()
    {
        // The entry for the current episode is the highest unlocked level, so a button named "3"
        // is unlocked when that value is 3 or more; the name must parse as an int.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= int.Parse(this.gameObject.name))
        {
            if (lockedSprite != null)
            {
                lockedSprite.SetActive(false);
            }
        }

    }
    void Update()
    {

    }
    void OnClick()
    {
        if (this.gameObject.CompareTag("btnLevel"))
        {

            CurrentLevelClicked = int.Parse(this.gameObject.name);

            if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= int.Parse(this.gameObject.name))
            {

                UserPrefs.currentLevel = int.Parse(this.gameObject.name);

                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSelectionMenu:Level" + UserPrefs.currentLevel + ":Selected");
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                SingeltonBase<MenuManager>.Instance.SwitchNextMenu();

            }
            else
            {

                // The level just past the unlocked range offers an unlock: with 5 unlocked,
                // clicking 6 gives LOCKEDLEVELUNLOCK and clicking 8 gives LEVELNOTUNLOCKED.
                if (CurrentLevelClicked - 1 == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
                {

                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
                }
                else
                {

                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELNOTUNLOCKED);
                }
            }
        }
    }

}
