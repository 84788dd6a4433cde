/*
 * Makes a list of tabs behave as a single-choice group. Awake numbers each tab by its list index
 * and subscribes to its selection event, and OnTabSelect deselects every other tab when one
 * becomes selected. tabStates mirrors each tab's state by the same index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using Logger = ZensaRix.Util.Logger;

public class TabGroupMono : MonoBehaviour
{
    public List<TabSelectedMono> groupTabs;
    private Boolean[] tabStates;

    private void Awake()
    {
        if (null == groupTabs || 0 >= groupTabs.Count)
        {
            Logger.LogWarning("No tabs for this group!" + gameObject.name);
            return;
        }

        tabStates = new Boolean[groupTabs.Count];
        for (int i = 0, icount = groupTabs.Count; i < icount; i++)
        {
            // Null entries are skipped but keep their index, so ids still match positions in
            // groupTabs and tabStates.
            if (null == groupTabs[i])
            {
                continue;
            }
            tabStates[i] = false;
            groupTabs[i].onSelected += OnTabSelect;
            groupTabs[i].id = i;
        }
    }

    public void OnTabSelect(Boolean selected, int id)
    {
        // Selecting a tab that is already selected is ignored, but a deselect is always recorded.
        if (selected && selected == tabStates[id])
        {
            return;
        }

        tabStates[id] = selected;

        for (int i = 0, icount = tabStates.Length; i < icount; i++)
        {
            if (i == id)
            {
                continue;
            }
            // Selecting this tab clears the others; deselecting this one leaves them as they are.
            if (selected)
            {
                SelectedTab(false, i);
            }
        }
    }

    private void SelectedTab(bool selected, int id)
    {
        if (selected && selected == tabStates[id])
        {
            return;
        }

        tabStates[id] = selected;
        // SelectedTab is only called with false here, so the early return above never triggers and
        // each other tab is deselected through its own Selected call.
        groupTabs[id].Selected(selected, true, true);
    }
}
