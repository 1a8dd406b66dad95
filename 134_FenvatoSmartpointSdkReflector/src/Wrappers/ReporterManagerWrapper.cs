/*
 * Sends analysis results to reporter parts discovered through MEF, or writes them into an Excel
 * workbook through EPPlus when the IsLocal setting is on. The constructor composes the reporters
 * once from the parts in the executing assembly's folder. ReportMethods then either forwards each
 * MethodDetails to those reporters or gathers rows for SaveReportLocally. The local path depends
 * on Settings.Default.ReportPath and FilePath: CreateReportPath makes the folder and a header-only
 * workbook, and UpdateExcelWithMethodDetails appends rows below the last used row. Flush is a
 * separate call that is forwarded to every reporter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Fenvato.Smartpoint.SdkReflector.Interfaces;
using Fenvato.Smartpoint.SdkReflector.Models;
using Fenvato.Smartpoint.SdkReflector.Properties;

namespace Fenvato.Smartpoint.SdkReflector.Wrappers
{
    public class ReporterManagerWrapper : IReporterManagerWrapper
    {
        /// <summary>
        /// ComposeParts fills this in the constructor. With no matching parts it is an empty
        /// collection, so Report and Flush do nothing.
        /// </summary>
        [ImportMany(typeof(IReporterWrapper))]
        private IEnumerable<IReporterWrapper> reporters;

        public ReporterManagerWrapper()
        {
            var codeBase = Assembly.GetExecutingAssembly().Location;

            // Throws when no directory can be taken from the assembly location.
            var path = Path.GetDirectoryName(codeBase) ?? throw new InvalidOperationException();

            //An aggregate catalog that combines multiple catalogs
            var catalog = new AggregateCatalog
            {
                //Adds all the parts found in the directory of the executing assembly
                Catalogs = { new DirectoryCatalog(path) }
            };

            //Create the CompositionContainer with the parts in the catalog
            var container = new CompositionContainer(catalog);

            //Fill the imports of this object
            container.ComposeParts(this);
        }

        public void CreateReportColumns(string filePath)
        {
            var fi = new FileInfo(filePath);
            // For a file that does not exist yet, the package starts empty and Save writes it as a
            // new workbook.
            using (var package = new ExcelPackage(fi))
            {
                // A sheet named Worksheet1 is created when it is missing, because the other
                // methods look the sheet up by that exact name.
                if (package.Workbook.Worksheets["Worksheet1"] == null || package.Workbook.Worksheets.Count == 0)
                {
                    package.Workbook.Worksheets.Add("Worksheet1");
                }
                var ws = package.Workbook.Worksheets["Worksheet1"];
                var items = new List<string[]>
                    {
                        new[]
                        {
                            "AssemblyName",
                            "AssemblyVersion",
                            "Company",
                            "Developer",
                            "IsConstructor",
                            "IsCorePlugin",
                            "IsGetter",
                            "IsSetter",
                            "OrganizationId",
                            "Pcc",
                            "Description",
                            "PluginId",
                            "PluginName",
                            "Region",
                            "SdkClass",
                            "SdkMethod",
                            "SpngClass",
                            "SpngMethod",
                            "SdkMethodDesc",
                            "User"
                        }
                    };

                // The header range comes from the column count: 20 names plus 64 gives 84, the
                // letter T, so the range is A1:T1. This arithmetic only covers up to 26 columns.
                string columnAddress = "A1:" + char.ConvertFromUtf32(items[0].Length + 64) + "1";

                ws.Cells[columnAddress].Style.Font.Bold = true;
                ws.Cells[columnAddress].Style.Font.Size = 12;
                ws.Cells[columnAddress].Style.Font.Color.SetColor(System.Drawing.Color.White);
                ws.Cells[columnAddress].Style.Fill.PatternType = ExcelFillStyle.Solid;
                ws.Cells[columnAddress].Style.Fill.PatternColor.SetColor(System.Drawing.Color.LightBlue);
                ws.Cells[columnAddress].LoadFromArrays(items);

                package.Save();
            }
        }

        public void CreateReportPath()
        {
            // Both branches make sure the folder exists and create a header-only workbook when the
            // file is missing; an existing workbook is left as it is.
            var customFilePath = Settings.Default.ReportPath;

            string filePath;

            if (!string.IsNullOrEmpty(customFilePath))
            {
                if(!Directory.Exists(customFilePath))
                {
                    Directory.CreateDirectory(customFilePath);
                }

                filePath = Path.Combine(customFilePath, Settings.Default.FilePath);

                if (!File.Exists(filePath))
                {
                    CreateReportColumns(filePath);
                }
            }
            else
            {
                // With no configured folder, the application data SdkReporter folder is used and
                // saved as ReportPath, so later path lookups point there, including
                // RemoveExistingReport in the next local run.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SdkReporter");

                Settings.Default.ReportPath = path;
                Settings.Default.Save();

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                filePath = Path.Combine(path, Settings.Default.FilePath);

                if (!File.Exists(filePath))
                {
                    CreateReportColumns(filePath);
                }
            }
        }

        public void Flush()
        {
            foreach (var reporter in reporters)
            {
                reporter.Flush();
            }
        }

        public void Report(MethodDetails methodDetails)
        {
            foreach (var reporter in reporters)
            {
                reporter.ReportMethod(methodDetails);
            }
        }

        public void Report(Exception exception)
        {
            foreach (var reporter in reporters)
            {
                reporter.ReportError(exception);
            }
        }

        public void SaveReportLocally(List<string[]> methodDetails)
        {
            // ReportPath may be empty here. The path is rebuilt after CreateReportPath because
            // that call may have just set ReportPath.
            string filePath = Path.Combine(Settings.Default.ReportPath, Settings.Default.FilePath);

            if (!File.Exists(filePath))
            {
                try
                {
                    CreateReportPath();
                    filePath = Path.Combine(Settings.Default.ReportPath, Settings.Default.FilePath);
                }
                catch(IOException exception)
                {
                    System.Console.WriteLine(exception.StackTrace);
                }
            }

            // Rows are appended only if a workbook exists by now. An IOException while writing,
            // such as one from a file held open elsewhere, is logged and the rows are dropped.
            if (File.Exists(filePath))
            {
                try
                {
                    UpdateExcelWithMethodDetails(filePath, methodDetails);
                }
                catch(IOException ex)
                {
                    System.Console.WriteLine(ex.StackTrace);
                }
            }

        }

        public void UpdateExcelWithMethodDetails(string filePath, List<string[]> methodDetails)
        {
            var fi = new FileInfo(filePath);
            using (var package = new ExcelPackage(fi))
            {
                var ws = package.Workbook.Worksheets["Worksheet1"];
                // Rows are appended below the last used row: with only the header present, End.Row
                // is 1 and the new rows start at A2.
                var nextCell = new ExcelCellAddress(ws.Dimension.End.Row + 1, 1);

                ws.Cells[nextCell.Address].LoadFromArrays(methodDetails);

                package.Save();
            }
        }

        public void ReportMethods(IOrderedEnumerable<MethodDetails> orderedMethodsDetails)
        {
            var methodDataRows = new List<string[]>();

            // The setting is read once before the loop, so every method in this batch goes the
            // same way.
            var isLocal = Settings.Default.IsLocal;

            foreach (var method in orderedMethodsDetails)
            {
                //If it is just a local saving, all the MethodDetails will be saved in one go.
                if (isLocal)
                {
                    methodDataRows = CreateMethodRowsForLocal(methodDataRows, method);
                }
                else
                {
                    //Otherwise the MethodDetails are handed to the reporters one by one.
                    Report(method);
                }
            }


            if (isLocal)
            {
                SaveReportLocally(methodDataRows);
            }
        }

        private List<string[]> CreateMethodRowsForLocal(List<string[]> methodDataRows, MethodDetails methodDetails)
        {
            // Null entries add no row. The cell order must match the header list in
            // CreateReportColumns; for example, Plugin.Organisation lands under OrganizationId,
            // and the SdkMethodDesc cell holds SdkClass.SdkMethod.
            if (methodDetails != null)
            {
                methodDataRows.Add(new[]
                {
                    methodDetails.AssemblyName,
                    methodDetails.AssemblyVersion,
                    methodDetails.Plugin.Company,
                    methodDetails.Plugin.Developer,
                    methodDetails.IsConstructor.ToString(),
                    methodDetails.Plugin.IsCorePlugin.ToString(),
                    methodDetails.IsGetter.ToString(),
                    methodDetails.IsSetter.ToString(),
                    methodDetails.Plugin.Organisation,
                    methodDetails.Plugin.Pcc,
                    methodDetails.Plugin.Description,
                    methodDetails.Plugin.Id,
                    methodDetails.Plugin.PluginName,
                    methodDetails.Plugin.Region,
                    methodDetails.SdkClass,
                    methodDetails.SdkMethod,
                    methodDetails.SpngClass,
                    methodDetails.SpngMethod,
                    $"{methodDetails.SdkClass}.{methodDetails.SdkMethod}",
                    methodDetails.Plugin.User
                });
            }

            // Returns the same list it was given, with at most one row added.
            return methodDataRows;
        }
    }
}
