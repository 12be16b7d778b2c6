// Stand-in for the Unity engine: the frame loop and the scene loads that Unity runs, driven by
// the example and the tests in Unity's place.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Call
        {
            public MonoBehaviour script;
            public string methodName;
            public double due;
        }

        public const float frameTime = 0.02f;
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static int pendingScene = -1;

        /// <summary>Makes the objects of the scene with this build index, as its scene file would.</summary>
        public static Action<int> makeScene;

        /// <summary>One frame: Start where due, due Invokes, Update, due coroutines, LateUpdate, a scene load.</summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.clock += (double)frameTime * Time.timeScale;
            foreach (MonoBehaviour script in Scripts().Where(s => s.live && !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (Call call in invokes.Where(Due).ToArray())
            {
                invokes.Remove(call);
                if (call.script)
                    call.script.Send(call.methodName);
            }
            foreach (MonoBehaviour script in Scripts())
                if (script.live && script.started)
                    script.Send("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.stopped && Time.clock + 1e-6 >= coroutine.due)
                    coroutine.Step();
            foreach (MonoBehaviour script in Scripts())
                if (script.live && script.started)
                    script.Send("LateUpdate");
            if (pendingScene >= 0)
                Load();
        }

        /// <summary>Ends every object, routine and pending call, and starts the clock again.</summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in GameObject.all.ToArray())
                gameObject.Destroy();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = -1;
            Time.timeScale = 1;
            Time.clock = 0;
        }

        static bool Due(Call call)
        {
            return Time.clock + 1e-6 >= call.due;
        }

        static MonoBehaviour[] Scripts()
        {
            return GameObject.all.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
        }

        static void Load()
        {
            SceneManager.active = pendingScene;
            pendingScene = -1;
            foreach (GameObject gameObject in GameObject.all.ToArray())
                if (!gameObject.keep && gameObject.transform.parent == null)
                    gameObject.Destroy();
            loading = true;
            makeScene(SceneManager.active);
            loading = false;
            foreach (MonoBehaviour script in Scripts())
                script.Sync();
        }
    }

    public static class Time
    {
        internal static double clock;
        public static float timeScale = 1;
        public static float deltaTime;

        public static float time
        {
            get { return (float)clock; }
        }
    }
}
