/*
 * Declares a sink that records one method detail or one exception, then flushes.
 */
using System;
using Fenvato.Smartpoint.SdkReflector.Models;

namespace Fenvato.Smartpoint.SdkReflector.Interfaces
{
    public interface IReporterWrapper
    {
        void ReportMethod(MethodDetails methodDetails);
        void ReportError(Exception exception);
        void Flush();
    }
}
