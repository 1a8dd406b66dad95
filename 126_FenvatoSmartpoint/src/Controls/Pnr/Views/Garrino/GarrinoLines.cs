namespace Fenvato.Smartpoint.Controls.Pnr.Views.Garrino
{
    /// <summary>A vendor locator of a Garrino or Sabre booking file (the same line as the other hosts').</summary>
    public class PnrVendorLocatorLine : Views.PnrVendorLocatorLine
    {
    }

    /// <summary>A membership of a Garrino or Worldspan booking file (the same line as the other hosts').</summary>
    public class PnrMembershipLine : Views.PnrMembershipLine
    {
    }
}
