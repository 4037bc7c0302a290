/// <summary>
/// A part of the entity info panel. Open shows it and listens to what it shows; Close stops
/// listening and hides it; Refresh redraws it.
/// </summary>
public abstract class EntitySubInfoUI : BaseMonoBehaviour
{
	//---------------------------------------------------------------------------------------------------
	public void Open()
	{
		gameObject.SetActive(true);
		AddListeners();
	}

	//---------------------------------------------------------------------------------------------------
	public virtual void Close()
	{
		RemoveListeners();
		gameObject.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------------
	public abstract void Refresh();

	//---------------------------------------------------------------------------------------------------
	protected virtual void AddListeners()
	{
	}

	//---------------------------------------------------------------------------------------------------
	protected virtual void RemoveListeners()
	{
	}
}
