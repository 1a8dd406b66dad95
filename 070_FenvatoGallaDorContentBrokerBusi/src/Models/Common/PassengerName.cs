/*
 * Holds a passenger's prefix, given name, middle name and surname as single strings, plus the
 * inherited operation flag; every name field starts null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PassengerName : OperationModel, IPassengerName
    {
        public PassengerName()
        {
        }
        public string NamePrefix
        {
            get;
            set;
        }

        public string GivenName
        {
            get;
            set;
        }

        public string Surname
        {
            get;
            set;
        }

        public string MiddleName
        {
            get;
            set;
        }
    }
}
