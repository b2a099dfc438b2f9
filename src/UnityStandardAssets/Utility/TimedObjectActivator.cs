/*
 * Schedules delayed actions from the entries list, all in Awake: activating or deactivating a
 * target, destroying it, or reloading the scene at index 0 of the loaded scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : UnityEngine.MonoBehaviour
    {
        public enum Action { Activate, Deactivate, Destroy, ReloadLevel, Call };

        [System.Serializable]
        public class Entry
        {
            public UnityEngine.GameObject target; // the game object to target
            public Action action; // the action to perform on that object
            public float delay; // the delay in seconds from Awake that the action should be performed
        }

        [System.Serializable]
        public class Entries
        {
            public Entry[] entries;
        }

        public Entries entries = new Entries();


        // Use this for initialization
        private void Awake()
        {
            // Every entry is scheduled at once, so each delay counts from Awake rather than from
            // the previous entry; delays of 2 and 3 fire about 2 and 3 seconds in.
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                case Action.Activate:
                    StartCoroutine(Activate(entry));
                    break;
                case Action.Deactivate:
                    StartCoroutine(Deactivate(entry));
                    break;
                case Action.Destroy:
                    // Destroy takes the delay itself instead of using a coroutine, so it still
                    // runs if this object is deactivated before then.
                    UnityEngine.Object.Destroy(entry.target, entry.delay);
                    break;
                case Action.ReloadLevel:
                    StartCoroutine(ReloadLevel(entry));
                    break;
                }
            }
        }

        private IEnumerator Activate(Entry entry)
        {
            yield return new UnityEngine.WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        private IEnumerator Deactivate(Entry entry)
        {
            yield return new UnityEngine.WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }

        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new UnityEngine.WaitForSeconds(entry.delay);
            // LoadScene by name in single mode replaces all loaded scenes with that first one.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
        }
    }
}
