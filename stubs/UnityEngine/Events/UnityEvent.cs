// Stand-in for the Unity engine: UnityEngine.Events (UnityAction delegates and UnityEvent listener lists).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	[System.Serializable]
	public abstract class UnityEventBase
	{
		// Listeners added from code, called in the order they were added; a copy of the event starts without them.
		[System.NonSerialized] List<System.Delegate> m_Calls = new List<System.Delegate>();

		List<System.Delegate> calls { get { if (m_Calls == null) m_Calls = new List<System.Delegate>(); return m_Calls; } }

		protected void Add(System.Delegate call)
		{
			if (call != null)
				calls.Add(call);
		}

		protected void Remove(System.Delegate call)
		{
			calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		// A copy, so a listener may add or remove listeners while the event runs.
		protected System.Delegate[] Calls()
		{
			return calls.ToArray();
		}
	}

	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke()
		{
			foreach (var call in Calls())
				((UnityAction)call)();
		}
	}

	[System.Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0)
		{
			foreach (var call in Calls())
				((UnityAction<T0>)call)(arg0);
		}
	}

	[System.Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (var call in Calls())
				((UnityAction<T0, T1>)call)(arg0, arg1);
		}
	}
}
