using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Singleton class that represents a list of all discount and loyalty cards loaded from a CSV file.
    /// </summary>
    public class DiscountLoyaltyCardList
    {
        ///
        /// A volatile variable holds a non-serialized value. Because it’s 
        /// volatile there is none of the structure sharing issues that are 
        /// common in programs that contain mutable shared values 
        private static volatile DiscountLoyaltyCardList instance;
        /// <summary>
        /// Serializes construction of the shared instance in Instance.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Filled once per instance. A restart replaces the whole object rather than reloading this
        /// list.
        /// </summary>
        private List<DiscountLoyaltyCardModel> queryableDiscountLoyaltyCardList;

        /// <summary>
        /// Gets or sets loyalty colletction of card list.
        /// </summary>
        public List<DiscountLoyaltyCardModel> CardListMappedWithVendorCodes { get; set; }

        /// <summary>
        /// Private, so instances are created only through Instance, which reads the CSV on every
        /// creation.
        /// </summary>
        private DiscountLoyaltyCardList()
        {
            queryableDiscountLoyaltyCardList = new List<DiscountLoyaltyCardModel>();
            FillDiscountLoyaltyCardFromCSV(queryableDiscountLoyaltyCardList);
        }

        /// <summary>
        /// Gets or sets a value indicating whether re start instance.
        /// </summary>
        public static bool ReStartInstance { get; set; }

        /// <summary>
        /// Gets a DiscountLoyaltyCardList instance
        /// </summary>
        public static DiscountLoyaltyCardList Instance
        {
            // Setting ReStartInstance makes the next read rebuild the list from the file and clear
            // the flag.
            get
            {
                //This double locking mechanism is to avoid performance issue with the locking mechanism, once the instance is initiated will avoid unwanted locks.
                if (instance == null || ReStartInstance)
                {
                    lock (padlock)
                    {
                        // Checked again inside the lock so that threads which waited do not each
                        // rebuild the instance.
                        if (instance == null || ReStartInstance)
                        {
                            instance = new DiscountLoyaltyCardList();
                            // The flag is cleared only after a successful build. If the CSV read
                            // throws, the flag stays set and the next call tries again.
                            ReStartInstance = false;
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets list of loyalty cards
        /// </summary>
        public List<DiscountLoyaltyCardModel> CardList
        {
            get
            {
                return queryableDiscountLoyaltyCardList;
            }
        }

        private void FillDiscountLoyaltyCardFromCSV(List<DiscountLoyaltyCardModel> cardList)
        {
            const string SncfBeneDiscountCSV = "SNCFBeneDiscount.csv";
            string csvFilePath = Path.Combine("ConfigurationFiles", "RailConfigurationFiles", SncfBeneDiscountCSV);
            // The path is relative to the application base directory. A missing file makes the
            // first access to Instance throw.
            StreamReader sr = new StreamReader(File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + csvFilePath));

            // Skipping CSV file header from SNCFBeneDiscount.csv File
            if (!sr.EndOfStream)
            {
                // The first line is a header and is discarded. An empty file gives an empty list.
                sr.ReadLine();
            }

            while (!sr.EndOfStream)
            {
                var cardDetail = new DiscountLoyaltyCardModel();

                // Fields are separated by ';'. Column 1 is never read, and a row with fewer than
                // seven fields throws IndexOutOfRangeException.
                string[] cardInfo = sr.ReadLine().Split(';');
                cardDetail.Vendor = cardInfo[0];
                cardDetail.DiscountCode = string.IsNullOrEmpty(cardInfo[2]) ? string.Empty : cardInfo[2];
                // A literal ';' inside the name is written as "||" in the file, then the name is
                // XML-decoded, so "A || B &amp; C" becomes "A ; B & C".
                cardDetail.DiscountName = string.IsNullOrEmpty(cardInfo[3]) ? string.Empty : XmlDecode(cardInfo[3].Replace("||", ";"));

                // Unknown or empty types fall back to Discount.
                switch (cardInfo[4].ToUpperInvariant())
                {
                    case "DISCOUNT":
                        cardDetail.CardType = DiscountLoyaltyCardType.Discount;
                        break;
                    case "CORPORATE":
                        cardDetail.CardType = DiscountLoyaltyCardType.Corporate;
                        break;
                    case "LOYALTY":
                        cardDetail.CardType = DiscountLoyaltyCardType.Loyalty;
                        break;
                    default:
                        cardDetail.CardType = DiscountLoyaltyCardType.Discount;
                        break;
                }

                // Only "yes", in any case, counts as required. Any other value is false.
                cardDetail.CardNumberRequired = cardInfo[5].Equals("yes", System.StringComparison.InvariantCultureIgnoreCase);
                // PTCs are comma separated and trimmed, so "ADT, CHD" gives ["ADT","CHD"]. An
                // empty cell gives one empty entry.
                cardDetail.PTCAllowed = cardInfo[6].Split(',').ToList().Select(x => x.Trim()).ToList();

                cardList.Add(cardDetail); 
            }

            sr.Close();
            sr = null;
        }

        /// <summary>
        /// Decodes a decoded string that is returned from an Xml query.
        /// Encoded string may contains: space, less than, greater than, and ampersand. 
        /// </summary>
        /// <param name="value">
        /// String to decode.
        /// </param>
        /// <returns>
        /// Decoded string.
        /// </returns>
        public static string XmlDecode(string value)
        {
            // The value is wrapped in a root element so entities can be resolved. Text that is not
            // well-formed XML, such as a bare '&' or '<', throws XmlException.
            var doc = new XmlDocument();
            doc.LoadXml("<root>" + value + "</root>");
            return doc.InnerText;
        }
    }
}
