namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    // Parts of the hotel content that the models carry but that no code reads. Their JSON content
    // is skipped on reading; only the types the properties name are declared.

    /// <summary>Street number of an address.</summary>
    public class HcpApiStreetNmbr
    {
    }

    /// <summary>Reference points (airports, sights, ...) near the hotel or an attraction.</summary>
    public class HcpApiRefPoints
    {
    }

    /// <summary>Date window of a closed season.</summary>
    public class HcpApiDateWindow
    {
    }

    /// <summary>Start date window of a date-time span.</summary>
    public class HcpApiStartDateWindow
    {
    }

    /// <summary>A renovation of the hotel.</summary>
    public class HcpApiRenovation
    {
    }

    /// <summary>Description of a loyalty program.</summary>
    public class HcpApiProgramDescription
    {
    }

    /// <summary>Restriction of a loyalty program.</summary>
    public class HcpApiProgramRestriction
    {
    }

    /// <summary>Signature-on-file details of a payment card.</summary>
    public class HcpApiSignatureOnFile
    {
    }

    /// <summary>Stay requirements of a policy.</summary>
    public class HcpApiStayRequirements
    {
    }
}
