/*
 * Report model serialised to JSON: the report type, the exception text and the UI thread stack.
 */
using System;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Diagnosis
{
    public class SmartpointException
    {
        public string ExceptionThreadCallStack { get; set; }

        public string ExceptionUIThreadCallStack { get; set; }

        public string Type { get; set; }
    }
}
