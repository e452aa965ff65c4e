// Stand-in for Unity's engine (UnityEngine): the built-in components Camera, Animator,
// AudioSource, AudioListener and ParticleSystem, and the Sprite asset, with no rendering or sound.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera: orthographicSize world units from the screen's centre to its top.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Returns the first enabled camera under any root and checks no tag, unlike Unity,
                // which looks for an enabled camera tagged MainCamera.
                foreach (GameObject go in EngineHost.Roots)
                {
                    Camera camera = go.GetComponentInChildren<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel
        {
            get { return 2f * orthographicSize / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Treats every camera as orthographic and ignores its rotation, whereas Unity maps
            // through the camera's full transform and projection.
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (position.y - Screen.height / 2f) * UnitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (position.y - eye.y) / UnitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }
    }

    /// <summary>
    /// Records the state played. A state may carry animation events, set by whoever builds the
    /// scene: each sends its message to this GameObject once the state has played that long.
    /// </summary>
    public class Animator : Behaviour
    {
        private sealed class StateEvent
        {
            public string state;
            public string functionName;
            public float time;
        }

        private readonly List<StateEvent> events = new List<StateEvent>();
        private readonly List<StateEvent> fired = new List<StateEvent>();
        private float stateTime;

        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
            stateTime = 0f;
            fired.Clear();
        }

        public void AddEvent(string stateName, string functionName, float time)
        {
            events.Add(new StateEvent { state = stateName, functionName = functionName, time = time });
        }

        internal void Tick(float deltaTime)
        {
            stateTime += deltaTime;
            foreach (StateEvent e in events)
            {
                if (e.state == currentState && stateTime >= e.time && !fired.Contains(e))
                {
                    fired.Add(e);
                    gameObject.SendMessage(e.functionName);
                }
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    /// <summary>
    /// In Unity, AudioListener is a component that is added to a GameObject; here it is only a
    /// static holder of the volume.
    /// </summary>
    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        private float mainDuration = 5f;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get { return system.mainDuration; }
                set { system.mainDuration = value; }
            }
        }
    }

    public class Sprite : Object
    {
    }
}
