using System;
using System.Collections.Generic;
using System.Linq;

namespace WasteOnBoard.Helper
{
	/// <summary>
	/// Hands a message to every recipient registered for its type. A recipient is held weakly: once
	/// it is collected its registrations are dropped.
	/// </summary>
	public class KocAgentMessager
	{
		public static KocAgentMessager Instance { get; } = new KocAgentMessager();

		readonly object _syncRoot = new object();
		readonly List<Tuple<WeakReference, Type, Delegate>> _registrations = new List<Tuple<WeakReference, Type, Delegate>>();

		public void Register<T>(object recipient, Action<T> action)
		{
			lock (_syncRoot)
				_registrations.Add(Tuple.Create(new WeakReference(recipient), typeof(T), (Delegate)action));
		}

		/// <summary>
		/// Calls, on the calling thread, each action registered for <typeparamref name="T"/> or a base of it.
		/// </summary>
		public void Send<T>(T message)
		{
			List<Tuple<WeakReference, Type, Delegate>> targets;
			lock (_syncRoot)
			{
				_registrations.RemoveAll(r => !r.Item1.IsAlive);
				targets = _registrations.Where(r => r.Item2.IsAssignableFrom(typeof(T))).ToList();
			}
			foreach (var r in targets)
				r.Item3.DynamicInvoke(message);
		}
	}
}
