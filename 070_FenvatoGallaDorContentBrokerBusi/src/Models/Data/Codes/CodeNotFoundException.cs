/*
 * Raised for codes that cannot be resolved. The code constructor puts the code into the message,
 * while the parameterless one leaves Code null.
 */
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes
{
    public class CodeNotFoundException : Exception
    {
        public CodeNotFoundException(string code) : base(string.Format("Code {0} could not be resolved", code))
        {
            Code = code;
        }

        public CodeNotFoundException()
        {
            Code = null;
        }

        public string Code { get; private set; }
    }
}
