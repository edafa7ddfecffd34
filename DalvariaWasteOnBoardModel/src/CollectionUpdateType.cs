/*
 * Kinds of change a collection reports: inserted, updated, removed, clearing, reloaded.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum CollectionUpdateType
	{
		Inserted,
		Updated,
		Removed,
		Clearing,
		Reloaded
	}
}
