/*
 * Records one search transaction: a request or response XML element with its index, fare-query
 * flags, account code, time stamps and any error element. One constructor seeds a record from a
 * single element with fixed defaults. The other carries an earlier record's flags over to a new
 * request. Three private readers take the first matching element at any depth inside Request and
 * turn its text into a fare decision, an account code or a net-fare flag.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class Transaction
    {
        public int Index { get; set; }
        public bool AceptPrivateFares { get; set; }
        public bool AceptPublishedFares { get; set; }
        public string AccountCode { get; set; }
        public bool QueryNetFares { get; set; }
        public bool QueryTourPtc { get; set; }
        public bool QueryOriginal { get; set; }
        public bool QueryLcc { get; set; }
        public bool UsedCache { get; set; }
        public bool FareFamilyApply { get; set; }
        /// <summary>
        /// Neither constructor sets the four time stamps, so they read as DateTime.MinValue until
        /// assigned.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime StartParseTime { get; set; }
        public DateTime EndParseTime { get; set; }
        public XElement Error { get; set; }
        public XElement Request { get; set; }
        public XElement Response { get; set; }

        /// <summary>
        /// Leaves every flag false, AccountCode null and all elements null, unlike the indexed
        /// constructor, which fills in defaults.
        /// </summary>
        public Transaction() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Transaction" /> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="xmlTransactionValue">The XML transaction value.</param>
        /// <param name="isRequest">if set to <c>true</c> [is request].</param>
        public Transaction(int index, XElement xmlTransactionValue, bool isRequest)
        {
            try
            {
                Index = index;
                // The element goes to Request when isRequest is true and to Response otherwise.
                // The private readers use only Request, so they need a request record.
                if (isRequest)
                    Request = xmlTransactionValue;
                else
                    Response = xmlTransactionValue;

                AceptPrivateFares = false;
                AceptPublishedFares = false;
                AccountCode = string.Empty;
                QueryNetFares = false;
                QueryTourPtc = false;
                QueryOriginal = false;
                // QueryLcc is the only flag that starts true; AccountCode starts empty rather than
                // null.
                QueryLcc = true;
                UsedCache = false;
                FareFamilyApply = false;
            }
            catch (ArgumentNullException e)
            {
                // Each catch rethrows the same exception object, so callers see the original
                // exception type whichever clause matches.
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Transaction" /> class.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="request">The request.</param>
        public Transaction(Transaction transaction, XElement request)
        {
            try
            {
                // A null transaction fails on this first read, and that exception is rethrown like
                // any other.
                Index = transaction.Index;
                Request = request;
                // The fare flags and account code are copied from the earlier record.
                // QueryOriginal is not copied and stays false, UsedCache and FareFamilyApply are
                // reset to false, and Response stays null.
                AceptPrivateFares = transaction.AceptPrivateFares;
                AceptPublishedFares = transaction.AceptPublishedFares;
                AccountCode = transaction.AccountCode;
                QueryNetFares = transaction.QueryNetFares;
                QueryTourPtc = transaction.QueryTourPtc;
                QueryLcc = transaction.QueryLcc;
                UsedCache = false;
                FareFamilyApply = false;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Decides whether the fares of the search are accepted, based on the private and published fare indicators of the request.
        /// </summary>
        /// <param name="searchPrivateFare">if set to <c>true</c> [search private fare].</param>
        /// <returns></returns>
        private bool AcepPrivateFares(bool searchPrivateFare)
        {
            try
            {
                // Descendants searches the whole Request tree, so the first ReqAirVPFs in document
                // order decides; a null Request throws before any test.
                var privateFareIndicators = Request.Descendants("ReqAirVPFs");
                if (privateFareIndicators.Count() > 0)
                {
                    string privateFareValue = privateFareIndicators.FirstOrDefault().Value;
                    // Values compare by exact, case-sensitive Equals, so only "Y" and "N" count;
                    // any other text ends at the final return false.
                    if (privateFareValue.Equals("N"))
                    {
                        // With private fares off in the request, a non-private search is accepted
                        // and a private one is not.
                        return !searchPrivateFare;
                    }

                    if (privateFareValue.Equals("Y"))
                    {
                        // With private fares on, a private search is accepted at once; a
                        // non-private search depends on the published-fare indicator.
                        if (searchPrivateFare)
                        {
                            return true;
                        }

                        // PublishedFaresInd "Y" gives true; "N" or no such element gives false,
                        // and other text falls through to the final false.
                        var publishedFareIndicators = Request.Descendants("PublishedFaresInd");
                        if (publishedFareIndicators.Count() > 0)
                        {
                            string publishedFareValue = publishedFareIndicators.FirstOrDefault().Value;
                            if (publishedFareValue.Equals("Y"))
                            {
                                return true;
                            }
                            if (publishedFareValue.Equals("N"))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // No ReqAirVPFs element behaves like "N": true only for a non-private search.
                    return !searchPrivateFare;
                }
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
            return false;
        }

        /// <summary>
        /// Gets the account code of the request.
        /// </summary>
        /// <returns></returns>
        private string GetAccountCode()
        {
            try
            {
                var accountCodes = Request.Descendants("Acct");
                if (accountCodes.Count() > 0)
                {
                    // The first Acct in document order wins, and its Value joins all its nested
                    // text; with no Acct element the result is an empty string, not null.
                    return accountCodes.FirstOrDefault().Value;
                }
                return string.Empty;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Gets whether the request asks for net fares only.
        /// </summary>
        /// <returns></returns>
        private bool GetNetFares()
        {
            try
            {
                var netFareIndicators = Request.Descendants("NetFaresOnly");
                if (netFareIndicators.Count() > 0)
                {
                    // True only when the first NetFaresOnly reads exactly "Y"; "y", "N", other
                    // text or no element all give false.
                    return netFareIndicators.FirstOrDefault().Value.Equals("Y");
                }
                return false;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
