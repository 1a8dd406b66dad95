/*
 * Rate access code with a master flag, sub codes, a source and a usage type.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface IRateAccessCode
    {
        string Code { get; set; }
        bool IsMasterCode { get; set; }
        List<string> SubCodes { get; set; }
        RateAccessCodeSource Source { get; set; }
        RateAccessCodeUsageType UsageType { get; set; }
    }
}
