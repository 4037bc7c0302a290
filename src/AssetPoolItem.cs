using UnityEngine;

/// <summary>
/// A pooled row or widget: Activate parents and shows it, Deactivate hides it and returns it to
/// the AssetPoolManager.
/// </summary>
public class AssetPoolItem : BaseMonoBehaviour
{
	bool isActive;

	//---------------------------------------------------------------------------------------------------
	public void Activate(Transform parent, bool worldPositionStays = false)
	{
		transform.SetParent(parent, worldPositionStays);
		isActive = true;
		gameObject.SetActive(true);
		Activate();
	}

	//---------------------------------------------------------------------------------------------------
	public virtual void Activate()
	{
	}

	//---------------------------------------------------------------------------------------------------
	public virtual void Deactivate()
	{
		if (!isActive) return;
		isActive = false;
		gameObject.SetActive(false);
		ResourceSingleton<AssetPoolManager>.Instance.Return(this);
	}
}
