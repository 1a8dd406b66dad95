namespace Fenvato.TravelData.Domain.Merchandising
{
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// PCC properties related to a brandable carrier.
    /// </summary>
    public class BrandablePcc
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrandablePcc"/> class.
        /// </summary>
        /// <param name="gds">GDS.</param>
        /// <param name="pcc">PCC.</param>
        public BrandablePcc(string gds, string pcc)
        {
            // The GDS name is converted once here through the ToGds extension, so Gds holds an
            // enum value rather than the raw string.
            Gds = gds.ToGds();
            Pcc = pcc;
        }

        /// <summary>
        /// Gets or sets a value indicating the GDS.
        /// </summary>
        /// <value>GDS Name.</value>
        public Gds Gds { get; set; }

        /// <summary>
        /// Gets or sets the PCC.
        /// </summary>
        /// <value>Pseudo City Code.</value>
        public string Pcc { get; set; }
    }
}
