using System;

namespace Fenvato.TravelData
{
	/// <summary>
	/// A client file reference as reported by the GDS
	/// </summary>
    public sealed class ClientFileAssociation : IEquatable<ClientFileAssociation>
	{
        /// <summary>
        /// Only this assembly creates instances, from parsed host data.
        /// </summary>
        internal ClientFileAssociation()
		{
		}

        /// <summary>
        /// The associated file's number
        /// </summary>
        public int Number { get; internal set; }

        /// <summary>
        /// The type of associated file
        /// </summary>
        public ClientFileType FileType { get; internal set; }

        /// <summary>
        /// The host Gds used for the associated file.
        /// Currently this attribute's value is always GDS.APOLLO, since the 
        /// server consuming service is always APOLLO.
        /// This attribute is merely here in case at some point with 
        /// change where the consuming service host is.
        /// </summary>
        public Gds Host { get; internal set; }

        /// <summary>
        /// If the file is an agency file, this is agencies customized title
        /// </summary>
        public string AgencyTitle { get; internal set; }

        /// <summary>
        /// If the file is a business file, this is the business title
        /// </summary>
        public string BusinessTitle { get; internal set; }

        /// <summary>
        /// If the file is a personal file, this is the client full name
        /// </summary>
        public string PersonalTitle { get; internal set; }

        /// <summary>
        /// If the file's status is not equal to suspended
        /// </summary>
        public bool ClientFileIsActive { get; internal set; }

        /// <summary>
        /// Whether or not any travel preferences exist in the file's seventh line
        /// </summary>
        public bool TravelPreferencesExists { get; internal set; }

        /// <summary>
        /// Two objects are equal when all eight properties match; the comparison is by value, not
        /// by reference.
        /// </summary>
        public bool Equals(ClientFileAssociation other)
        {
            if (other == null)
            {
                return false;
            }

            return other.AgencyTitle == this.AgencyTitle &&
                    other.BusinessTitle == this.BusinessTitle &&
                    other.ClientFileIsActive == this.ClientFileIsActive &&
                    other.FileType == this.FileType &&
                    other.Host == this.Host &&
                    other.Number == this.Number &&
                    other.PersonalTitle == this.PersonalTitle &&
                    other.TravelPreferencesExists == this.TravelPreferencesExists;
        }

        /// <summary>
        /// Hash code built from the same eight properties that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (AgencyTitle == null ? 0 : AgencyTitle.GetHashCode());
                hash = hash * 31 + (BusinessTitle == null ? 0 : BusinessTitle.GetHashCode());
                hash = hash * 31 + ClientFileIsActive.GetHashCode();
                hash = hash * 31 + FileType.GetHashCode();
                hash = hash * 31 + Host.GetHashCode();
                hash = hash * 31 + Number;
                hash = hash * 31 + (PersonalTitle == null ? 0 : PersonalTitle.GetHashCode());
                hash = hash * 31 + TravelPreferencesExists.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Equals is overridden together with GetHashCode, so hash-based collections
        /// treat equal items as the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ClientFileAssociation;
            if (other == null)
            {
                // When obj is null or of another type, this reference comparison is false.
                return this == obj;
            }
            return this.Equals(other);
        }
	}
}
