/*
 * Collects diagnostic text about the machine: the systeminfo output, environment variables,
 * running processes and installed programs read from the registry uninstall keys. Each public
 * method builds its own string on its own, and the methods share no state beyond the buffer
 * capacity constant. Process objects they touch are released through CloseProcessHandle. Failures
 * reading a single process or registry key are swallowed, so partial results are still returned.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Fenvato.Utility
{
	public static class LogInfoUtility
	{
		/// <summary>
		/// Starting capacity for the string and list buffers; they grow past it as needed.
		/// </summary>
		private const int DefaultBuffersCapacity = 128;


		public static string GetSystemInfo()
		{
			var psi
				= new ProcessStartInfo("cmd.exe", $@"/c systeminfo")
				{
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardError = true,
					RedirectStandardOutput = true,
				}
			;

			var p = Process.Start(psi);
			if (p == null)
			{
				throw new ApplicationException($@"Cannot execute systeminfo.exe");
			}

			// Output is read to the end before waiting, so the child cannot stall on a full stdout
			// pipe; WaitForExit then allows up to 60000 ms.
			var res = p.StandardOutput.ReadToEnd();
			p.WaitForExit(60000);
			CloseProcessHandle(p);

			return res;
		}


		public static string GetEnvironmentVariables()
		{
			var buf = new StringBuilder(DefaultBuffersCapacity);
			foreach (DictionaryEntry e in Environment.GetEnvironmentVariables())
			{
				buf.AppendLine($@"{e.Key} = {e.Value}");
			}

			return buf.ToString();
		}


		public static string GetProcesses()
		{
			var buf = new StringBuilder(DefaultBuffersCapacity);
			var ps = Process.GetProcesses().OrderBy(p => p.ProcessName);
			foreach (var p in ps)
			{
				// These placeholders stay in the line when a property throws, e.g. a denied
				// MainModule gives "1234;svchost;<null>".
				var pid = -1;
				var name = "<null>";
				var path = "<null>";

				try
				{
					pid = p.Id;
					name = p.ProcessName;
					path = p.MainModule.FileName;
				}
				catch
				{
				}

				// One "pid;name;path" line per process, in process-name order.
				buf.AppendLine($@"{pid};{name};{path}");
				CloseProcessHandle(p);
			}

			return buf.ToString();
		}


		public static string GetInstalledSoftware(string filterByPublisher = null)
		{
			var ret = new List<string>(DefaultBuffersCapacity);

			var hives = new[] { RegistryHive.LocalMachine, RegistryHive.CurrentUser, };

			foreach (var h in hives)
			{
				// On a 64-bit OS both views are read, so 32-bit installs are listed too.
				var views
					= Environment.Is64BitOperatingSystem
					? (new[] { RegistryView.Registry64, RegistryView.Registry32 })
					: (new[] { RegistryView.Registry32 })
				;

				foreach (var v in views)
				{
					// A hive or view whose Uninstall key is missing (sk null) or unreadable throws
					// and is skipped, keeping results from the others.
					try
					{
						using (var bk = RegistryKey.OpenBaseKey(h, v))
						using (var sk = bk.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
						{
							foreach (var sn in sk.GetSubKeyNames())
							{
								using (var sn1 = sk.OpenSubKey(sn))
								{
									var pub = sn1.GetValue("Publisher") as string;
									// Exact, case-sensitive match on Publisher; a null or empty
									// filter keeps every entry.
									if (!string.IsNullOrEmpty(filterByPublisher)
										&& !filterByPublisher.Equals(pub))
									{
										continue;
									}

									var title = sn1.GetValue("DisplayName") as string;
									if (string.IsNullOrEmpty(title))
									{
										continue;
									}

									var ver = sn1.GetValue("DisplayVersion") as string;

									var dir = sn1.GetValue("InstallLocation") as string;
									var uninstStr = sn1.GetValue("UninstallString") as string;
									if (string.IsNullOrEmpty(dir) && !string.IsNullOrEmpty(uninstStr))
									{
										try
										{
											if (Path.IsPathRooted(uninstStr))
											{
												dir = Path.GetDirectoryName(uninstStr);
											}
										}
										catch
										{
										}
									}

									// Null fields concatenate as empty text, e.g. "App;;Vendor;".
									ret.Add(title
										+ @";"
										+ ver
										+ @";"
										+ pub
										+ @";"
										+ dir
									);
								}
							}
						}
					}
					catch
					{
					}
				}
			}

			// An entry seen under several hives or views is listed once; lines are sorted by their
			// whole text.
			return string.Join(Environment.NewLine, ret.Distinct().OrderBy(x => x));
		}


		/// <summary>
		/// A null array and null elements are ignored; Close frees the handle without ending the
		/// process.
		/// </summary>
		private static void CloseProcessHandle(params Process[] processes)
		{
			if (processes is null)
			{
				return;
			}

			foreach (var p in processes)
			{
				p?.Close();
			}
		}
	}
}
