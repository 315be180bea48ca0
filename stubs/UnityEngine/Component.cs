// Stand-in for the Unity engine's built-in components: Component, Behaviour, Transform,
// Collider, BoxCollider, Animation and AudioSource. Not the engine; just enough for the game's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Object
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                SetParentSilently(value);
                gameObject.ActivateIfNeeded();
            }
        }

        internal void SetParentSilently(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The first direct child with this name, or null.</summary>
        public Transform Find(string childName)
        {
            return children.Find(c => c.name == childName);
        }
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>There are no animation clips here, so playing one shows nothing.</summary>
    public class Animation : Behaviour
    {
        public bool Play()
        {
            return true;
        }
    }

    /// <summary>The speaker's stand-in: each clip played on an unmuted source is printed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Speak(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Speak(oneShot);
        }

        private void Speak(AudioClip played)
        {
            if (played && !mute) Console.WriteLine("sound: " + played.name);
        }
    }
}
