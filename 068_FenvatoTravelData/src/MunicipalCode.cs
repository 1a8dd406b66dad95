/*
 * Lists municipal code entries for a category: CacheHelper supplies cached rows, and each row's
 * Code and Name are copied into a new item whose Text holds the name. Outside callers can obtain
 * items only through Search.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public class MunicipalCode
    {
        internal MunicipalCode()
        {
        }

        public static IEnumerable<MunicipalCode> Search(string category)
        {
            IEnumerable<CacheDataset.MunicipalCodesRow> municipalCodesList = CacheHelper.GetMunicipalCodes(category);

            List<MunicipalCode> municipalCodes = new List<MunicipalCode>();

            // The rows are copied into a list on each call, so the caller gets a complete list; an
            // empty row set gives an empty list.
            foreach (CacheDataset.MunicipalCodesRow municipalCode in municipalCodesList)
            {
                MunicipalCode item = new MunicipalCode();
                item.Code = municipalCode.Code;
                item.Text = municipalCode.Name;
                municipalCodes.Add(item);
            }

            return municipalCodes;
        }

        public string Code
        {
            get;
            internal set;
        }

        public string Text
        {
            get;
            internal set;
        }

        public override string ToString()
        {
            // Falls back to the type name when either part is empty; otherwise the result reads
            // 'Code - Text', for example 'AB - Name'.
            if (string.IsNullOrEmpty(Code) || string.IsNullOrEmpty(Text))
            {
                return base.ToString();
            }

            return Code + " - " + Text;
        }
    }
}
