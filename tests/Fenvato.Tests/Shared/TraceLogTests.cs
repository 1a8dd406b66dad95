/*
 * Checks that TraceLog.WriteLog appends one line, ending in method, step and marker separated by "
 * | ", to the log file in the Logs folder under the roaming application data.
 */
using System;
using System.IO;
using System.Linq;
using Fenvato.Logging;
using Xunit;

namespace Fenvato.Tests.Shared
{
    public class TraceLogTests
    {
        [Fact]
        public void A_step_is_appended_as_one_line_to_the_program_log_under_the_roaming_app_data()
        {
            string path = TraceLog.LogFilePath;
            // A fresh 32-digit hex marker makes the last line identifiable as the one this call
            // wrote.
            string marker = Guid.NewGuid().ToString("N");

            TraceLog.WriteLog("Start Adding SVC", marker, "AddSVC()");

            Assert.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fenvato", "Smartpoint", "Logs"), path);
            string line = File.ReadAllLines(path).Last();
            Assert.EndsWith(" | AddSVC() | Start Adding SVC | " + marker, line);
        }
    }
}
