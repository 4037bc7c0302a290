/*
 * A cliff-type panel whose Activate only shows it; its enable, disable and type-change handlers
 * are empty, so the dropdown changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioCliffsPanel : DraggablePanel
{
    public Dropdown typeDrp;

    private List<CliffInfo> cliffs;

    public void Activate()
    {
        base.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void OnTypeChanged(int value)
    {
    }
}
