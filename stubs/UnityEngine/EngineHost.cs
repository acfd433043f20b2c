// Stand-in for the Unity player's own loop (the host's side, which no script calls): runs frames,
// presses and holds keys, makes shaders available and clears every object and setting.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float due;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// One frame: Start for new scripts, a physics step with trigger messages (none while time
        /// is stopped), Update, then the due invokes and coroutines.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                if (script.live)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            // FixedUpdate runs once per frame, and only when scaled time moves. Unity's fixed step
            // can run zero or several times per frame at its own interval.
            if (Time.deltaTime > 0f)
            {
                foreach (var script in Scripts())
                {
                    if (script.live)
                    {
                        script.Send("FixedUpdate");
                    }
                }
                PhysicsStep();
            }
            foreach (var script in Scripts())
            {
                if (script.live && script.started)
                {
                    script.Send("Update");
                }
            }
            foreach (var invocation in invokes.ToList())
            {
                if (!invocation.owner || Time.time < invocation.due || !invokes.Contains(invocation))
                {
                    continue;
                }
                invocation.due += invocation.rate;
                if (invocation.rate < 0f)
                {
                    invokes.Remove(invocation);
                }
                invocation.owner.Send(invocation.method);
            }
            invokes.RemoveAll(i => !i.owner);
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeSelf)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < Time.frameCount && Ready(routine))
                {
                    Resume(routine);
                }
            }
            Input.pressed.Clear();
        }

        /// <summary>Activates a scene's objects together, then wakes their scripts, as a scene load does.</summary>
        public static void Load(IEnumerable<GameObject> objects)
        {
            var scene = objects.ToList();
            scene.ForEach(go => go.active = true);
            scene.SelectMany(go => go.components).OfType<Behaviour>().ToList().ForEach(b => b.Refresh());
        }

        /// <summary>Frames of 0.02 s for the given unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (float elapsed = 0f; elapsed < seconds - 0.001f; elapsed += 0.02f)
            {
                Frame();
            }
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void Press(KeyCode key) { Input.pressed.Add(key); }

        public static void Hold(KeyCode key, bool held)
        {
            if (held) Input.held.Add(key); else Input.held.Remove(key);
        }

        public static void AddShader(string name) { Shader.loaded[name] = new Shader { name = name }; }

        /// <summary>Destroys every object and clears settings, time, input and the scene asked for.</summary>
        public static void Reset()
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            PlayerPrefs.values.Clear();
            Shader.loaded.Clear();
            Input.held.Clear();
            Input.pressed.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            RenderSettings.skybox = null;
            RenderSettings.ambientLight = default(Color);
            SceneManager.active = default(Scene);
        }

        static List<MonoBehaviour> Scripts()
        {
            return GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Ready(Routine routine)
        {
            switch (routine.steps.Current)
            {
                case WaitForSeconds wait:
                    return Time.time >= routine.due;
                case WaitUntil until:
                    return until.predicate();
                // Any other yield, a nested IEnumerator included, resumes on the next frame. Unity
                // would run the nested coroutine and wait for it to finish.
                default:
                    return true;
            }
        }

        /// <summary>Runs a coroutine to its next yield.</summary>
        internal static void Resume(Routine routine)
        {
            routine.frame = Time.frameCount;
            if (routine.steps.MoveNext())
            {
                routine.due = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0f);
                if (!routines.Contains(routine))
                {
                    routines.Add(routine);
                }
            }
            else
            {
                routines.Remove(routine);
            }
        }

        /// <summary>Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit for overlapping boxes, one a trigger.</summary>
        static void PhysicsStep()
        {
            var boxes = GameObject.all.SelectMany(go => go.components).OfType<BoxCollider>().Where(b => b.live).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    // Any overlapping pair with one trigger gets messages here, whereas Unity also
                    // needs a Rigidbody on one of the two objects.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        bool stay = touching.Contains((a, b)) || touching.Contains((b, a));
                        now.Add((a, b));
                        Tell(a, b, stay ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1))))
            {
                if (a.live && b.live)
                {
                    Tell(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        static void Tell(BoxCollider a, BoxCollider b, string message)
        {
            foreach (var (box, other) in new[] { (a, b), (b, a) })
            {
                foreach (var script in box.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (script.live && box.live && other.live)
                    {
                        script.Send(message, other);
                    }
                }
            }
        }
    }
}
