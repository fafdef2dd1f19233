/*
 * Base view that records each panel it opens so that CloseAllPanel can hide them together.
 * OpenPanel also gives every panel a SimpleButton whose click hides it. The list exists only after
 * Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;
using GaltaZa;
using UnityEngine.UI;

public class Base_View_PanelBeincluded : Base_View
{
    protected List<GameObject> Panels;
    protected virtual void Awake()
    {
        Panels = new List<GameObject>();
    }

    protected void CloseAllPanel()
    {
        foreach (var panel in Panels)
        {
            panel.SetActive(false);
        }
    }

    protected void OpenPanel(GameObject panel)
    {
        // Nothing is deduplicated: opening the same panel twice lists it twice and adds a second
        // hide listener.
        Panels.Add(panel);
        panel.SetActive(true);
        var cancelButton = panel.GetComponent<SimpleButton>();
        if (cancelButton == null)
        {
            Debug.LogWarning(panel.name + " UI not be found BGButton Component.");
            cancelButton = panel.AddComponent<SimpleButton>();
        }
        cancelButton.onClick.AddListener(() =>
        {
            panel.SetActive(false);
        });
    }
}
