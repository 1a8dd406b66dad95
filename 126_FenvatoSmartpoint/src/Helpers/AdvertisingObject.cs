/*
 * Pairs an integer index with an advertising text line; both properties just read and write their
 * backing fields, with no checks.
 */
namespace Fenvato.Smartpoint.Helpers
{
	public class AdvertisingObject
	{
		public AdvertisingObject()
		{
			
		}
		private int _index;

		public  int Index
		{
			get
			{
				return _index;
			
		    }
			set
			{
				_index = value;
				
			}
		}

		private string _advertisingLine;

		public  string AdvertisingLine
		{
			get
			{
				return _advertisingLine;
			
		    }
			set
			{
				_advertisingLine = value;
			
		    }
		}
	}
}
