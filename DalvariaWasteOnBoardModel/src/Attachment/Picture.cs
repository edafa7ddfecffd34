using System;

namespace Dalvaria.WasteOnBoard.Model.Attachment
{
	///<summary>
	///Describes a picture taken for a docket
	///</summary>
	[Serializable]
	public class Picture
	{
		/// <summary>
		/// Path to the image on the device; the coordinates record where the picture was taken.
		/// </summary>
		public string LocalFilename;

		/// <summary>
		/// Title the driver gave the picture, its content type and the image itself.
		/// </summary>
		public string FileName;
		public string MimeType;
		public byte[] Data;

		/// <summary>
		/// Identifies the picture within its job: the time it was made, in ticks.
		/// </summary>
		public long? Id = DateTime.UtcNow.Ticks;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private double _latitude;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private double _longitude;

		public Picture()
		{
		}

		public double Latitude
		{
			set { _latitude = value; }
		}

		public double Longitude
		{
			set { _longitude = value; }
		}
	}
}
