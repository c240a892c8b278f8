// Stand-in for the Unity engine, written for this project: game time, coroutines, logging and the
// player loop that runs them, only the members that the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        internal static void LogException(Exception exception)
        {
            Log(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        private int resumeFrame;
        private double resumeTime;
        private Coroutine awaited;
        private Coroutine waiter;
        private bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
            PlayerLoop.running.Add(this);
            Advance();
        }

        internal bool Ended => finished || owner.destroyed;

        internal bool Due => !Ended && awaited == null && PlayerLoop.frame >= resumeFrame && PlayerLoop.time >= resumeTime;

        // Runs up to the next yield that waits; a yielded IEnumerator runs inside this one
        internal void Advance()
        {
            try
            {
                while (routines.Count > 0)
                {
                    IEnumerator routine = routines.Peek();
                    if (!routine.MoveNext())
                    {
                        routines.Pop();
                        continue;
                    }
                    switch (routine.Current)
                    {
                        case IEnumerator inner:
                            routines.Push(inner);
                            continue;
                        case Coroutine other when !other.Ended:
                            awaited = other;
                            other.waiter = this;
                            return;
                        case Coroutine _:
                            continue;
                        case WaitForSeconds wait:
                            resumeTime = PlayerLoop.time + wait.seconds;
                            break;
                    }
                    resumeFrame = PlayerLoop.frame + 1;
                    return;
                }
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }

            finished = true;
            if (waiter != null)
            {
                waiter.awaited = null;
                waiter.Advance();
            }
        }
    }

    /// <summary>
    /// The stand-in's own player loop: Start once on each component before its first frame, then
    /// each frame the game time advances by Time.deltaTime and every running coroutine is stepped.
    /// </summary>
    public static class PlayerLoop
    {
        internal static int frame;
        internal static double time;
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();

        internal static void Awaken(MonoBehaviour behaviour)
        {
            unstarted.Add(behaviour);
            Call(behaviour, "Awake");
        }

        /// <summary>
        /// Plays one frame and tells whether anything is left to run.
        /// </summary>
        public static bool Frame()
        {
            frame++;
            time += Time.deltaTime;

            MonoBehaviour[] starting = unstarted.ToArray();
            unstarted.Clear();
            foreach (MonoBehaviour behaviour in starting)
            {
                if (!behaviour.destroyed)
                {
                    Call(behaviour, "Start");
                }
            }

            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.Due)
                {
                    coroutine.Advance();
                }
            }
            running.RemoveAll(coroutine => coroutine.Ended);
            return unstarted.Count > 0 || running.Count > 0;
        }

        /// <summary>
        /// Plays frames until nothing is left to run or the frame limit is reached.
        /// </summary>
        public static void Run(int frameLimit = 10_000_000)
        {
            for (int played = 0; played < frameLimit && Frame(); played++)
            {
            }
        }

        // As the engine does, an exception thrown from the message is logged and the loop goes on
        private static void Call(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException exception)
                    {
                        Debug.LogException(exception.InnerException);
                    }
                    return;
                }
            }
        }
    }
}
