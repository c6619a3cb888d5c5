/*
 * When a collider whose root is tagged Player enters, passes this object's name, parsed as an
 * integer, to ChangeCheckPoint on that root's MyLapandPosition.
 */
using UnityEngine;

public class UpdateUserCheckPoint : MonoBehaviour {

  void Start() {

  }

  private void OnTriggerEnter(Collider col) {
    if (col.transform.root.gameObject.CompareTag("Player")) {
      col.transform.root.gameObject.GetComponent<MyLapandPosition>().ChangeCheckPoint(int.Parse(gameObject.name));
    }
  }


}
