using System;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Models.Passenger
{
    /// <summary>
    /// One passenger type code (PTC) a search passenger can take, with its description.
    /// </summary>
    [Serializable]
    public class LocalPassengerTypeModel : ILocalPassengerTypeModel
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Code, this.Description);
        }
    }
}
