/*
 * Exception for operations the library rejects. As a CimLibException, it is also caught by
 * handlers for the base type.
 */
using System;

namespace BraneLia.CimLib
{
	public class CimLibInvalidOperationException : CimLibException
	{
		public CimLibInvalidOperationException()
		{
		}

		public CimLibInvalidOperationException(string message)
			: base(message)
		{
		}

		public CimLibInvalidOperationException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
