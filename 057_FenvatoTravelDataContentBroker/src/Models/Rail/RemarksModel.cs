/*
 * Serializable remark holding a name and value with a reference and language; auto-properties and
 * an empty constructor only.
 */
using System;
using System.Xml.Serialization;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class RemarksModel
    {
        public string Name { get; set; }
        public string Reference { get; set; }
        public string Language { get; set; }
        public string Value { get; set; }

        public RemarksModel()
        {
        }
    }
}
