/*
 * Holds one coded seat or coach trait as type and value codes with their texts. PlaceAllocation
 * picks the first entry whose TypeCode matches, ignoring case, and reads its ValueText.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PlaceCharacteristic : IPlaceCharacteristic
    {
        public string TypeCode
        {
            get;
            set;
        }
        public string TypeText
        {
            get;
            set;
        }
        public string ValueCode
        {
            get;
            set;
        }
        public string ValueText
        {
            get;
            set;
        }

        public PlaceCharacteristic() { }
    }
}
