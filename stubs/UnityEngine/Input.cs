// Stand-in for Unity's Input, Time and Screen: the host sets a frame's touches and keys, and each frame
// is a fixed step of time on a phone-sized screen.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

public static class Input
{
    private static readonly List<Touch> touches = new List<Touch>();
    private static readonly List<KeyCode> keys = new List<KeyCode>();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

    /// <summary>
    /// Host: a touch for the next frame.
    /// </summary>
    public static void SetTouch(TouchPhase phase, Vector2 position) => touches.Add(new Touch { phase = phase, position = position });

    /// <summary>
    /// Host: a key pressed in the next frame.
    /// </summary>
    public static void PressKey(KeyCode key) => keys.Add(key);

    internal static void EndFrame()
    {
        touches.Clear();
        keys.Clear();
    }
}

public static class Time
{
    public static float time { get; internal set; }

    public static float deltaTime => 1f / 60;
}

public static class Screen
{
    public static int width => 720;
    public static int height => 1280;
}
