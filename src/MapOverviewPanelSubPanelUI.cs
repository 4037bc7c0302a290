/*
 * Base for map overview sub-panels: InitGame and Open show the GameObject, Close hides it, and
 * Refresh does nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapOverviewPanelSubPanelUI : BaseMonoBehaviour
{
	public virtual void InitGame()
    {
        gameObject.SetActive(true);
    }
    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    public virtual void Refresh()
    {

    }

}
