// Stand-in for the Unity player's frame loop (Unity engine is not served by any registry): the host calls RunFrame;
// it keeps every object, wakes, starts and updates behaviours, runs invokes, coroutines and pending destroys.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        public static event Action BeforeUpdate;
        public static event Action AfterUpdate;

        private class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> allComponents = new List<Component>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroys = new List<Object>();

        public static void RunFrame()
        {
            Time.Advance();
            Raise(BeforeUpdate);
            RunStarts();
            // No FixedUpdate and no physics step run in this stub, unlike Unity, which calls
            // FixedUpdate on a fixed timestep before Update.
            CallRunning("Update");
            RunInvokes();
            RunCoroutines(false);
            Raise(AfterUpdate);
            CallRunning("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        // Destroys every object (OnDisable/OnDestroy run), forgets invokes and coroutines, resets Time and Input.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent is null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            allComponents.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Time.Reset();
            Input.Reset();
        }

        // The app gains or loses focus: OnApplicationFocus(focused), then OnApplicationPause(!focused), to every active MonoBehaviour.
        public static void SetFocus(bool focused)
        {
            SendMessageToAll("OnApplicationFocus", focused);
            SendMessageToAll("OnApplicationPause", !focused);
        }

        // Calls the named method (any visibility) on every MonoBehaviour of every active object.
        private static void SendMessageToAll(string methodName, object value)
        {
            foreach (Component c in allComponents.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed && c.owner.activeInHierarchy)
                {
                    Messages.Call(c, methodName, value);
                }
            }
        }

        private static void Raise(Action handlers)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (Action a in handlers.GetInvocationList())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // Calls the named message on every started, enabled MonoBehaviour of an active object.
        private static void CallRunning(string methodName)
        {
            foreach (Component c in allComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.started && !mb.destroyed && mb.enabled && mb.owner.activeInHierarchy)
                {
                    Messages.Call(mb, methodName, null);
                }
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in allComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.started || mb.destroyed || !mb.awoken || !mb.enabled || !mb.owner.activeInHierarchy)
                    {
                        continue;
                    }
                    mb.started = true;
                    any = true;
                    IEnumerator routine = Messages.CallForResult(mb, "Start", null) as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
        }

        // ---- objects and activation ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            allComponents.Add(c);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return objects.ToArray();
        }

        internal static int RootIndex(GameObject go)
        {
            int i = 0;
            foreach (GameObject o in objects)
            {
                if (o == go)
                {
                    return i;
                }
                if (o.transform.parent is null)
                {
                    i++;
                }
            }
            return 0;
        }

        internal static List<Object> FindActive(Type type, bool firstOnly)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        result.Add(c);
                        if (firstOnly)
                        {
                            return result;
                        }
                    }
                }
            }
            return result;
        }

        // Called after a change that may have made an object (and its tree) active or inactive in the hierarchy.
        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive)
            {
                return;
            }
            // The whole tree is already marked active (activeInHierarchy follows the parents) before any Awake runs.
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go.transform, tree);
            foreach (GameObject o in tree)
            {
                if (now && o.activeInHierarchy)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        Wake(c);
                    }
                }
                else if (!now)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        Disable(c);
                    }
                    foreach (Coroutine co in coroutines)
                    {
                        if (co.owner.owner == o)
                        {
                            co.done = true;
                        }
                    }
                }
            }
        }

        private static void CollectTree(Transform t, List<GameObject> result)
        {
            if (t.gameObject.selfActive || result.Count == 0)
            {
                result.Add(t.gameObject);
                foreach (Transform child in t.children.ToArray())
                {
                    CollectTree(child, result);
                }
            }
        }

        // Awake (once, when first active in the hierarchy), then OnEnable if enabled.
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.owner.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, "Awake", null);
            }
            if (!c.enableNotified && c.IsEnabledForMessages && !c.destroyed && c.owner.activeInHierarchy)
            {
                c.enableNotified = true;
                Messages.Call(c, "OnEnable", null);
            }
        }

        private static void Disable(Component c)
        {
            if (c.enableNotified)
            {
                c.enableNotified = false;
                Messages.Call(c, "OnDisable", null);
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b.owner is null || b.destroyed || !b.awoken || !b.owner.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        private static void RunDestroys()
        {
            Object[] due = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object obj in due)
            {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (obj is not GameObject and not Component)
            {
                // An asset (a texture): it is only marked destroyed.
                obj.destroyed = true;
                return;
            }
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of " + c.name);
                    return;
                }
                EndComponent(c);
                c.owner.components.Remove(c);
                allComponents.Remove(c);
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            CollectAll(go.transform, tree);
            foreach (GameObject o in tree)
            {
                // An object that an OnDestroy moved out of the tree (back to a pool) survives.
                if (o.transform.IsInside(go.transform))
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        EndComponent(c);
                    }
                }
            }
            if (go.transform.parent is not null)
            {
                go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            tree.Clear();
            CollectAll(go.transform, tree);
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                {
                    c.destroyed = true;
                    allComponents.Remove(c);
                }
                objects.Remove(o);
            }
        }

        private static void CollectAll(Transform t, List<GameObject> result)
        {
            result.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray())
            {
                CollectAll(child, result);
            }
        }

        private static void EndComponent(Component c)
        {
            if (c.destroyed || c is Transform)
            {
                return;
            }
            Disable(c);
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == c)
                {
                    co.done = true;
                }
            }
            foreach (InvokeEntry e in invokes)
            {
                if (e.Owner == c)
                {
                    e.Cancelled = true;
                }
            }
            if (c.awoken)
            {
                Messages.Call(c, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (!Messages.Has(owner, method))
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.ScaledTime + time, Rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (e.Owner == owner && (method == null || e.Method == method))
                {
                    e.Cancelled = true;
                }
            }
            invokes.RemoveAll(e => e.Cancelled);
        }

        // Due invokes run on scaled time; an inactive object's invokes wait until it is active again.
        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.Cancelled || e.Due > Time.ScaledTime + 1e-6)
                {
                    continue;
                }
                if (e.Owner.destroyed)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (!e.Owner.owner.activeInHierarchy)
                {
                    continue;
                }
                if (e.Rate >= 0)
                {
                    e.Due = System.Math.Max(e.Due + e.Rate, Time.ScaledTime + (e.Rate > 0 ? 0 : 1e-5));
                }
                else
                {
                    e.Cancelled = true;
                }
                Messages.Call(e.Owner, e.Method, null);
            }
            invokes.RemoveAll(e => e.Cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.owner.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (endOfFrame)
                {
                    if (co.atEndOfFrame)
                    {
                        co.atEndOfFrame = false;
                        Step(co);
                    }
                    continue;
                }
                if (co.atEndOfFrame || co.lastStepFrame == Time.frameCount || co.resumeTime > Time.ScaledTime + 1e-6)
                {
                    continue;
                }
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Runs the coroutine to its next yield and records what it waits for.
        private static void Step(Coroutine co)
        {
            co.resumeTime = 0;
            co.lastStepFrame = Time.frameCount;
            bool moved;
            try
            {
                moved = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
                return;
            }
            if (!moved)
            {
                co.done = true;
                return;
            }
            object y = co.routine.Current;
            // Any other yielded value, including a nested Coroutine, WaitUntil or
            // WaitForSecondsRealtime, resumes the routine on the next frame here, whereas Unity
            // waits for a yielded Coroutine to finish and for such an instruction's condition or
            // real-time delay.
            if (y is WaitForSeconds)
            {
                co.resumeTime = Time.ScaledTime + ((WaitForSeconds)y).seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.atEndOfFrame = true;
            }
        }
    }
}
