namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Lets many changes be grouped so observers get one Reloaded notice instead of one per item.
	/// </summary>
	public interface IObservableCollection
	{
		/// <summary>
		/// Each BeginReload must be paired with EndReload or observers may keep waiting for the
		/// reload to finish.
		/// </summary>
		void BeginReload();
		void EndReload();

		/// <summary>
		/// An item of the collection reports a change of one of its properties.
		/// </summary>
		void RaiseItemPropertyUpdatedEvent(ItemPropertyUpdatedEventArgs args);
	}
}
