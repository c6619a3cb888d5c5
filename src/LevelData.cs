/*
 * In episode 2, fills levelProperties.HM.hurdles with the checkpoints of randomly chosen, distinct
 * hurdles, sized by the current level's entry in HurdlesPerLevel, then calls SetHurdleandArrow.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public GameObject cameraPath;
    float endTime = 1.0f;
    public LevelProperties levelProperties;
    public int[] HurdlesSelected;

    void Start()
    {
        if(UserPrefs.currentEpisode == 2)
        SetHurdlesandCheckpoints();
    }

    public void SetHurdlesandCheckpoints() 
    {
        levelProperties.HM.hurdles = new GameObject[levelProperties.HurdlesPerLevel[UserPrefs.currentLevel - 1]];
        int i = 0,j=0;
        while(j < levelProperties.HurdlesPerLevel[UserPrefs.currentLevel - 1])
        {
            int rnd = (int)Random.Range(0f, levelProperties.AllHurdles.Length - 1);
            // Only unmarked slots count; marking one with 1 stops repeats, so draws loop until the
            // level's count is filled.
            if (HurdlesSelected[rnd] == 0)
            {
                HurdlesSelected[rnd]=1;
                j++;
                levelProperties.HM.hurdles[i] = levelProperties.AllHurdles[rnd].GetComponent<MyCheckPoint>().m_My_Checkpoint;
                i++;
            }
        } 
        levelProperties.HM.SetHurdleandArrow();
    }

    void Update()
    {

    }



}
