// Stand-in for Edy's Vehicle Physics: vehicle switching, the lights/wipers/hazard state, the camera controller type.
using UnityEngine;

namespace EVP {
	public class VehicleManager : MonoBehaviour {
		public GameObject[] vehicles;
		int current;

		public void SelectNextVehicle() {
			vehicles[current].SetActive(false);
			current = (current + 1) % vehicles.Length;
			vehicles[current].SetActive(true);
		}
	}

	public class VehicleVisuals : MonoBehaviour {
		public bool isDriverViewCam, headLights, wipers, hazard;
		public int headLightsLevel;

		public void EnableHeadLights(bool on, int level) {
			headLights = on;
			headLightsLevel = level;
			Debug.Log("vehicle: " + name + " headlights " + on + " level " + level);
		}

		public void EnableWipers(bool on) { wipers = on; Debug.Log("vehicle: " + name + " wipers " + on); }

		public void SetHazardIndicators(bool on) { hazard = on; Debug.Log("vehicle: " + name + " hazard " + on); }
	}

	public class VehicleCameraController : MonoBehaviour { }
}
