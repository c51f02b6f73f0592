/*
 * Awake goes through the serialized entry list once and schedules each entry's action after its
 * delay. Activate and deactivate use coroutines, destroy uses the engine's delayed Destroy, and
 * reload loads the first loaded scene again. Call entries match no case and do nothing.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public Entries entries = new Entries();


        private void Awake()
        {

            // The coroutines run on this component, so disabling or destroying this object before
            // a delay ends stops the pending activations, deactivations and reloads.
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
                        // The engine handles this delay itself, so it does not depend on this
                        // object staying alive.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        // reload the level from the start:
        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // GetSceneAt(0) is the first scene currently loaded, not build index 0.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
        }
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }

        [Serializable]
        public class Entry
        {
            public GameObject target;                   // the game object to target
            public Action action;                       // the action to perform
            public float delay;                         // the delay before performing it
        }


        [Serializable]
        public class Entries
        {
            public Entry[] entries;                     // The colleciton of entries
        }
    }
}
