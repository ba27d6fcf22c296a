//* @file                   InputManager.cs
//* @brief                  Used to take input from user               
//* @date                   20-Aug-2018
/*
 Input in unity is not affected by raycast, so that is why we have used touch area.
 */

using UnityEngine;

/// <summary>
/// This turns arrow keys and single-finger swipes into moves on GameManager.
/// </summary>
public class InputManager : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// maxTime is in seconds. minSwipeDistance is in screen pixels.
    /// </summary>
    public float maxTime;

    public float minSwipeDistance;

    # endregion

    #region Private Variables

    private float _startTime;

    private float _endTime;

    private Vector3 _startPos;

    private Vector3 _endPos;

    private float _swipeDistance;

    private float _swipeTime;

    private GameManager gm;

    //This Boolean is used beacuse raycast doesn't recognize unity's input so we have made an area where raycast gets input and this boolean checks if touch is done on that area or not
    private bool IsTouchableArea;

    #endregion

    #region Private Methods

    private void Awake()
    {
        // GameManager is looked up once, so it must exist when this component awakes.
        gm = FindObjectOfType<GameManager>();
    }

    private void Update()
    {
        // Touch and keyboard are both polled every frame, so one frame can produce two moves.
        InputTouches();
        KeyboardInput();
    }

    private void KeyboardInput()
    {
        // Because of the else-if chain, at most one key move happens per frame, and Right is
        // checked first.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            gm.Move(MoveDirection.Right);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            gm.Move(MoveDirection.Left);
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            gm.Move(MoveDirection.Up);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            gm.Move(MoveDirection.Down);
        }
    }

    private void InputTouches()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is considered.
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                _startTime = Time.time;
                _startPos = touch.position;

                //get only touch on game board
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;

                // This needs a 3D collider named "TouchArea" under the touch. UI elements and 2D
                // colliders are not hit by Physics.Raycast.
                if (Physics.Raycast(ray, out hit))
                {
                    IsTouchableArea = hit.collider != null &&
                        hit.collider.name == "TouchArea";
                }
                else
                {
                    IsTouchableArea = false;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                _endTime = Time.time;
                _endPos = touch.position;

                _swipeDistance = (_endPos - _startPos).magnitude;
                _swipeTime = _endTime - _startTime;

                // For example, with maxTime 0.5 and minSwipeDistance 100, a 0.2 s, 150 px swipe
                // that started on TouchArea makes a move.
                if (_swipeTime < maxTime && _swipeDistance > minSwipeDistance
                        && IsTouchableArea)
                {
                    Swipe();
                }
            }
        }
    }

    private void Swipe()
    {
        Vector2 distance = _endPos - _startPos;

        // The larger axis decides the direction. Equal x and y magnitudes produce no move.
        if (Mathf.Abs(distance.x) > Mathf.Abs(distance.y))
        {
            if (distance.x > 0)
            {
                gm.Move(MoveDirection.Right);
            }

            if (distance.x < 0)
            {
                gm.Move(MoveDirection.Left);
            }
        }

        else if (Mathf.Abs(distance.x) < Mathf.Abs(distance.y))
        {
            if (distance.y > 0)
            {
                gm.Move(MoveDirection.Up);
            }

            if (distance.y < 0)
            {
                gm.Move(MoveDirection.Down);
            }
        }
    }
    # endregion
}
