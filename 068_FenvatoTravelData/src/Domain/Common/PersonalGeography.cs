using Fenvato.TravelData.Helpers;
using System;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represent a city / country / state
    /// </summary>
    public class PersonalGeography : IEquatable<PersonalGeography>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonalGeography" /> class.
        /// </summary>
        /// <param name="personalGeographyType">Type of the personal geography.</param>
        /// <param name="code">Location code that applies to the Personal Geography</param>
        /// <exception cref="System.ArgumentNullException">code</exception>
        public PersonalGeography(PersonalGeographyType personalGeographyType, string code)
        {
            Verify.ArgumentIsNotNullOrEmpty("code", code);
            // Checked before assignment so an instance never holds a code longer than its type
            // allows.
            ValidateCode(personalGeographyType, code);

            PersonalGeographyType = personalGeographyType;
            Code = code;
        }

        /// <summary>
        /// Gets the type of the personal geography.
        /// </summary>
        /// <value>The type of the personal geography.</value>
        public PersonalGeographyType PersonalGeographyType { get; private set; }

        /// <summary>
        /// Gets the location code that applies to the Personal Geography
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; private set; }

        /// <summary>
        /// Validates the code given the type of personal geography.
        /// </summary>
        /// <param name="personalGeographyType">The type of personal geography provided.</param>
        /// <param name="code">The code being assigned.</param>
        /// <exception cref="System.ArgumentException">Thrown when the code doesn't match required length based on PersonalGeographyType.</exception>
        private static void ValidateCode(PersonalGeographyType personalGeographyType, string code)
        {
            string errorMessage = null;
            int? maxLength = null;
            // Types not listed here pass with no length check.
            switch (personalGeographyType)
            {
                case PersonalGeographyType.City:
                    maxLength = 3;
                    // Only a maximum is enforced; for City, "AB" passes and "ABCD" fails.
                    errorMessage = code.Length > maxLength.Value ? "City" : null;
                    break;
                case PersonalGeographyType.StateProvince:
                    maxLength = 6;
                    errorMessage = code.Length > maxLength.Value ? "State" : null;
                    break;
                case PersonalGeographyType.Nation:
                    maxLength = 2;
                    errorMessage = code.Length > maxLength.Value ? "Country" : null;
                    break;
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ArgumentException(
                    string.Format("The code for Personal Geography Type '{0}' is too long.  It can only be '{1}' characters, however the code is '{2}'",
                                  personalGeographyType.ToDescription(), maxLength.Value.ToString(), code));
            }
        }

        #region IEquatable<PersonalGeography> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        public bool Equals(PersonalGeography other)
        {
            if (other == null)
            {
                return false;
            }

            // Code comparison is case-sensitive, so "nyc" and "NYC" are different.
            return Code == other.Code && PersonalGeographyType == other.PersonalGeographyType;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as PersonalGeography;
            if (other == null)
            {
                // Equals is overridden without GetHashCode, so hash-based lookups may not treat
                // equal instances as the same key.
                return (this == obj);
            }
            return Equals(other);
        }
    }
}
