// Stand-in for the Unity engine's player loop, called by the start (play/) and the tests: Advance
// lets game time pass in fixed frames, Reset begins a clean world. Not part of the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public long frame;
        }

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float every;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static double now;
        private static long frameCount;

        /// <summary>Drops every object, coroutine and Invoke, and sets time back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroys.Clear();
            routines.Clear();
            invokes.Clear();
            now = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
        }

        /// <summary>Lets the given game time pass, one fixed frame after another.</summary>
        public static void Advance(float seconds)
        {
            for (int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime)); frames > 0; frames--) Frame();
        }

        private static void Frame()
        {
            // Every frame lasts exactly 1/60 s scaled by timeScale, unlike Unity, where deltaTime
            // follows the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            frameCount++;
            MonoBehaviour[] behaviours = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour mb in behaviours.Where(Runs).Where(mb => !mb.started).ToArray())
            {
                mb.started = true;
                mb.CallMethod("Start", null);
            }
            foreach (MonoBehaviour mb in behaviours.Where(mb => mb.started && Runs(mb))) mb.CallMethod("Update", null);
            foreach (Routine r in routines.Where(r => r.frame <= frameCount && r.due <= now + 1e-6).ToArray())
            {
                routines.Remove(r);
                if (r.owner) Resume(r);
            }
            foreach (Call c in invokes.Where(c => c.due <= now + 1e-6).ToArray())
            {
                if (c.every < 0) invokes.Remove(c);
                else c.due += c.every;
                if (c.owner) c.owner.CallMethod(c.method, null);
            }
            DestroyPending();
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return mb && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Runs a coroutine up to its next yield and schedules the rest.</summary>
        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.due = r.body.Current is WaitForSeconds wait ? now + wait.seconds : now;
            r.frame = frameCount + 1;
            routines.Add(r);
        }

        private static void DestroyPending()
        {
            foreach (GameObject go in pendingDestroys.OfType<GameObject>().ToArray()) DestroyTree(go);
            pendingDestroys.Clear();
            routines.RemoveAll(r => !r.owner);
            invokes.RemoveAll(c => !c.owner);
        }

        private static void DestroyTree(GameObject go)
        {
            if (!go) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.awoken)) mb.CallMethod("OnDestroy", null);
            go.transform.SetParentSilently(null);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }
    }
}
