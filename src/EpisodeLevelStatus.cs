/*
 * Shows the coin total every frame, plays a click before setting menu 1 and switching back, and
 * activates the second episode level object when its unlock flag is set.
 */
using UnityEngine;

public class EpisodeLevelStatus : MonoBehaviour 
{
    public GameObject secondEpisodeLevel;
	public UILabel coinslbl;
	
	void Start () 
	{
        coinslbl.text = UserPrefs.totalCoins.ToString();
	}
	
	public void HideMenu()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<MenuManager>.Instance.currentMenu = 1;
		SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
    }
	
	void Update () 
	{
        coinslbl.text = UserPrefs.totalCoins.ToString();
	}
    public void CheckStatus()
    {
        // The object is never deactivated here when the flag is false.
        if (UserPrefs.episodeUnlockArray[1])
        {
            secondEpisodeLevel.SetActive(true);
        }
    }
}
