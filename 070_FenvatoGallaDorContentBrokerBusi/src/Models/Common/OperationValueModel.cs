/*
 * Adds a string or date value to an OperationModel; the three-argument constructor fills the value
 * and both operation members at once.
 */
using System;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.Rail.RCH;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class OperationValueModel : OperationModel, IOperationValueModel
    {
        public OperationValueModel(){}

        public OperationValueModel(string value, ActionType operation, bool operationSpecified) 
        {
            this.Value = value;
            this.Operation = operation;
            this.OperationSpecified = operationSpecified;
        }

        public string Value
        { get; set; }

        public DateTime DateValue { get; set; }

        public override string ToString()
        {
            // Text wins over the date: Value is returned unless it is null, empty or whitespace,
            // in which case DateValue is formatted, giving DateTime.MinValue for an unset date.
            if (!string.IsNullOrWhiteSpace(this.Value))
            {
                return this.Value;
            }
            else
            {
                return this.DateValue.ToString();
            }
        }
    }
}
