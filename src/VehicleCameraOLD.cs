/*
 * A Unity camera that follows a target vehicle from behind or jumps to fixed viewpoints. Each
 * frame, Update reloads the scene on R, widens the field of view with the vehicle's speed, and
 * cycles the view index on C. Index zero chases the target and pulls closer when a raycast against
 * the mask hits something. Higher indices copy a switch-view transform's position and ease toward
 * its rotation.
 */
using UnityEngine;

public class VehicleCameraOLD : MonoBehaviour
{
    public float smooth = 0.3f;

    public float distance = 5f;

    public float height = 1f;

    public float Angle = 20f;

    public LayerMask lineOfSightMask = 0;

    public Transform target;

    public Transform[] cameraSwitchView;

    private float yVelocity;

    private float xVelocity;

    /// <summary>
    /// Zero means the chase view; a value n selects cameraSwitchView[n - 1], so valid values run
    /// from 0 to Length.
    /// </summary>
    private int Switch;

    public void CameraSwitch()
    {
        Switch += 1;
        if (Switch > cameraSwitchView.Length)
        {
            Switch = 0;
        }
    }


    private void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        VehicleControl vehicleControl = target.GetComponent<VehicleControl>();
        // Field of view rises one degree per ten speed units above 60, capped at 90; speed 150
        // gives 75.
        GetComponent<Camera>().fieldOfView = Mathf.Clamp(vehicleControl.speed / 10 + 60, 60, 90);

        if (Input.GetKeyDown("c"))
        {
            Switch += 1;
            if (Switch > cameraSwitchView.Length)
            {
                Switch = 0;
            }
        }

        if (Switch == 0)
        {
            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
            float angleX = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
            // Pitch stays fixed at Angle, while yaw eases toward the target's yaw.
            transform.eulerAngles = new Vector3(Angle, angle, 0);

            Vector3 characterOffset = target.position + new Vector3(0f, height, 0f);
            // Calculate direction from camera to player, kind of like a forward vector
            Vector3 lookDirection = transform.rotation * -Vector3.forward;
            // The camera stops at the hit point when geometry blocks the ray, so it is not placed
            // behind walls; otherwise it sits at the full distance.
            float currentDistanceFromCharacter = AdjustLineOfSight(characterOffset, lookDirection);
            transform.position = target.position + new Vector3(0, height, 0) + (lookDirection) * currentDistanceFromCharacter;
        }
        else
        {
            transform.position = cameraSwitchView[Switch - 1].position;
            // The lerp factor scales with frame time, so rotation eases in over several frames
            // while position snaps at once.
            transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch - 1].rotation, Time.deltaTime * 5);
        }
    }

    private float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;

        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
            return hit.distance;
        }
        else
        {
            return distance;
        }
    }
}
