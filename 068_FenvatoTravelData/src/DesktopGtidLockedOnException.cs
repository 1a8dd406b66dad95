/*
 * Exception type with the usual constructor set, including the protected serialization
 * constructor; it adds no state of its own.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Fenvato.TravelData
{
	[Serializable]
	public class DesktopGtidLockedOnException : Exception
	{
        public DesktopGtidLockedOnException()
		{
		}
        public DesktopGtidLockedOnException(string message)
            : base(message)
		{
		}
        public DesktopGtidLockedOnException(string message, Exception inner)
            : base(message, inner)
		{
		}
		protected DesktopGtidLockedOnException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Only delegates to the base class; the attribute requires callers to hold serialization
		/// formatter permission.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            base.GetObjectData(info, context);
		}
	}
}
