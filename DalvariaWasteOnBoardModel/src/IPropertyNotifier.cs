/*
 * Lets an item be tied to its collection and report property changes with their old values.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public interface IPropertyNotifier
	{
		void SetCollection(IObservableCollection collection);

		IObservableCollection GetCollection();

		void OnPropertyUpdated(string propName, object oldValue);
	}
}
