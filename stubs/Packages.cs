// A plain stand-in of the game engine's packages, not the packages: audio mixers, UI, TextMeshPro,
// scenes, pointer events and the input system, as far as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned here, while Unity returns false for a parameter
        /// the mixer doesn't expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void RemoveAllListeners() => calls.Clear();

            // Calls every listener, as a click does.
            public void Invoke()
            {
                foreach (var call in calls.ToList())
                {
                    call();
                }
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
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
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        // Takes a name or a "Folder/Name" path; the scene is built at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            string name = sceneName.Substring(sceneName.LastIndexOf('/') + 1);
            if (Engine.scenes.ContainsKey(name))
            {
                Engine.pendingScene = name;
            }
            else
            {
                Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds no data in this stub, unlike Unity's, which carries the pointer's position and the
    /// objects under it.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started, Performed, Canceled
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            readonly InputActionPhase phase;
            readonly object value;

            public CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public T ReadValue<T>() => (T)value;
        }
    }

    public class PlayerInput : Component
    {
        class Binding
        {
            public Action<InputAction.CallbackContext> method;
            public KeyCode[] keys;
            public float last;
        }

        readonly List<Binding> bindings = new List<Binding>();
        bool active;

        public void ActivateInput() => active = true;

        // Host side: two keys make a value action (a Vector2 of -1, 0 or +1), one key a button (1).
        public void Bind(Action<InputAction.CallbackContext> method, params KeyCode[] keys) =>
            bindings.Add(new Binding { method = method, keys = keys });

        internal void Poll()
        {
            // Bindings stay silent until ActivateInput is called, while Unity's PlayerInput
            // activates its actions by itself when it is enabled.
            if (!active)
            {
                return;
            }
            foreach (var b in bindings)
            {
                float v = b.keys.Length == 2 ? Key(b.keys[1]) - Key(b.keys[0]) : Key(b.keys[0]);
                object value = b.keys.Length == 2 ? new Vector2(v, 0) : (object)v;
                if (v != 0 && b.last == 0)
                {
                    b.method(new InputAction.CallbackContext(InputActionPhase.Started, value));
                }
                if (v != 0 && v != b.last)
                {
                    b.method(new InputAction.CallbackContext(InputActionPhase.Performed, value));
                }
                if (v == 0 && b.last != 0)
                {
                    b.method(new InputAction.CallbackContext(InputActionPhase.Canceled, value));
                }
                b.last = v;
            }
        }

        static float Key(KeyCode key) => Input.GetKey(key) ? 1 : 0;
    }
}
