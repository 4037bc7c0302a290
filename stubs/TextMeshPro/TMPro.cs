// Stand-in for TextMeshPro (TMPro): labels and input fields that keep their text; nothing is
// drawn. StandIn.Screen prints their text.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		public string text { get; set; } = "";

		internal override string Describe() => "\"" + text + "\"";
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TMP_InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		string m_Text = "";

		public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value) return;
				m_Text = value;
				onValueChanged.Invoke(value);
			}
		}

		public void Select()
		{
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		internal override string Describe() => "[" + m_Text + "]";
	}
}
