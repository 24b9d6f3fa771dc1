// Stand-in for Unity's EventSystems EventTrigger and BaseEventData and Events' UnityEvent: keep listeners and call them when invoked.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener (UnityAction<T0> call)
		{
			calls += call;
		}

		public void Invoke (T0 arg0)
		{
			if (calls != null)
				calls (arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4
	}

	public class BaseEventData
	{
		public GameObject selectedObject { get; set; }
	}

	/// <summary>
	/// The class itself never invokes its entries, while Unity's EventTrigger calls the matching
	/// ones as pointer events reach it.
	/// </summary>
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : Events.UnityEvent<BaseEventData>
		{
		}

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent ();
		}

		List<Entry> entries;

		public List<Entry> triggers {
			get {
				if (entries == null)
					entries = new List<Entry> ();
				return entries;
			}
			set { entries = value; }
		}
	}
}
