// Stand-in for Unity's UI widgets (UnityEngine.UI). They keep their state and fire their events;
// nothing is drawn. StandIn.Screen prints labels, toggles and interactable buttons.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		float m_FillAmount = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Max(0f, Mathf.Min(1f, value)); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";

		internal override string Describe() => "\"" + text + "\"";
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		internal override string Describe() => interactable ? "(button)" : null;
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_IsOn;
		ToggleGroup m_Group;

		public ToggleEvent onValueChanged { get; } = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.toggles.Remove(this);
				m_Group = value;
				if (m_Group != null)
				{
					m_Group.toggles.Add(this);
					if (m_IsOn) m_Group.NotifyToggleOn(this, true);
				}
			}
		}

		public void SetIsOnWithoutNotify(bool value)
		{
			Set(value, false);
		}

		/// <summary>
		/// Here the only toggle that is on in a group can be turned off, and the group is told even
		/// when it is disabled; in Unity a group that doesn't allow switch-off keeps that toggle
		/// on, and only an active, enabled group is told.
		/// </summary>
		void Set(bool value, bool notify)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (value && m_Group != null) m_Group.NotifyToggleOn(this, notify);
			if (notify) onValueChanged.Invoke(value);
		}

		internal override string Describe() => m_IsOn ? "[x]" : "[ ]";
	}

	/// <summary>Turning one toggle of the group on turns the others off.</summary>
	public class ToggleGroup : Behaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();

		internal void NotifyToggleOn(Toggle toggle, bool notify)
		{
			foreach (var other in toggles.ToArray())
			{
				if (other == toggle || !other.isOn) continue;
				if (notify) other.isOn = false;
				else other.SetIsOnWithoutNotify(false);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_MinValue;
		float m_MaxValue = 1f;
		float m_Value;

		public SliderEvent onValueChanged { get; } = new SliderEvent();

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; this.value = m_Value; }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; this.value = m_Value; }
		}

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Max(m_MinValue, Mathf.Min(m_MaxValue, value));
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Dropdown : Selectable
	{
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}

	public class LayoutElement : Behaviour
	{
		public float minWidth { get; set; }
		public float minHeight { get; set; }
	}

	public class GridLayoutGroup : Behaviour
	{
		public enum Constraint { Flexible, FixedColumnCount }

		public Constraint constraint { get; set; }
		public int constraintCount { get; set; }
	}
}
