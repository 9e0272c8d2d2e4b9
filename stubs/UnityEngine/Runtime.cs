// A plain stand-in for the Unity engine's API, not the engine: time, input, cursor, logging,
// quitting and scene loading, with only the members that the scripts in src/ and the example call.
// The example sets the input of each frame and acts on a quit or a scene asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // One frame, and also the fixed step.
        public static float deltaTime = 0.02f;
    }

    public enum KeyCode
    {
        Space, C, T, E, F, R, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for, which the example loads once the frame is over.
        public static string requested;

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
        }
    }
}
