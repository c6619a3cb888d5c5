/*
 * On Start, puts into bodyPart's first material slot the material of every textures entry whose
 * vehicleNo equals UserPrefs.currentVehicle; with duplicates the last match stays.
 */
using UnityEngine;
[System.Serializable]
public class VehicleMaterial {
    public int vehicleNo;
    public Material texture;
}
public class VehicleColorManager : MonoBehaviour {
   
    public MeshRenderer bodyPart;
    public VehicleMaterial[] textures;
	// Use this for initialization
	void Start () {
        SetVehicleColor();
	}
	
	void Update () {
	
	}
    void SetVehicleColor() {
        foreach (VehicleMaterial t in textures) {
            if (t.vehicleNo == UserPrefs.currentVehicle) {
                // Renderer.materials hands back a copy, so the edited array must be assigned back.
                Material[] mats = bodyPart.materials;
                mats[0] = t.texture;
                bodyPart.materials = mats;
            }
        }
    }
}
