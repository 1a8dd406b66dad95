/*
 * Defines an exception that can carry a CommandResponse besides the usual message and
 * inner-exception constructors.
 */
using System;
using Fenvato.Controls.Models.Terminal;

namespace Fenvato.Controls.Exceptions
{
    public class SelectHotelByLineNumberFailedException : Exception
    {
        public CommandResponse Response { get; private set; }

        public SelectHotelByLineNumberFailedException() { }
        /// <summary>
        /// Only this constructor sets Response; the other constructors leave it at its default, and
        /// this one sets no message of its own.
        /// </summary>
        public SelectHotelByLineNumberFailedException(CommandResponse response)
        {
            Response = response;
        }

        public SelectHotelByLineNumberFailedException(string message) : base(message) { }
        public SelectHotelByLineNumberFailedException(string message, Exception inner) : base(message, inner) { }
    }
}
