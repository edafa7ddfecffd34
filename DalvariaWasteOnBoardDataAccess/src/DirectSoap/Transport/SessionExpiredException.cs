/*
 * An exception with no message or data; its type alone marks the case.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
	class SessionExpiredException : Exception
	{
		public SessionExpiredException()
		{
		}
	}
}
