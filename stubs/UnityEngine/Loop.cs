// Stand-in for the Unity engine's player loop: the host (the example or a test) steps the frames.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Loop
    {
        // A due Invoke (method), a coroutine step (routine) or a delayed Destroy (neither).
        internal class Job
        {
            public Object target;
            public string method;
            public IEnumerator routine;
            public float at;
        }

        internal static List<Job> jobs = new List<Job>();

        // Advances one frame: Start, FixedUpdate and Update, then due Invokes, coroutines and Destroys.
        public static void Step(float deltaTime)
        {
            Time.time += deltaTime;
            // Here FixedUpdate runs once per Step and fixedDeltaTime equals the step; Unity keeps
            // a separate fixed step and may call FixedUpdate zero or several times a frame.
            Time.deltaTime = Time.fixedDeltaTime = deltaTime;
            var live = new List<MonoBehaviour>();
            foreach (var go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) live.Add((MonoBehaviour)c);
            foreach (var b in live)
                if (!b.started && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var b in live)
                    if (!b.destroyed) Call(b, name);
            foreach (var job in jobs.ToArray())
            {
                if (job.at > Time.time + 1e-4f) continue;
                jobs.Remove(job);
                if (job.method == null && job.routine == null) job.target.DestroyNow();
                else if (job.target.destroyed) continue;
                else if (job.method != null) Call(job.target, job.method);
                else Resume((MonoBehaviour)job.target, job.routine);
            }
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float end = Time.time + seconds - 1e-4f; Time.time < end;) Step(deltaTime);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            // A null or zero wait yielded during Start or Update resumes later in this same Step;
            // Unity resumes it in the next frame.
            jobs.Add(new Job { target = owner, routine = routine, at = Time.time + (wait != null ? wait.seconds : 0) });
        }

        // Calls the method of that name and argument count, private ones too; false when there is none.
        internal static bool Call(object target, string name, params object[] args)
        {
            MethodInfo found = null;
            for (var type = target.GetType(); type != null && found == null; type = type.BaseType)
                foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length) found = m;
            if (found == null) return false;
            found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
    }
}
