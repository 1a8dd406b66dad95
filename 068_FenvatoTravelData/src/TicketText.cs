using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains ticket text information.
    /// </summary>
    public sealed class TicketText : IEquatable<TicketText>
    {
        /// <summary>
        /// Empty constructor to initialize internal collection.
        /// </summary>
        public TicketText()
        {
            // IFTData starts empty and not null, so two freshly built instances compare equal.
            IFTData = new List<string>();
        }

        /// <summary>
        /// 30-character summary string.
        /// </summary>
        public string TextType { get; set; }

        /// <summary>
        /// The information type.
        /// </summary>
        public string InformationType { get; set; }

        /// <summary>
        /// The text status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Contains various attributes of the air travel.
        /// </summary>
        public List<string> IFTData { get; set; }

        /// <summary>
        /// Determines if two ticket texts are equal.
        /// </summary>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public bool Equals(TicketText other)
        {
            if (other == null)
            {
                return false;
            }

            // The comparison starts as equal and changes only when the two lists differ in
            // nullness or in content.
            bool iftDataEqual = true;
            // A null list and an empty list are treated as different. SequenceEqual also requires
            // the same order, so ["A","B"] does not equal ["B","A"].
            if (IFTData != null)
            {
                // Need this to be able to compare empty collections instead of just nulls.
                if (other.IFTData == null || (other.IFTData != null
                    && !IFTData.SequenceEqual(other.IFTData)))
                {
                    iftDataEqual = false;
                }
            }
            else if (other.IFTData != null)
            {
                // This list is null while the other one is not, so the two instances are not
                // equal.
                iftDataEqual = false;
            }

            // The text fields and the list result must all match for the two instances to be
            // equal.
            return other.TextType == TextType && other.InformationType == InformationType
                && other.Status == Status && iftDataEqual;
        }

        /// <summary>
        /// Determines if two objects are the same.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // If the cast fails then go straight to the simple reference check to prevent
            // the chance of a stack overflow.
            TicketText ticketText = obj as TicketText;
            // A null argument or another type falls back to reference equality.
            if (ticketText == null)
            {
                return object.ReferenceEquals(this, obj);
            }

            return Equals(ticketText);
        }
    }
}
