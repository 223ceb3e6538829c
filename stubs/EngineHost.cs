// Stand-in for the Unity engine's player loop: the host's part, which Unity does itself. Frame runs
// one frame the way Unity orders it, calling the scripts' messages on enabled scripts of active objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>True while a scene load started with SceneManager.LoadSceneAsync is not done.</summary>
        public static bool SceneLoading => SceneManager.loading.Count > 0;

        /// <summary>
        /// One frame: scene loads advance, then Start (once, before a script's first update),
        /// FixedUpdate, Update, coroutines, OnAnimatorIK (beside an Animator), LateUpdate,
        /// OnPreRender and OnPostRender.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (AsyncOperation operation in SceneManager.loading.ToArray())
            {
                operation.steps++;
                if (operation.isDone)
                    SceneManager.loading.Remove(operation);
            }
            Routine[] due = routines.ToArray();
            List<MonoBehaviour> scripts = GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (Runs(script) && started.Add(script))
                    Send(script, "Start");
            }
            Broadcast(scripts, "FixedUpdate");
            Broadcast(scripts, "Update");
            foreach (Routine routine in due)
            {
                if (Time.time >= routine.resumeAt && Alive(routine.owner))
                    Step(routine);
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Runs(script) && null != script.GetComponent<Animator>())
                    Send(script, "OnAnimatorIK");
            }
            Broadcast(scripts, "LateUpdate");
            Broadcast(scripts, "OnPreRender");
            Broadcast(scripts, "OnPostRender");
        }

        /// <summary>Not destroyed, and on an active object: coroutines go on even while the script is disabled.</summary>
        static bool Alive(MonoBehaviour script) => script.gameObject.components.Contains(script) && script.gameObject.activeInHierarchy;

        static bool Runs(MonoBehaviour script) => script.enabled && Alive(script);

        static void Broadcast(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (Runs(script))
                    Send(script, message);
            }
        }

        /// <summary>Calls the script's parameterless method of that name, if it has one.</summary>
        internal static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (null == wait ? 0f : wait.seconds);
        }
    }
}
