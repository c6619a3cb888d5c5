/*
 * Activates each object in objects whenever a collider tagged Player2 enters this trigger; nothing
 * here turns them off again.
 */
using UnityEngine;

public class ToggleGO : MonoBehaviour {
  public GameObject[] objects;
  private void Start() {

  }

  private void OnTriggerEnter(Collider collisionInfo) {
    if (collisionInfo.gameObject.tag.Equals("Player2")) {
      foreach (GameObject o in objects) {
        o.SetActive(true);
      }
    }
  }
}
