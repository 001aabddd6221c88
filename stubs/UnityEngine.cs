// Stand-in for the Unity engine, not the engine itself: only the members that src/ calls and the
// example's host needs. There is no renderer or scene; a game clock that the host moves a frame at a
// time resumes the coroutines whose wait is over.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        // A copy of the GameObject, with its own Transform, of the original's type.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject model = original as GameObject;
            GameObject copy = new GameObject(model.name);
            copy.transform.position = model.transform.position;
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Shader
    {
        // No renderer here: there are no shaders to warm up.
        public static void WarmupAllShaders()
        {
        }
    }

    // Game time in seconds; the host moves it on a frame at a time.
    public static class GameClock
    {
        public static decimal time;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal decimal due;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }

    public class MonoBehaviour : Object
    {
        public Transform transform = new Transform();
        private readonly List<Coroutine> waiting = new List<Coroutine>();

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }

        // Runs the routine up to its first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            Resume(coroutine);
            return coroutine;
        }

        // The host's part, once a frame after Update: resumes the routines whose wait is over.
        public void ResumeDueCoroutines()
        {
            foreach (Coroutine coroutine in waiting.FindAll(c => c.due <= GameClock.time))
            {
                waiting.Remove(coroutine);
                Resume(coroutine);
            }
        }

        private void Resume(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.due = GameClock.time + (decimal)((WaitForSeconds)coroutine.routine.Current).seconds;
                waiting.Add(coroutine);
            }
        }
    }
}
