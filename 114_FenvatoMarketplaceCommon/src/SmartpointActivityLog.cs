using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Collections.ObjectModel;
namespace Fenvato.Marketplace.Common
{
	/// <summary>
	/// This class maintains the smartpoint activity log. It contains a collection of smartpoint activity items.
	/// </summary>
	[DataContract]
	public class SmartpointActivityLog
	{
		/// <summary>
		/// Starts out null; nothing here creates it, so after construction or deserialization it
		/// holds null until it is assigned or the data carries it.
		/// </summary>
		private Collection<SmartpointActivityItem> _activityItems;

		/// <summary>
		/// Serialized as part of the data contract.
		/// </summary>
		[DataMember]
		public Collection<SmartpointActivityItem> ActivityItems
		{
			get { return _activityItems; }
			set { _activityItems = value; }
		}
	}
}
