/*
 * A numeric instrumentation value. It stores a double, stamps ModifiedDateTime on every
 * assignment, and converts to and from a string form using the invariant culture.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Instrumentation
{
	[DataContract]
	public class NumericInstrumentationValue : InstrumentationValue
	{
		#region Fields

		private double value;

		#endregion

		#region Constructor
		public NumericInstrumentationValue(string name) : base(name)
		{
		}

		#endregion

		#region Properties

		[DataMember]
		public double Value
		{
			get { return value; }
			set
			{
				this.value = value;
				ModifiedDateTime = DateTime.UtcNow;
			}
		}

		public override InstrumentationValueType ValueType
		{
			get { return InstrumentationValueType.Numeric; }
		}

		#endregion

		#region Methods

		public override string GetValueRepresentation()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public override void SetValueFromRepresentation(string rep)
		{
			double d;
			// NumberStyles.Any with the invariant culture accepts input such as "1,234.5". If
			// parsing fails, for example on "abc", Value keeps its old number but ModifiedDateTime
			// is still refreshed.
			if (double.TryParse(rep, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
			{
				Value = d;
			}

			ModifiedDateTime = DateTime.UtcNow;
		}

		public override bool Equals(object obj)
		{
			NumericInstrumentationValue numeric = obj as NumericInstrumentationValue;
			if (numeric == null)
			{
				return base.Equals(obj);
			}

			return Name == numeric.Name && numeric.Value == Value;
		}

		public override int GetHashCode()
		{
			// Hashing only the value stays consistent with Equals, which also requires equal
			// values.
			return Value
				.ToString(CultureInfo.InvariantCulture)
				.GetHashCode();
		}

		internal override InstrumentationValue Clone()
		{
			// Value is assigned through its setter, so the clone's ModifiedDateTime is stamped at
			// clone time rather than copied from the source.
			return new NumericInstrumentationValue(Name)
			{
				Value = this.Value,
				ClientId = this.ClientId,
				UserName = this.UserName
			};
		}

		#endregion
	}
}
