/*
 * On Awake, sets this object's x scale to the screen aspect ratio divided by defaultRatio and
 * stores the same factor in Constants.XSCALE; a 1920×1080 screen gives about 1.333.
 */
using UnityEngine;

public class ScreenResolutionHandler : MonoBehaviour {
    float defaultRatio = 1.3333334f;
    void Awake() {
        float ratio = (float)Screen.width / Screen.height;
        Vector3 originalScale = transform.localScale;

        transform.localScale = new Vector3(ratio / defaultRatio, originalScale.y, originalScale.z); 

        Constants.XSCALE = ratio / defaultRatio;
    }
}
