using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class CharacterCounter : MonoBehaviour {
  public UILabel labelToCount;
  public int totalCharacters = 140;
  private UILabel mLabel;
  // Use this for initialization
  void Start() {
    mLabel = GetComponent<UILabel>();

  }

  // Update is called once per frame
  void Update() {
    // Goes negative past the limit, e.g. 150 characters against 140 shows -10.
    mLabel.text = (totalCharacters - labelToCount.text.Length).ToString();

  }
}
