using UnityEngine;
using GameAnalyticsSDK;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogProgressionEvent (GAProgressionStatus status, string s1, string s2, string s3)
	{
		GameAnalytics.NewProgressionEvent (status, s1, s2, s3);
	}

	public void LogProgressionEvent (GAProgressionStatus status, string s1, string s2, string s3, int score)
	{
		GameAnalytics.NewProgressionEvent (status, s1, s2, s3, score);
	}

	public void LogDesignEvent (string s)
	{
		GameAnalytics.NewDesignEvent (s);
	}
}
