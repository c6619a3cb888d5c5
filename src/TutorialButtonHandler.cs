/*
 * When a collider whose root object is tagged Player enters, hides at most one tutorial prompt,
 * then shows at most one, then activates Next if it is set. Up, down, right and left map to HUD
 * button numbers 1 to 4; forward and backward go through the Canvas instead.
 */
using UnityEngine;

public class TutorialButtonHandler : MonoBehaviour {
  public bool TurnRightON;
  public bool TurnLeftON;
  public bool TurnUpON;
  public bool TurnDownON;
  public bool TurnForwardON;
  public bool TurnBackwardON;

  public bool TurnRightOff;
  public bool TurnLeftOff;
  public bool TurnUpOff;
  public bool TurnDownOff;
  public bool TurnForwardOff;
  public bool TurnBackwardOff;
  public GameObject Next;

  private void Start() {

  }

  private void OnTriggerEnter(Collider other) {
    if (other.transform.root.gameObject.CompareTag("Player")) {
      // Flags are checked in a fixed order (up, down, right, left, forward, backward), so if
      // several are ticked only the first counts; forward and backward off both just call
      // Canvas.TurnOff.
      if (TurnUpOff) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOffButtonTutorial(1);
      } else if (TurnDownOff) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOffButtonTutorial(2);
      }
      
      else if (TurnRightOff) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOffButtonTutorial(3);
      } else if (TurnLeftOff) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOffButtonTutorial(4);
      }
      
      else if (TurnForwardOff) {
        SingletonGamePlay<GameplayScript>.Instance.Canvas.TurnOff();
      } else if (TurnBackwardOff) {
        SingletonGamePlay<GameplayScript>.Instance.Canvas.TurnOff();
      }

     // Runs after the off chain, so one trigger can swap one prompt for another.
     if (TurnUpON) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOnButtonTutorial(1);
      }else if (TurnDownON) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOnButtonTutorial(2);
      }
     
     else if (TurnRightON) {
        SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOnButtonTutorial(3);
      } else if (TurnLeftON) {
          SingletonGamePlay<GameplayScript>.Instance.HUD.TurnOnButtonTutorial(4);
      }

      else if (TurnForwardON) {
        SingletonGamePlay<GameplayScript>.Instance.Canvas.TurnON(5);
      } else if (TurnBackwardON) {
        SingletonGamePlay<GameplayScript>.Instance.Canvas.TurnON(6);
      }
      if (Next) {
        Next.SetActive(true);
      }
    }
  }
}
