// Stand-in for EasyTouch (Hedgehog Team): a small replacement doing just what the game's scripts use, driven by the mouse.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight
    }

    public delegate void TouchHandler(Gesture gesture);

    public static event TouchHandler On_TouchStart;
    public static event TouchHandler On_TouchDown;
    public static event TouchHandler On_TouchUp;
    public static event TouchHandler On_DragStart;
    public static event TouchHandler On_Drag;
    public static event TouchHandler On_DragEnd;

    static readonly SwipeDirection[] sectors =
    {
        SwipeDirection.Right, SwipeDirection.UpRight, SwipeDirection.Up, SwipeDirection.UpLeft,
        SwipeDirection.Left, SwipeDirection.DownLeft, SwipeDirection.Down, SwipeDirection.DownRight
    };

    const float dragThreshold = 10;
    bool touching;
    bool dragging;
    Vector2 startPosition;
    GameObject picked;

    /// <summary>
    /// Treats the left mouse button as a single finger, whereas real EasyTouch tracks several
    /// touches at once and also raises gestures such as taps and swipes.
    /// </summary>
    void Update()
    {
        bool pressed = Input.GetMouseButton(0);
        Vector2 position = Input.mousePosition;
        if (pressed && !touching)
        {
            touching = true;
            dragging = false;
            startPosition = position;
            picked = Pick(position);
            Raise(On_TouchStart, position);
        }
        if (pressed)
        {
            Raise(On_TouchDown, position);
            if (!dragging && (position - startPosition).magnitude > dragThreshold)
            {
                dragging = true;
                Raise(On_DragStart, position);
            }
            if (dragging)
            {
                Raise(On_Drag, position);
            }
        }
        else if (touching)
        {
            touching = false;
            if (dragging)
            {
                Raise(On_DragEnd, position);
            }
            Raise(On_TouchUp, position);
        }
    }

    void Raise(TouchHandler handler, Vector2 position)
    {
        if (handler == null)
        {
            return;
        }
        Gesture gesture = new Gesture();
        gesture.position = position;
        gesture.swipeVector = position - startPosition;
        gesture.pickedObject = picked;
        gesture.swipe = Direction(gesture);
        handler(gesture);
    }

    static SwipeDirection Direction(Gesture gesture)
    {
        if (gesture.swipeVector.magnitude == 0)
        {
            return SwipeDirection.None;
        }
        int sector = (int)Mathf.Round(gesture.GetSwipeOrDragAngle() / 45);
        return sectors[(sector + 8) % 8];
    }

    static GameObject Pick(Vector2 position)
    {
        Camera cam = Camera.main;
        RaycastHit hit;
        if (cam != null && Physics.Raycast(cam.ScreenPointToRay(position), out hit, float.MaxValue, -1))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}

public class Gesture
{
    public Vector2 position;
    public Vector2 swipeVector;
    public EasyTouch.SwipeDirection swipe;
    public GameObject pickedObject;

    public float GetSwipeOrDragAngle()
    {
        return Mathf.Atan2(swipeVector.y, swipeVector.x) * Mathf.Rad2Deg;
    }
}
