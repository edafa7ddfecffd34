/*
 * Contract for objects that expose their Feature through a read-only Kind.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public interface IFeature
	{
		Feature Kind { get; }
	}
}
