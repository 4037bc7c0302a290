// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer interfaces and
// their event data, and the current selection. A test or driver calls a handler as Unity's
// input module would.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right }

		public InputButton button { get; set; }
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	/// <summary>The one event system: it remembers the selected object.</summary>
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		public bool alreadySelecting { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			alreadySelecting = true;
			alreadySelecting = false;
		}
	}
}
