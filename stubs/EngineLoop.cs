// Stand-in for the Unity engine's player loop and clock (Time, WaitForSeconds, WaitForFixedUpdate):
// the engine runs these itself, here EngineLoop.Frame plays one frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays frames as the engine does: Start once on new behaviours, Update on all, then each kept
    /// coroutine whose wait is over. Unload destroys every object, as leaving a scene does.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>
        /// A started coroutine, its owner, and the frame and time after which it goes on.
        /// </summary>
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double resumeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;
        private static double now;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            frame++;
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying)
                {
                    source.time += deltaTime;
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Message("Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.Message("Update", null);
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frame && now >= routine.resumeAt && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
        }

        public static void Unload()
        {
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                if (GameObject.live.Contains(gameObject))
                {
                    Object.Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// Runs the routine to its first yield and keeps it if it goes on.
        /// </summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        internal static void StopCoroutines(GameObject gameObject)
        {
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
        }

        private static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.frame = frame;
            routine.resumeAt = now + (wait != null ? wait.seconds : 0f);
            return true;
        }
    }

    /// <summary>
    /// The frame clock; EngineLoop.Frame sets it.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Yielded by a coroutine to go on once this much frame time has passed.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Yielded by a coroutine to go on at the next physics step, here the next frame.
    /// </summary>
    public sealed class WaitForFixedUpdate
    {
    }
}
