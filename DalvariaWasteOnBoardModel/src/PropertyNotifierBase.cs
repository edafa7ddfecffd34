using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Property setters of an item that reports its changes: the item's own OnPropertyUpdated runs
	/// first, then the collection holding the item raises ItemPropertyUpdated.
	/// </summary>
	[Serializable]
	public abstract class PropertyNotifierBase
	{
		/// <summary>
		/// Raised before a guarded property is written; a handler may cancel the write.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CancellableEventArgs> PropertyUpdating;

		/// <summary>
		/// Writes the value and reports the change, unless the value is already held. True when it
		/// was written. Without a name, the name of the calling property is used.
		/// </summary>
		protected bool IPropEqualCheck<T>(ref T field, T value, [CallerMemberName] string propName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;

			IPropUpdateExt(ref field, value, propName);
			return true;
		}

		protected bool IPropEqualCheckExt<T>(ref T field, T value, string propName)
		{
			return IPropEqualCheck(ref field, value, propName);
		}

		protected bool IPropEqualCheckUpdateExt<T>(ref T field, T value, string propName)
		{
			return IPropEqualCheck(ref field, value, propName);
		}

		/// <summary>
		/// Writes the value and reports the change even when the value is already held.
		/// </summary>
		protected void IPropUpdateExt<T>(ref T field, T value, string propName)
		{
			object oldValue = field;
			field = value;
			Report(propName, oldValue, new ItemPropertyUpdatedEventArgs((IPropertyNotifier)this, propName, oldValue));
		}

		/// <summary>
		/// Reports a change of a property whose value is worked out from others.
		/// </summary>
		protected void IPropUpdated(string propName)
		{
			Report(propName, null, new ItemPropertyUpdatedEventArgs((IPropertyNotifier)this, propName));
		}

		/// <summary>
		/// False when a PropertyUpdating handler cancels the write.
		/// </summary>
		protected bool OnPropPreEvent(string propName)
		{
			var handler = PropertyUpdating;
			if (handler == null)
				return true;

			var args = new CancellableEventArgs();
			handler(this, args);
			return !args.Cancel;
		}

		protected void OnPropPostEvent(string propName)
		{
			IPropUpdated(propName);
		}

		void Report(string propName, object oldValue, ItemPropertyUpdatedEventArgs args)
		{
			var item = (IPropertyNotifier)this;
			item.OnPropertyUpdated(propName, oldValue);

			var collection = item.GetCollection();
			if (collection != null)
				collection.RaiseItemPropertyUpdatedEvent(args);
		}
	}
}
