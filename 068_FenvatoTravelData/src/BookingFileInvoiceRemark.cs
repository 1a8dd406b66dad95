namespace Fenvato.TravelData
{
    /// <summary>
    /// Invoice Remarks of a Booking File
    /// </summary>
    public sealed class BookingFileInvoiceRemark
    {
        /// <summary>
        /// Instanciates a new BookingFileInvoiceRemark
        /// </summary>
        /// <param name="keyword">Keyword of the Invoice Remark</param>
        /// <param name="text">Text of the Invoice Remark</param>
        public BookingFileInvoiceRemark(InvoiceRemarksType keyword, string text)
        {
            // Text is stored as given; Number is left at 0 until set internally.
            Keyword = keyword;
            Text = text;
        }

        internal BookingFileInvoiceRemark()
        {
        }

        /// <summary>
        /// Number of the invoice remark
        /// </summary>
        /// <value>Number of the invoice remark [1-99]. Arbitrary order returned by PNRF</value>
        public int Number { get; internal set; }

        /// <summary>
        /// Keyword of the Invoice Remarks
        /// </summary>
        /// <value>Keyword of the Invoice Remarks</value>
        public InvoiceRemarksType Keyword { get; set; }

        /// <summary>
        /// Text of the Invoice Remarks
        /// </summary>
        /// <value>Text of the Invoice Remarks</value>
        public string Text { get; set; }
    }
}
