/*
 * Transport documents shown: None (0), route detail, order documents, or all route documents.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum TransportDocumentDisplay
	{
		None,
		RouteDetailOnly,
		OrderDocumentsOnly,
		AllRouteDocuments,
	}
}
