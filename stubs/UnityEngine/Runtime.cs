// Stand-in for the Unity engine, written for this game: input, time, sound, animation, rendering
// (which draws nothing) and the application.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        B,
        Escape,
        T
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.Mouse; } }

        public static string[] GetJoystickNames()
        {
            return Engine.Joysticks.ToArray();
        }

        public static float GetAxis(string axisName)
        {
            return Engine.axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Engine.pressed.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed.Contains("key " + key);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds per frame, unlike Unity, where it is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return Engine.frame * 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 in this stub, whereas Unity reports the real screen
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Playing prints "sound <object>: <clip>"; a clip that does not loop ends after its length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float playedAt;

        public bool isPlaying { get { return playing && (loop || clip == null || Time.time < playedAt + clip.length); } }

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
            Console.WriteLine($"sound {name}: {clip?.name}");
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values;

        public void SetBool(string name, bool value)
        {
            values = values ?? new Dictionary<string, bool>();
            values[name] = value;
        }

        public void SetTrigger(string name)
        {
            // The trigger is stored as a bool that stays true, unlike Unity, which resets a
            // trigger once a transition uses it.
            SetBool(name, true);
        }

        public bool GetBool(string name)
        {
            return values != null && values.TryGetValue(name, out bool value) && value;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Never gives null, unlike Unity, which returns null for a shader name it cannot find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0f; }
        public Vector4 GetVector(string name) { return values.TryGetValue(name, out object v) ? (Vector4)v : new Vector4(); }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Camera : Behaviour
    {
        // A plain perspective view along +z from the camera's position, 60 degrees high.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float f = Screen.height / 2 / (float)Math.Tan(Math.PI / 6);
            return new Vector3(Screen.width / 2 + d.x / d.z * f, Screen.height / 2 + d.y / d.z * f, d.z);
        }
    }

    public class RenderTexture : Object
    {
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            Engine.LastBlit = mat;
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Prints "scene <name>"; the scene loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("scene " + sceneName);
            Engine.nextScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }

        public static Scene GetSceneAt(int index)
        {
            // The index is ignored and the active scene is returned, unlike Unity, which gives the
            // loaded scene at that index.
            return GetActiveScene();
        }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
    }
}
