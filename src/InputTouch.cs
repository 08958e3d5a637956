/*
 * Turns the first two touches into static events each frame. Each touch is sorted by screen half
 * into left or right, and by phase into a code: 0 when it begins, 1 while it is moved or
 * stationary, 2 when it ends or is canceled. Every report raises OnTouchScreen first, then
 * OnTouchLeft or OnTouchRight. A press that starts over a UI element ends the frame early, so no
 * event is raised for it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class InputTouch : MonoBehaviour
{
    public delegate void TouchLeft(int iPress);
    /// <summary>
    /// Static events outlive any one instance, so subscribers such as GameManager remove their
    /// handlers when disabled.
    /// </summary>
    public static event TouchLeft OnTouchLeft;
    public delegate void TouchRight(int iPress);
    public static event TouchRight OnTouchRight;
    public delegate void TouchScreen(int iPress);
    public static event TouchScreen OnTouchScreen;
    //屏幕触摸控制
    void Update () {

        // Only the frame in which a press starts is checked against the UI; later phases of that
        // same touch still raise events. A mouse click reaches only this check, since the events
        // below read touches alone.
        if(Input.GetMouseButtonDown(0) ||(Input.touchCount> 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            if(Input.touchCount > 0 ? EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) : EventSystem.current.IsPointerOverGameObject())//如果当前触摸在UI上,则不处理UI后面的事件
            {
                return;
            }
            Debug.Log("当前没有触摸在UI上");
        }

        // Example: a finger pressed at x = 100 on a screen 1080 wide raises left with 0, then left
        // with 1 every frame it stays down, then left with 2 when lifted.
        int numOfFingers = Input.touchCount;
        if (numOfFingers > 0)
        {
            Touch firstFinger = Input.GetTouch(0);
            switch (firstFinger.phase)
            {
                case TouchPhase.Began:
                    if (firstFinger.position.x < Screen.width / 2f)
                    {
                        _OnTouchLeft(0);
                    }
                    else
                    {
                        _OnTouchRight(0);
                    }
                    break;

                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (firstFinger.position.x < Screen.width / 2f)
                    {
                        _OnTouchLeft(1);
                    }
                    else
                    {
                        _OnTouchRight(1);
                    }
                    break;
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    if (firstFinger.position.x < Screen.width / 2f)
                    {
                        _OnTouchLeft(2);
                    }
                    else
                    {
                        _OnTouchRight(2);
                    }
                    break;
                default:
                    break;
            };
            // The second finger is handled on its own, so two fingers on one half raise that
            // side's event twice in a frame; fingers past the second are not read.
            if (numOfFingers > 1)
            {
                Touch secondFinger = Input.GetTouch(1);
                switch (secondFinger.phase)
                {
                    case TouchPhase.Began:
                        if (secondFinger.position.x < Screen.width / 2f)
                        {
                            _OnTouchLeft(0);
                        }
                        else
                        {
                            _OnTouchRight(0);
                        }
                        break;

                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        if (secondFinger.position.x < Screen.width / 2f)
                        {
                            _OnTouchLeft(1);
                        }
                        else
                        {
                            _OnTouchRight(1);
                        }
                        break;
                    case TouchPhase.Canceled:
                    case TouchPhase.Ended:
                        if (secondFinger.position.x < Screen.width / 2f)
                        {
                            _OnTouchLeft(2);
                        }
                        else
                        {
                            _OnTouchRight(2);
                        }
                        break;
                    default:
                        break;
                };
            }
           
        }
    }

    /// <summary>
    /// The null checks cover events with no subscribers, and OnTouchScreen is always raised before
    /// the side event.
    /// </summary>
    private void _OnTouchLeft(int iPress)
    {
        if(OnTouchScreen != null)
        {
            OnTouchScreen(iPress);
        }

        if (OnTouchLeft != null)
        {
            OnTouchLeft(iPress);
        }
    }
     private void _OnTouchRight(int iPress)
    {
        if (OnTouchScreen != null)
        {
            OnTouchScreen(iPress);
        }

        if (OnTouchRight != null)
        {
            OnTouchRight(iPress);
        }
    }
}
