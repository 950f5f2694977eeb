// Stand-in for Unity's uGUI (UnityEngine.UI), its events (UnityEngine.Events) and the pointer
// interfaces of UnityEngine.EventSystems. Nothing is drawn: a host reads Text.text and invokes
// Button.onClick or the pointer handlers the way the EventSystem would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> m_listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in m_listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
		{
		}

		[NonSerialized]
		private ButtonClickedEvent m_onClick;

		public ButtonClickedEvent onClick
		{
			get { return m_onClick ?? (m_onClick = new ButtonClickedEvent()); }
		}
	}
}
