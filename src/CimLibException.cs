/*
 * Base exception type for the library. Its constructors pass the message and inner exception
 * straight to Exception.
 */
using System;

namespace BraneLia.CimLib
{
	/// <summary>
	/// Use this class to catch or throw exceptions for CimLib assembly.
	/// </summary>
	public class CimLibException : Exception
	{
		public CimLibException()
		{
		}

		public CimLibException(string message)
			: base(message)
		{
		}

		public CimLibException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
