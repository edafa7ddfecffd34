namespace Dalvaria.WasteOnBoard.Model.Features
{
	/// <summary>
	/// Writes documents to device storage. It returns a string for the saved file.
	/// </summary>
	public interface IDocumentSaver : IFeature
	{
		string SaveDocumentOnDisk(DocumentType documentType, byte[] data, string path, string fileName, DocumentType kind);
		/// <summary>
		/// File extension to use for a given document kind.
		/// </summary>
		string ExtentionOfKind(DocumentType kind);
		
		/// <summary>
		/// If platform supports it, we can enable/disable menu items.
		/// </summary>
		void EnableDownloading(bool enable);
	}
}
