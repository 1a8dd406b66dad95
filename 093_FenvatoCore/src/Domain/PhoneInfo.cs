using System;
using System.Linq;
using Fenvato.Core.Helpers;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel phone number with its type; PhoneType is the type's display text.
    /// </summary>
    public class PhoneInfo
    {
        public PhoneInfo(PhoneType type, string phoneNumber)
        {
            Type = type;
            PhoneType = type.ToDescriptionString();
            PhoneNumber = phoneNumber;
        }

        /// <summary>
        /// Takes the type as display text; Type is the phone type with that description, else
        /// Undefined.
        /// </summary>
        public PhoneInfo(string phoneType, string phoneNumber)
        {
            PhoneType = phoneType;
            PhoneNumber = phoneNumber;
            Type = Enum.GetValues(typeof(PhoneType)).Cast<PhoneType>()
                .FirstOrDefault(t => string.Equals(t.ToDescriptionString(), phoneType, StringComparison.OrdinalIgnoreCase));
        }

        public PhoneType Type { get; }
        public string PhoneType { get; }
        public string PhoneNumber { get; }

        /// <summary>The number without surrounding blanks.</summary>
        public string FormattedPhoneNumber => PhoneNumber?.Trim();
    }
}
