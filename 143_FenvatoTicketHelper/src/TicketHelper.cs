/*
 * Declares two enums: Action with two values and FareType with four.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Fenvato.GDTools;

namespace Fenvato.TicketHelper
{
    public enum Action
    {
        CancelRefund, VoidExchange
    }

    public enum FareType
    {
        /// <summary>
        /// None is first, so it equals zero and is the default FareType.
        /// </summary>
        None, UpdateExisting, UseExistingFareAsTemplate, FareBasis
    }
}
