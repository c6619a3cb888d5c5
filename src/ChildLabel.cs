using UnityEngine;

public class ChildLabel : MonoBehaviour {
  public UILabel parent;
  private UILabel _mLabel;
  // Use this for initialization
  void Start() {
    _mLabel = GetComponent<UILabel>();
  }

  // Update is called once per frame
  void Update() {
    // Copies the parent label's text every frame, so edits show immediately.
    _mLabel.text = parent.text;
  }
}
