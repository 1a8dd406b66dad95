/*
 * Pairs a class with a code, a description and a nullable quantity, which the + operator increases
 * in place.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class ClassCode : IClassCode
    {
        /// <summary>
        /// Starts with no class, an empty code and a null quantity, so + leaves Quantity null until
        /// a number is assigned.
        /// </summary>
        public ClassCode()
        {
            Class = null;
            Code = String.Empty;
            Quantity = null;
        }

        public Class Class { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        private ulong? quantity;
        public ulong? Quantity
        {
            get
            {
                return quantity;
            }

            set
            {
                if (value < 0)
                {
                    throw new FormatException("Quantity cannot be negative");
                }
                else
                {
                    quantity = value;
                }
            }
        }

        public static ClassCode operator +(ClassCode classCode, uint n)
        {
            // Uses lifted nullable addition: a null Quantity stays null, and 3 + 2 gives 5. The
            // same instance is changed and returned.
            classCode.Quantity = classCode.Quantity + n;
            return classCode;
        }
    }
}
