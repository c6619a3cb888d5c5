/*
 * Turns mouse or touch drags into rotation: horizontal drags spin ObjectToMove around its own up
 * axis, vertical drags tilt maincamera within a pitch band, and diagonals do both. DetectSwipe
 * runs every frame, measures the drag from the press point and acts on the first direction whose
 * dot product passes the threshold. The drag length, kept in rotationTime, sets the spin speed
 * and, once no drag applies, drives a coast-down in the last horizontal direction.
 */
using UnityEngine;
using System;

public class VehicleSwipeController : MonoBehaviour {
  /// <summary>
  /// Diagonal entries have length √2, so against a unit swipe their dot product reaches about 1.41;
  /// they catch drags within about 50 degrees that the cardinal checks rejected.
  /// </summary>
  private class GetCardinalDirections {
    public static readonly Vector2 None = new Vector2(0, 0);
    public static readonly Vector2 Up = new Vector2(0, 1);
    public static readonly Vector2 Down = new Vector2(0, -1);
    public static readonly Vector2 Right = new Vector2(1, 0);
    public static readonly Vector2 Left = new Vector2(-1, 0);
    public static readonly Vector2 UpRight = new Vector2(1, 1);
    public static readonly Vector2 UpLeft = new Vector2(-1, 1);
    public static readonly Vector2 DownRight = new Vector2(1, -1);
    public static readonly Vector2 DownLeft = new Vector2(-1, -1);
  }


  public Transform ObjectToMove;
  public Transform maincamera;
  public float MinSwipeLength = 5f; // In pixels  

  private Vector2 _firstPressPos;
  private Vector2 _secondPressPos;

  private Vector2 _currentSwipe;
  private float turnSpeed = 1f;
  private float turnSpeedDivider = 2f;
  /// <summary>
  /// Holds the drag length in pixels while a drag is held, then counts down by 1.4 per frame during
  /// the coast.
  /// </summary>
  private float rotationTime = 0f;
  private bool isLeft;
  private bool isUp;
  private bool verticalMov = false;
  private float camMaxHeight=6.4f;
  private float camMinHeight=0.5f;

