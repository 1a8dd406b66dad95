/*
 * Declares reporting of collected method details and exceptions: single items or an ordered
 * sequence, rows of strings saved locally or written into a spreadsheet file, creation of the
 * report path and columns, and flushing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.SdkReflector.Models;

namespace Fenvato.Smartpoint.SdkReflector.Interfaces
{
    public interface IReporterManagerWrapper
    {
        void Report(MethodDetails methodDetails);
        void SaveReportLocally(List<string[]> methodDetails);
        void UpdateExcelWithMethodDetails(string filePath, List<string[]> methodDetails);
        void CreateReportPath();
        void CreateReportColumns(string filePath);
        void Report(Exception exception);
        void Flush();
        void ReportMethods(IOrderedEnumerable<MethodDetails> orderedMethodsDetails);
    }
}
