/*
 * Exception type derived from ApplicationException that adds no fields or properties.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	public class ServerErrorException : ApplicationException
	{
    	static ServerErrorException()
    	{
    	}
	}
}
