/*
 * Holds the validation message kinds; Error is zero, so it is the default value.
 */
using System;

namespace Fenvato.Common.Controls.AncillaryServices.Validations
{
    [Serializable]
    public enum ValidationMessageType
    {
        Error,
        Warning,
        Success
    }
}
