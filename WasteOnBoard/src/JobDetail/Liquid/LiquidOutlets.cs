using Foundation;

namespace WasteOnBoard.JobDetail.Liquid
{
	/// <summary>
	/// Outlet release shared by the liquid-waste sections.
	/// </summary>
	static class LiquidOutlets
	{
		/// <summary>Disposes each outlet that was connected; unconnected (null) outlets are skipped.</summary>
		public static void DisposeOutlets(params NSObject[] outlets)
		{
			foreach (var outlet in outlets)
			{
				if (outlet != null)
					outlet.Dispose();
			}
		}
	}
}
