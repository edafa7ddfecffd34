/*
 * Lays out bytes as hex text, eight bytes per line by default. DataProvider also locks on one
 * shared instance to guard its trace files.
 */
using System.Collections.Generic;
using System.Text;

namespace Dalvaria.WasteOnBoard.Util
{
	public class HexTextFormatter
	{
		private int m_ByteePerLine = 8;
		private StringBuilder m_sb;
		private List<byte> m_lastLine;
		private int m_lineCount;
		private int m_totalDataLength;

		public HexTextFormatter()
		{
		}

		public int ColumnCount { get { return m_ByteePerLine; } private set { m_ByteePerLine = value; } }
		public int TotalDataLength { get { return m_totalDataLength; } }

		public void AppendData(byte[] data)
		{
		}

		public int LineWidth
		{
			get
			{
				// Each byte takes three characters, e.g. 8 columns give 24.
				return m_ByteePerLine * 3;
			}
		}
		
		public void Clear()
		{
		}
	}
}
