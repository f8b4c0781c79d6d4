// A stand-in for the Unity engine, no part of the game: the engine's side that lets the scripts run.
// Whoever hosts the scripts builds the scene and calls Engine.Step once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        // How near two objects with colliders come before they meet.
        public static float Reach = 1.5f;
        // The objects in the scene; a prefab is not among them.
        public static readonly List<GameObject> Scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

        public static void Reset()
        {
            Scene.Clear();
            routines.Clear();
            contacts.Clear();
            Input.heldKeys.Clear();
            Input.heldButtons.Clear();
            Input.lastButtons.Clear();
            Input.mousePosition = new Vector3();
            Input.mouseScrollDelta = new Vector2();
        }

        // Takes an object and its children out of the scene, so that it is only copied by Instantiate.
        public static void Prefab(GameObject prefab)
        {
            Scene.Remove(prefab);
            prefab.transform.children.ForEach(child => Prefab(child.gameObject));
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = Scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            scripts.ForEach(s => s.Call("Update"));

            foreach (var routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed || (routine.wait -= deltaTime) <= 0)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }

            foreach (var agent in Scene.Select(o => o.GetComponent<NavMeshAgent>()).Where(a => a != null && a.enabled).ToList())
            {
                agent.Move(deltaTime);
            }

            var bodies = Scene.Where(o => o.GetComponent<Collider>() != null).ToList();
            for (int a = 0; a < bodies.Count; a++)
            {
                for (int b = a + 1; b < bodies.Count; b++)
                {
                    var pair = (bodies[a], bodies[b]);
                    if (bodies[a].GetComponent<NavMeshAgent>() == null && bodies[b].GetComponent<NavMeshAgent>() == null)
                    {
                        continue;
                    }
                    if ((bodies[a].transform.position - bodies[b].transform.position).magnitude >= Reach)
                    {
                        contacts.Remove(pair);
                    }
                    else if (contacts.Add(pair) && !bodies[a].destroyed && !bodies[b].destroyed)
                    {
                        Meet(bodies[a], bodies[b]);
                    }
                }
            }
            Input.lastButtons = new HashSet<int>(Input.heldButtons);
        }

        static void Meet(GameObject a, GameObject b)
        {
            Collider first = a.GetComponent<Collider>(), second = b.GetComponent<Collider>();
            if (first.isTrigger || second.isTrigger)
            {
                a.SendMessage("OnTriggerEnter", second);
                b.SendMessage("OnTriggerEnter", first);
            }
            else
            {
                a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
                b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
            }
        }

        // Runs a coroutine to its next yield; a destroyed owner ends it.
        internal static void Resume(Routine routine)
        {
            if (!routine.owner.gameObject.destroyed && routine.steps.MoveNext())
            {
                routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
                routines.Add(routine);
            }
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public float wait;
    }
}
