/*
 * Holds one value both as text and as a DateTime.
 */
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    public interface IOperationValueModel 
    {
        string Value { get; set; }
        DateTime DateValue { get; set; }
    }
}
