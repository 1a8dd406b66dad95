using System;
using System.Linq;

namespace Fenvato.Marketplace.Instrumentation
{
	/// <summary>
	/// Holds a colection of instrumentation values, and provides the mehtods for storing and accessing them
	/// </summary>
	public class InstrumentationValues
	{
		#region Fields

		private readonly NamedItemCollection<InstrumentationValue> values;

		#endregion

		#region Constructor

		public InstrumentationValues()
		{
			values = new NamedItemCollection<InstrumentationValue>();
		} 

		#endregion

		#region Methods

		public void Clear()
		{
			values.Clear();
		}

	    public bool Empty
	    {
	        // Empty means the collection holds no values at all.
	        get { return !values.Any(); }
	    }

	    /// <summary>
		/// Gets the value with the specified name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public InstrumentationValue this[string name]
		{
			get
			{ return values.TryGet(name); }
		}

		/// <summary>
		/// Gets all values in the collection
		/// </summary>
		public NamedItemCollection<InstrumentationValue> All
		{
			get { return values; }
		}

		/// <summary>
		/// Adds a value to the collection
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		public InstrumentationValue Add(string name, InstrumentationValueType type)
		{
			// use the factory
			var value = InstrumentationValueFactory.GetInstrumentationValueFromType(type, name);
			this.values.Add(value);

			return value;
		}

		/// <summary>
		/// Adds a values in the collection from a previously initialized instance
		/// </summary>
		/// <param name="value"></param>
		internal InstrumentationValue Add(InstrumentationValue value)
		{
			this.values.Add(value);
			return value;
		}

		#endregion

		public void MergeWith(InstrumentationValues otherValues)
		{
			foreach (var val in otherValues.All)
			{
				// Clones are stored, so the two collections never share instances. Clone goes
				// through the Value setter, so a merged value's ModifiedDateTime is the time of
				// the merge.
				All.AddOrReplace(val.Clone());
			}
		}

		public static InstrumentationValues GetDifferentsWinningFirst(InstrumentationValues first, InstrumentationValues second)
		{
			// The first argument's instances end up in the result. Swapping the arguments decides
			// whose instances are returned.
			return GetDifferents(first,second);
		}
		public static InstrumentationValues GetDifferentsWinningSecond(InstrumentationValues first, InstrumentationValues second)
		{
			return GetDifferents(second,first);
		}

		private static InstrumentationValues GetDifferents(InstrumentationValues first, InstrumentationValues second)
		{
			InstrumentationValues differents = new InstrumentationValues();

			foreach (var val in first.All)
			{
				var secondVal = second[val.Name];
				// Because of the ReferenceEquals check, every value that is not the very same
				// instance as the second side's entry counts as different, even when it is equal.
				// Result entries are the first side's own instances, not copies.
				if (secondVal==null ||
					!val.Equals(secondVal) ||
					//we really want to make sure that they must be specific the same object, not an equal one 
					//(= for example both strings with same values)
					!ReferenceEquals(val, secondVal))
				{
					differents.values.Add(val);
				}
			}

			return differents;
		}
	}
}
