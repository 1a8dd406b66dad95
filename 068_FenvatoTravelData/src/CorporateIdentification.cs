namespace Fenvato.TravelData
{
    /// <summary>
    /// A GDS corporate identification.  
    /// If an instance of this class is returned 
    /// from GdsCore.Read, it represents corporate 
    /// data returned from a GDS.  
    /// </summary>
    public sealed class CorporateIdentification : System.IEquatable<CorporateIdentification>
    {
        /// <summary>
        /// Constructor sets the corporate id, country and agency; the identification type is "C".
        /// </summary>
        /// <param name="id"></param>
        public CorporateIdentification(string id, string country, string agency)
        {
            Id = id;
            Country = country;
            Agency = agency;
            // This constructor always sets the type to "C". Use the four-argument form for any
            // other type.
            IdentificationType = "C";
        }

        /// <summary>
        /// Constructor sets the id, identification type, country and agency.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="identificationType"></param>
        public CorporateIdentification(string id, string identificationType, string country, string agency)
        {
            // The type is stored as given, without validation.
            Id = id;
            Country = country;
            Agency = agency;
            IdentificationType = identificationType;
        }

        /// <summary>
        /// Used inside the assembly when the host data fills the properties.
        /// </summary>
        internal CorporateIdentification()
        {
        }

        /// <summary>
        /// While possibly deprecated, corporate ids can represent the agency they belong too.
        /// </summary>
        public string Agency { get; set; }

        /// <summary>
        /// The country the id applies to.  This might be virtual or actual.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// The actual corporate id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// History has shown this can either be C, T, or something else
        /// </summary>
        public string IdentificationType { get; set; }

        /// <summary>
        /// The index of the current id in relation to all other corporate ids for an agency
        /// </summary>
        public int ItemNumber { get; internal set; }

        /// <summary>
        /// ItemNumber is part of equality, so the same id at a different position is not equal.
        /// </summary>
        public bool Equals(CorporateIdentification other)
        {
            if (other == null)
            {
                return false;
            }

            return other.Agency == Agency && 
                other.Country == Country && 
                other.Id == Id && 
                other.IdentificationType == IdentificationType && 
                other.ItemNumber == ItemNumber;
        }

        /// <summary>
        /// GetHashCode is not overridden, so equal instances may hash differently.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CorporateIdentification;
            if (other == null)
            {
                return this == obj;
            }
            return Equals(other);
        }
    }
}
