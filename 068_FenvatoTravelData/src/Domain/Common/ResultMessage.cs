using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents a result message.
    /// </summary>
    public class ResultMessage : IEquatable<ResultMessage>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultMessage"/> class.
        /// </summary>
        public ResultMessage(int code, MessageType type)
            : this(code, type, String.Empty)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultMessage"/> class.
        /// </summary>
        public ResultMessage(int code, MessageType type, String value)
        {
            // code + type are required fields as per native Elsavan spec
            Verify.ArgumentIsNotNullOrEmpty("code", code.ToString());
            Verify.ArgumentIsNotNullOrEmpty("type", type.ToString());

            this.Code = code;
            this.Type = type;
            this.Value = value;
        }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public Int32 Code { get; private set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public MessageType Type { get; internal set; }

        /// <summary>
        /// Gets the provider code.
        /// </summary>
        /// <value>
        /// The provider code.
        /// </value>
        public String ProviderCode { get; internal set; }

        /// <summary>
        /// Gets the supplier code.
        /// </summary>
        /// <value>
        /// The supplier code.
        /// </value>
        public String SupplierCode { get; internal set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public String Value { get; internal set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object. </param>
        public bool Equals(ResultMessage other)
        {
            if (other == null)
            {
                return false;
            }

            // All five fields must match, and strings are compared with ordinal equality.
            // GetHashCode is not overridden alongside this.
            return other.Code == this.Code
                && other.ProviderCode == this.ProviderCode
                && other.SupplierCode == this.SupplierCode
                && other.Type == this.Type
                && other.Value == this.Value;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // This is reached when obj is null or not a ResultMessage. In that case the method
            // returns true only if obj is this same reference.
            ResultMessage p = obj as ResultMessage;
            if ((object)p == null)
            {
                return ((object)this == obj);
            }

            return this.Equals(p);
        }
    }
}
