/*
 * Holds one booking-file reminder: when it is due, which queue number and category it goes to, a
 * PCC and a remark, plus a Number that only code inside the assembly can set. Equality and hashing
 * both cover all six values, so two reminders are equal only when every field matches, including
 * Number, which the public constructor leaves at 0.
 */
using System;

namespace Fenvato.TravelData
{
    public class BookingFileReminder : IEquatable<BookingFileReminder>
    {
        public BookingFileReminder(DateTime actionDateTime, int queueNumber, string queueCategory, string pcc, string remark)
        {
            ActionDateTime = actionDateTime;
            QueueNumber = queueNumber;
            QueueCategory = queueCategory;
            Pcc = pcc;
            Remark = remark;
        }

        /// <summary>
        /// Leaves every property at its default so assembly code can fill them one by one,
        /// including Number.
        /// </summary>
        internal BookingFileReminder()
        {
        }

        public int Number { get; internal set; }

        public DateTime ActionDateTime { get; set; }

        public int QueueNumber { get; set; }

        public string QueueCategory { get; set; }

        public string Pcc { get; set; }

        public string Remark { get; set; }

        public bool Equals(BookingFileReminder other)
        {
            if (other == null)
            {
                return false;
            }

            // Strings compare by value with ==, so two reminders whose Remark, Pcc or
            // QueueCategory are both null still count as equal.
            return other.ActionDateTime == ActionDateTime
                   && other.Number == Number
                   && other.Pcc == Pcc
                   && other.QueueCategory == QueueCategory
                   && other.QueueNumber == QueueNumber
                   && other.Remark == Remark;
        }

        /// <summary>
        /// GetHashCode is overridden below, so equal reminders hash the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BookingFileReminder;
            if (other == null)
            {
                return this == obj;
            }
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap on overflow instead of throwing; each null
            // string adds 0, which keeps the hash consistent with Equals treating two nulls as
            // equal.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + ActionDateTime.GetHashCode();
                hash = hash * 31 + Number;
                hash = hash * 31 + (Pcc != null ? Pcc.GetHashCode() : 0);
                hash = hash * 31 + (QueueCategory != null ? QueueCategory.GetHashCode() : 0);
                hash = hash * 31 + QueueNumber;
                hash = hash * 31 + (Remark != null ? Remark.GetHashCode() : 0);
                return hash;
            }
        }
    }
}
