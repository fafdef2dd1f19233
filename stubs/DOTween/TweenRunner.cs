// Stand-in for DOTween (DG.Tweening): what plays the tweens on the engine's frames. The first
// tween makes an object "[DOTween]" with this component; its Update moves every playing tween on
// by Time.deltaTime, drops a tween whose target was destroyed, and fires OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static readonly List<Tween> playing = new List<Tween>();
        private static TweenRunner instance;

        internal static void Add(Tween t)
        {
            playing.Add(t);
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "[DOTween]";
                instance = go.AddComponent<TweenRunner>();
            }
        }

        internal static void Remove(Tween t)
        {
            playing.Remove(t);
        }

        private void Update()
        {
            if (instance != this)
            {
                return;
            }
            float delta = Time.deltaTime;
            Tween[] now = playing.ToArray();
            foreach (Tween t in now)
            {
                if (t.isNested || !playing.Contains(t))
                {
                    continue;
                }
                if (t.hasTarget && t.target == null)
                {
                    playing.Remove(t);
                    continue;
                }
                bool done;
                try
                {
                    t.elapsed += delta;
                    done = t.Goto(t.elapsed);
                }
                catch (Exception e)
                {
                    playing.Remove(t);
                    Debug.LogException(e);
                    continue;
                }
                if (done)
                {
                    playing.Remove(t);
                    t.FireComplete();
                }
            }
        }
    }
}
