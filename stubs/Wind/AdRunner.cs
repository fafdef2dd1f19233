// Stand-in for the Wind ad SDK (Wind.Advertisements): what lets an empty ad end on the next
// frame. The first show makes an object "[Wind]" with this component, and each show's ending runs
// in a coroutine on it after one `yield return null`.
using System;
using System.Collections;
using UnityEngine;

namespace Wind.Advertisements
{
    internal sealed class AdRunner : MonoBehaviour
    {
        private static AdRunner instance;

        internal static void NextFrame(Action action)
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "[Wind]";
                instance = go.AddComponent<AdRunner>();
            }
            instance.StartCoroutine(RunNextFrame(action));
        }

        private static IEnumerator RunNextFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
