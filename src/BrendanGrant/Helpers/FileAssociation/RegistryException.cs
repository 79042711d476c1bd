/*
 * Exception type derived from ApplicationException, offering the usual empty, message-only and
 * message-with-inner-exception constructors.
 */
using System;

namespace BrendanGrant.Helpers.FileAssociation
{
	public class RegistryException : ApplicationException
	{
		public RegistryException() : base() { }
		public RegistryException(string message) : base(message) { }
		public RegistryException(string message, Exception innerException) : base(message, innerException) { }
	}
}
