/*
 * Plain mutable holder for one error record: an ErrorType, the name of a parent node and a message
 * string, set together by the constructor and changeable afterwards through the properties.
 */
namespace Fenvato.TravelData
{
	public class PnrErrorInfo
	{
		private string error;
		private ErrorType errorType;
		private string parentNode;

		/// <summary>
		/// Assigns through the setters without checks, so null or empty strings are stored as
		/// given.
		/// </summary>
		public PnrErrorInfo(ErrorType errorType, string parentNode, string error)
		{
			this.ErrorType = errorType;
			this.ParentNode = parentNode;
			this.Error = error;
		}

		public string Error
		{
			get
			{
				return this.error;
			}
			set
			{
				this.error = value;
			}
		}

		public ErrorType ErrorType
		{
			get
			{
				return this.errorType;
			}
			set
			{
				this.errorType = value;
			}
		}

		public string ParentNode
		{
			get
			{
				return this.parentNode;
			}
			set
			{
				this.parentNode = value;
			}
		}
	}
}
