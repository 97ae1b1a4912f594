// Stand-ins for the engine's modules and packages that the scripts use: scene management, UI, the
// Input System, Timeline's PlayableDirector, URP's Light2D and TextMeshPro. Only the called members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Slider : MonoBehaviour
    {
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.InputSystem
{
    public class PlayerInput : Behaviour
    {
        /// <summary>
        /// The inspector's action events: each action's name and the method it invokes.
        /// </summary>
        public Dictionary<string, Action<InputAction.CallbackContext>> actionEvents = new Dictionary<string, Action<InputAction.CallbackContext>>();
        readonly HashSet<string> inProgress = new HashSet<string>();

        /// <summary>
        /// An action from a device, performed or canceled. It reaches its method only while this is
        /// enabled.
        /// </summary>
        public bool Trigger(string action, bool performed, object value = null)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            if (performed)
            {
                inProgress.Add(action);
            }
            else
            {
                inProgress.Remove(action);
            }
            actionEvents[action](new InputAction.CallbackContext { performed = performed, canceled = !performed, value = value });
            return true;
        }

        // Disabling the actions cancels those in progress.
        void OnDisable()
        {
            foreach (var action in inProgress.ToList())
            {
                inProgress.Remove(action);
                actionEvents[action](new InputAction.CallbackContext { canceled = true });
            }
        }
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            public bool performed, canceled;
            public object value;
            public T ReadValue<T>() where T : struct => value is T read ? read : default;
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public double duration;
        double time;
        bool playing;
        public event Action<PlayableDirector> stopped;

        public void Play()
        {
            time = 0;
            playing = true;
        }

        void Update()
        {
            if (playing && (time += Time.deltaTime) >= duration)
            {
                playing = false;
                stopped?.Invoke(this);
            }
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour { public float intensity = 1; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour { public string text; }
}
