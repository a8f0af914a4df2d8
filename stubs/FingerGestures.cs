// Stand-in for the FingerGestures plug-in: the swipe event the scripts subscribe to, raised by the host (Swipe).
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up }

    public delegate void SwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

    public static event SwipeEventHandler OnFingerSwipe;

    /// <summary>Host: one finger swipes the screen in the given direction.</summary>
    public static void Swipe(SwipeDirection direction)
    {
        if (OnFingerSwipe != null) OnFingerSwipe(0, new Vector2(Screen.width / 2, Screen.height / 2), direction, 1000);
    }
}
