/*
 * Sorts the rate access codes of a search into per-category collections and works out which codes
 * to exclude. The constructor fills every collection from ISearchParameters in one pass and then
 * computes the exclusion set from all the lists together. After construction, only
 * RemoveFrequentGuestCodes changes state, trimming the consortium and negotiated sets in place.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hads
{
    public class RateAccessCodesBlock
    {
        private readonly HashSet<string> consortiumCodes;
        private readonly HashSet<string> negotiatedCodes;
        private readonly HashSet<string> fenvatoExclusiveCodes;
        private readonly HashSet<string> otherRateCodes;
        /// <summary>
        /// A list rather than a set, so a master code given twice appears twice.
        /// </summary>
        private readonly List<string> masterCodes;

        private HashSet<string> excludeRateCodes;

        public RateAccessCodesBlock(ISearchParameters searchParameters)
        {
            consortiumCodes = new HashSet<string>();
            negotiatedCodes = new HashSet<string>();
            fenvatoExclusiveCodes = new HashSet<string>();
            otherRateCodes = new HashSet<string>();
            masterCodes = new List<string>();

            // With no parameters, all code collections stay empty and excludeRateCodes is never
            // assigned, so ExcludeRateCodes returns null.
            if (searchParameters == null)
            {
                return;
            }

            searchParameters.ConsortiumCodes?.ForEach(code => consortiumCodes.Add(code.Code));
            searchParameters.FenvatoExclusiveCodes?.ForEach(code => fenvatoExclusiveCodes.Add(code.Code));
            searchParameters.OtherCodes?.ForEach(code => otherRateCodes.Add(code.Code));

            if (searchParameters.NegotiatedCodes != null)
            {
                foreach (var negotiatedCode in searchParameters.NegotiatedCodes)
                {
                    // Negotiated codes are split: master codes go only to masterCodes, and the
                    // rest go to negotiatedCodes, where the set drops duplicates.
                    if (negotiatedCode.IsMasterCode)
                    {
                        masterCodes.Add(negotiatedCode.Code);
                    }
                    else
                    {
                        negotiatedCodes.Add(negotiatedCode.Code);
                    }
                }
            }

            FillExcludeCodes(searchParameters);
        }

        /// <summary>
        /// These properties return the live collections, not copies, so a later
        /// RemoveFrequentGuestCodes changes what callers already holding them see.
        /// </summary>
        public IEnumerable<string> ConsortiumCodes
        {
            get
            {
                return consortiumCodes;
            }
        }

        public IEnumerable<string> NegotiatedCodes
        {
            get
            {
                return negotiatedCodes;
            }
        }

        public IEnumerable<string> FenvatoExclusiveCodes
        {
            get
            {
                return fenvatoExclusiveCodes;
            }
        }

        public IEnumerable<string> OtherRateCodes
        {
            get
            {
                return otherRateCodes;
            }
        }

        public IEnumerable<string> ExcludeRateCodes
        {
            get
            {
                return excludeRateCodes;
            }
        }

        public IEnumerable<string> MasterCodes
        {
            get
            {
                return masterCodes;
            }
        }

        /// <summary>
        /// Only the consortium and negotiated sets are trimmed; master, exclusive, other and
        /// exclude codes keep any frequent guest code.
        /// </summary>
        public void RemoveFrequentGuestCodes(IEnumerable<string> freqGuestCodes)
        {
            consortiumCodes.ExceptWith(freqGuestCodes);
            negotiatedCodes.ExceptWith(freqGuestCodes);
        }

        /// <summary>
        /// A code is excluded when some list marks it OffersOnly and no list carries it with
        /// another usage type. For example, ABC given as an OffersOnly consortium code and also as
        /// a plain negotiated code ends up not excluded, while XYZ seen only as OffersOnly is
        /// excluded. Master codes take part, since they come from NegotiatedCodes.
        /// </summary>
        private void FillExcludeCodes(ISearchParameters parameters)
        {
            var all = new List<IRateAccessCode>();
            all.AddRange(parameters.ConsortiumCodes ?? new List<IRateAccessCode>());
            all.AddRange(parameters.FenvatoExclusiveCodes ?? new List<IRateAccessCode>());
            all.AddRange(parameters.OtherCodes ?? new List<IRateAccessCode>());
            all.AddRange(parameters.NegotiatedCodes ?? new List<IRateAccessCode>());

            var notNecessarilyExclude = all.Where(c => c.UsageType == RateAccessCodeUsageType.OffersOnly);

            excludeRateCodes = new HashSet<string>(notNecessarilyExclude.Select(c => c.Code));

            var realExclude = all.Where(code => code.UsageType != RateAccessCodeUsageType.OffersOnly);
            foreach (var code in realExclude)
            {
                if (excludeRateCodes.Contains(code.Code))
                {
                    excludeRateCodes.Remove(code.Code);
                }
            }
        }
    }
}
