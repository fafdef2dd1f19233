using System;
using UnityEngine;
using UnityEngine.Events;

namespace GarleVex
{
    /// <summary>
    /// The plant-upgrade research row. It is a research row (ReseLineUIElement) under the names the
    /// upgrade screen calls; every U-suffixed member forwards to the row's own logic.
    /// </summary>
    public class PlantElement : ReseLineUIElement
    {
        /// <summary>
        /// Same event as CompleteEvent: raised after the complete button's handler has run.
        /// </summary>
        public event UnityAction CompleteEventU
        {
            add { CompleteEvent += value; }
            remove { CompleteEvent -= value; }
        }

        public void SetNewElementUpG(string name, Sprite icon, string overview, int time, int money, UnityAction start, UnityAction running, UnityAction complete)
        {
            SetNewElement(name, icon, overview, time, money, start, running, complete);
        }

        public void SetRunningElementUpG(string name, Sprite icon, string overview, DateTime overTime, UnityAction running, UnityAction complete)
        {
            SetRunningElement(name, icon, overview, overTime, running, complete);
        }

        public void SetCompleteElementUpG(string name, Sprite icon, string overview, UnityAction complete)
        {
            SetCompleteElement(name, icon, overview, complete);
        }

        public void CompleteInnediatelyU()
        {
            CompleteImmediately();
        }
    }
}
