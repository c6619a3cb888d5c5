// Stand-in for NGUI's widgets, panel, tweens and NGUITools: they hold their values; drawing is the renderer's.
using UnityEngine;

public class UIWidget : MonoBehaviour { public float alpha = 1; }
public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { public string spriteName; public float fillAmount = 1; }
public class UITexture : UIWidget { }
public class UIPanel : MonoBehaviour { public float alpha = 1; }
public class UIPlaySound : MonoBehaviour { }
public class TweenScale : MonoBehaviour { }

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
