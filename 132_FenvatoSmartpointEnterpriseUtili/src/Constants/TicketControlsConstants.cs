namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    /// <summary>
    /// Fenvato constant values for ticketing within a PNR.
    /// </summary>
    public class TicketControlsConstants
    {
        //Fenvato ticket number section within a PNR.
        public const string Number = "TICKETNUMBER";

        //Fenvato ticket plating carrier
        public const string PlatingCarrier = "PLATINGCARRIER";

        //Fenvato ticket vendor locator section within a PNR.
        public const string VendorLocator = "VENDORLOCATOR";

        //Fenvato ticket total amount section within a PNR.
        public const string TotalAmount = "TOTALAMOUNT";

        //Fenvato ticket pcc section within a PNR.
        public const string Pcc = "TICKETINGPCC";

        //Fenvato ticket first issue date within a PNR.
        public const string OriginalIssueDate = "ISSUEDATE";

        //Fenvato ticket endorsement section within a PNR.
        public const string Endorsement = "ENDORSEMENT";

        //Fenvato tour code ticketing section within a PNR.
        public const string TourCode = "TOURCODE";

        //Fenvato ticket associated segments section within a PNR.
        public const string AssociatedSegments = "ASSOCIATEDSEGMENTS";

        //Fenvato ticket form of payment Type
        public const string Type = "FOPTYPE";

        //Fenvato ticket form of payment Card Vendor
        public const string CardVendor = "FOPCARDVENDOR";

        //Fenvato ticket form of payment Invoice Number
        public const string InvoiceNumber = "FOPINVOICENUMBER";

        //Fenvato ticket form of payment Card Number
        public const string CardNumber = "FOPCARDNUMBER";

        //Fenvato ticket form of payment Expiration Date
        public const string ExpirationDate = "FOPEXPIRATIONDATE";

        //Fenvato ticket form of payment Card Holder Name
        public const string CardHolderName = "FOPCARDHOLDERNAME";
    }
}
