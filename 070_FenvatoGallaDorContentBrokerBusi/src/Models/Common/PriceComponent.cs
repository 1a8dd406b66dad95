/*
 * Extends Price with a code, a type, a quantity of passengers of the same type, and lists of
 * passenger, train segment and journey reference RPHs. Code and Type are trimmed on assignment and
 * start empty, while the three RPH lists start null until set. Amount and currency come from
 * Price, so its currency rule and FormatException apply here too.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PriceComponent : Price, IPriceComponent
    {
        private string code;
        private IList<string> passengerRPHList;
        private IList<string> trainSegmentRPHList;
        private uint quantity;
        private string type;
        private IList<string> journeyRefNumberRPHList;

        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public PriceComponent()
        {
            // Price's parameterless constructor runs first, giving amount 0 in EUR; quantity stays
            // 0 here, unlike the other constructor's default of 1.
            code = string.Empty;
            type = string.Empty;

            quantity = 0;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="quantity">number of passenger of the same type</param>
        /// <param name="currency"></param>
        public PriceComponent(float amount, uint quantity = 1, string currency = DefaultCurrency)
            : base(amount, currency)
        {
            code = string.Empty;
            type = string.Empty;

            // Example: new PriceComponent(25f) gives 25 EUR with quantity 1, and new
            // PriceComponent(25f, 2, "usd") gives 25 USD with quantity 2.
            this.quantity = quantity;
        }

        #endregion constructor

        #region IPriceComponent Members

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                // A null code is stored as null; anything else loses surrounding whitespace, so "
                // A1 " becomes "A1".
                if (value != null)
                {
                    value = value.Trim();
                }
                this.code = value;
            }
        }

        /// <summary>
        /// Neither constructor creates this list, so it reads null until one is assigned.
        /// </summary>
        public IList<string> PassengerRPHList
        {
            get
            {
                return this.passengerRPHList;
            }
            set
            {
                this.passengerRPHList = value;
            }
        }

        public IList<string> TrainSegmentRPHList
        {
            get
            {
                return this.trainSegmentRPHList;
            }
            set
            {
                this.trainSegmentRPHList = value;
            }
        }

        public IList<string> JourneyRefNumberRPHList
        {
            get
            {
                return this.journeyRefNumberRPHList;
            }
            set
            {
                this.journeyRefNumberRPHList = value;
            }
        }

        /// <summary>
        /// Being a uint, the lowest value is zero; it is not multiplied into Amount anywhere here.
        /// </summary>
        public uint Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                if (value < 0)
                {
                    throw new FormatException("quantity can not be negative.");
                }
                this.quantity = value;
            }
        }

        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                // Same trimming rule as Code.
                if (value != null)
                {
                    value = value.Trim();
                }
                this.type = value;
            }
        }

        #endregion IPriceComponent Members
    }
}
