/*
 * Exception for a signed-out or expired session. SignInErrorMessage is ready-made text for
 * callers, since no constructor here uses it.
 */
using System;

namespace Fenvato.Core.Exceptions
{
	public class SignedOffException : Exception
	{
		public const string SignInErrorMessage ="YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN";

		public SignedOffException(): base()
		{

		}

		public SignedOffException(string message) : base(message)
		{ }

		public SignedOffException(string message, Exception inner) : base(message, inner)
		{ }
	}
}