  private Vector2 SwipeDirection;
  void Update() {
    DetectSwipe();
  }
  public void DetectSwipe() {

    // Drags count only in the middle 70% of the width and between 2% and 90% of the height,
    // measured from where the finger went down, in the area or not.
    // Leaving this area mid-drag skips the held block and starts the coast-down.
    bool outsideSwipeArea = Input.mousePosition.x<Screen.width*0.15f||Input.mousePosition.x>Screen.width*0.85f||Input.mousePosition.y<Screen.height*0.02f||Input.mousePosition.y>Screen.height*0.9f;

    if (Input.GetMouseButtonDown(0)) {
      _firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

    }

    if (!outsideSwipeArea && Input.GetMouseButton(0)) {
      _secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

      _currentSwipe = new Vector2(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);

      // A drag shorter than MinSwipeLength returns here, so the coast-down is also paused while
      // the finger rests near its press point.
      if (_currentSwipe.magnitude < MinSwipeLength) {
        SwipeDirection = GetCardinalDirections.None;

        return;
      }




      rotationTime = _currentSwipe.magnitude;
      // 0.906 is about cos 25°, so a cardinal direction matches only within about 25 degrees of
      // it. A drag 30° right of straight up gives Up 0.866 and Right 0.5, both failing, but
      // UpRight 1.366, which passes.
      _currentSwipe.Normalize();

      // Swipe up
  

      if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Up) > 0.906f) {

        isUp = true;
        verticalMov = true;
     

        // eulerAngles.x is reported in 0 to 360, so tilting up is allowed in [-0.5, 6.4] and in
        // (355, 361), where a pitch just below zero wraps around.
        if (maincamera.eulerAngles.x >= camMinHeight-1f && maincamera.eulerAngles.x <= camMaxHeight)
        {
          maincamera.Rotate(Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        else if(maincamera.eulerAngles.x>355 && maincamera.eulerAngles.x <361)
        {
           maincamera.Rotate(Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        // Each matched branch returns, so the coast-down at the end runs only on frames with no
        // matching held drag.
        return;
     
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Down) > 0.906f) {
        isUp = false;
        verticalMov = true;
    
     
        if (maincamera.eulerAngles.x >= camMinHeight && maincamera.eulerAngles.x <= camMaxHeight+5)
        {
        
          maincamera.Rotate(-Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        return;
     
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Left) > 0.906f) {
        isLeft = true;
        verticalMov = false;
    
   
        // Yaw speed is 0.25 plus the drag length clamped to 10 to 90 degrees per second: a
        // 40-pixel drag spins at 40.25°/s, a 300-pixel one at 90.25°/s.
        ObjectToMove.Rotate(Vector3.up, (((turnSpeed / (turnSpeedDivider*2f)) + Mathf.Clamp(rotationTime, 10f, 90))) * Time.deltaTime);
        return;
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.UpLeft) > 0.906f) {
        isLeft = true;
        isUp = true;
        verticalMov = false;
     
        // Diagonal branches add the unclamped drag length, so a 300-pixel up-left drag spins at
        // 300.1°/s.
        ObjectToMove.Rotate(Vector3.up, (((turnSpeed / (turnSpeedDivider*5)) + rotationTime))*Time.deltaTime);
        if (maincamera.eulerAngles.x >= camMinHeight-1f && maincamera.eulerAngles.x <= camMaxHeight)
       {
          maincamera.Rotate(Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        else if(maincamera.eulerAngles.x>355 && maincamera.eulerAngles.x <361)
        {
           maincamera.Rotate(Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        return;
     
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.DownLeft) > 0.906f) {
        isLeft = true;
        isUp = false;
        verticalMov = false;
    
   
        ObjectToMove.Rotate(Vector3.up, (((turnSpeed / (turnSpeedDivider * 2f)) + rotationTime)) * Time.deltaTime);
        if (maincamera.eulerAngles.x >= camMinHeight && maincamera.eulerAngles.x <= camMaxHeight+5)
        {
        
          maincamera.Rotate(-Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        return;
     
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Right) > 0.906f) {
        isLeft = false;
        verticalMov = false;
     
        ObjectToMove.Rotate(-Vector3.up, (((turnSpeed / (turnSpeedDivider*5f)) + Mathf.Clamp(rotationTime, 10f, 90))) * Time.deltaTime);
        return;
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.UpRight) > 0.906f) {
        isLeft = false;
        isUp = true;
        verticalMov = false;
   
        ObjectToMove.Rotate(-Vector3.up, (((turnSpeed / (turnSpeedDivider * 2f)) + rotationTime)) * Time.deltaTime);
        if (maincamera.eulerAngles.x >= camMinHeight-1f && maincamera.eulerAngles.x <= camMaxHeight)
        {
           maincamera.Rotate(Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        else if(maincamera.eulerAngles.x>355 && maincamera.eulerAngles.x <361)
        {
           maincamera.Rotate(Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        return;
     
      }
      else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.DownRight) > 0.906f) {
        isLeft = false;
        isUp = false;
        verticalMov = false;
    
     
        ObjectToMove.Rotate(-Vector3.up, (((turnSpeed / (turnSpeedDivider * 2f)) + rotationTime)) * Time.deltaTime);
        if (maincamera.eulerAngles.x >= camMinHeight && maincamera.eulerAngles.x <= camMaxHeight+5)
        {
       
          maincamera.Rotate(-Vector3.right, (turnSpeed / turnSpeedDivider) * Time.deltaTime);
        }
        return;
     
      }
    }

    // rotationTime drops by 1.4 per frame whatever the frame time, and the spin rate is 0.5 plus
    // the value clamped to 10 to 90, so it never falls below 10.5°/s before stopping. After a
    // 100-pixel left drag the object keeps turning left for 72 more frames.
    if (rotationTime >= 0) {
      rotationTime -= 1.4f;
      // Vertical-only drags set verticalMov, which suppresses the coast; otherwise isLeft picks
      // the direction.
      if (isLeft && !verticalMov) {
        ObjectToMove.Rotate(Vector3.up, (((turnSpeed / turnSpeedDivider)) + Mathf.Clamp(rotationTime,10f,90))*Time.deltaTime);
      }
      else if (!verticalMov) {
        ObjectToMove.Rotate(-Vector3.up, (((turnSpeed / turnSpeedDivider) + Mathf.Clamp(rotationTime, 10f, 90))) * Time.deltaTime);
      }
    
    }
  }
}
