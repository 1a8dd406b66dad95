/*
 * A string instrumentation value whose setter turns null into an empty string and stamps
 * ModifiedDateTime on each assignment.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Instrumentation
{
	[DataContract]
	public class StringInstrumentationValue : InstrumentationValue
	{
		#region Fields

		/// <summary>
		/// Null until Value is first assigned, so a new instance's GetValueRepresentation can
		/// return null.
		/// </summary>
		private string value;

		#endregion

		#region Constructor

		public StringInstrumentationValue(string name) : base(name)
		{
		}

		#endregion

		#region Properties

		[DataMember]
		public string Value
		{
			get { return value; }
			set
			{
				this.value = value ?? string.Empty;
				ModifiedDateTime = DateTime.UtcNow;
			}
		}

		public override InstrumentationValueType ValueType
		{
			get { return InstrumentationValueType.String; }
		}

		#endregion

		#region Methods

		public override string GetValueRepresentation()
		{
			return Value;
		}

		public override void SetValueFromRepresentation(string rep)
		{
			Value = rep ?? string.Empty;
			ModifiedDateTime = DateTime.UtcNow;
		}

		public override bool Equals(object obj)
		{
			StringInstrumentationValue stringValue = obj as StringInstrumentationValue;
			if (stringValue == null)
			{
				return base.Equals(obj);
			}

			return Name == stringValue.Name && Value == stringValue.Value;
		}

		public override int GetHashCode()
		{
			// The guard covers the field before it is first assigned. Equal instances share a
			// Value and therefore share a hash.
			return (Value ?? string.Empty).GetHashCode();
		}

		internal override InstrumentationValue Clone()
		{
			// As with the setter, the clone's ModifiedDateTime is stamped at clone time, not
			// copied from the source.
			return new StringInstrumentationValue(Name)
			{
				Value = this.Value,
				ClientId = this.ClientId,
				UserName = this.UserName
			};
		}

		#endregion
	}
}
