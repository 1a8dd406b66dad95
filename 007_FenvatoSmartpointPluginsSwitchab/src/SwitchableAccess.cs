/*
 * Turns the other host plugins off while the terminal is working against a host other than the
 * control's configured one, and back on when it returns. Execute loads a list of assembly-name
 * prefixes to exclude from an XML file into a static list, then subscribes to three terminal
 * events. Host detection reads the first line of a terminal reply through FindGdsInLine and
 * compares it with the control's current host. A match clears the switchable-access status and
 * enables plugins, and a different known host sets it and disables them. Typed "#PLUGINS ON" and
 * "#PLUGINS OFF" entries force the toggle, and other plugins can ask for a recheck through the
 * invoked command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.SwitchableAccess
{
	[SmartPointPlugin(Developer = "Alex Example",
	 Company = "Fenvato",
	 Description = "Turns plugins on/off when a switchable access entry is made",
	 Version = "1.0",
	 Build = "1")]
	public class SwitchableAccess : HostPlugin
	{
		#region fields

		/// <summary>
		/// Static, so every instance shares it. Each load replaces the whole list instead of
		/// appending to it.
		/// </summary>
		static List<string> pluginExclusionList = new List<string>();

		#endregion


		#region public methods

		public override void Execute()
		{
			// The list is loaded before the handlers are attached, so the first event already sees
			// the exclusions.
			LoadPluginExclusionList();

			App.HostContainer.TerminalCommunication.TerminalConnectionSuccessful += TerminalCommunication_TerminalConnectionSuccessful;
			App.HostContainer.TerminalCommunication.TerminalPreSend += TerminalCommunication_TerminalPreSend;
			App.HostContainer.TerminalCommunication.TerminalResponse += TerminalCommunication_TerminalResponse;
		}

		[PluginInvokedMethod(Command = "UpdateSwitchableAccessStatus")]
		public Dictionary<string, object> UpdateSwitchableAccessStatus(IPlugin PluginSender, Dictionary<string, object> parameters)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			// The "CheckForSignOn" key must be present and must hold a boxed bool, or this lookup
			// and cast throw. The returned dictionary is always empty.
			bool checkForSignOn = (bool)parameters["CheckForSignOn"];
			UpdateSwitchableAccessStatus(checkForSignOn);

			return result;
		}

		#endregion


		#region private methods

		private void LoadPluginExclusionList()
		{
			List<string> excludedPlugins = new List<string>();
			XmlDocument xmlDoc = null;

			try
			{
				xmlDoc = new XmlDocument();
				// With no resolver, external DTDs and entities in the file are not fetched.
				xmlDoc.XmlResolver = null;

				// This relative name is resolved against the process's current working directory.
				string fromFile = "TerminalModePlugins.xml";

				Tracing.LogVerbose(string.Format("Loading SwitchableAccess configuration file: {0}", fromFile));

				xmlDoc.Load(fromFile);
			}
			catch (Exception ex)
			{
				Tracing.LogVerbose(string.Format("Error Loading SwitchableAccess configuration file: {0}", ex.ToString()));
			}

			// A failed Load still leaves an empty document here, so the list ends up empty and
			// later toggles reach every plugin.
			if (xmlDoc != null)
			{
				// Matches AssemblyName elements at any depth, and each one's text becomes a
				// prefix.
				XmlNodeList xmlNodes = xmlDoc.SelectNodes("//AssemblyName");
				foreach (XmlNode xmlNode in xmlNodes)
				{
					excludedPlugins.Add(xmlNode.InnerText);
				}
			}

			pluginExclusionList = excludedPlugins;
		}

		private void TurnOnPlugins()
		{
			TogglePlugins(true, pluginExclusionList);
		}

		private void TurnOffPlugins()
		{
			TogglePlugins(false, pluginExclusionList);
		}

		private void SetSwitchableAccessStatus(bool isActive)
		{
			App.UIHelper.SetSwitchableAccessStatus(App.UIHelper.CurrentTEControl, isActive);
		}

		private void UpdateSwitchableAccessStatus(bool checkForSignOn)
		{

			ElsavanFactory galFactory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
			Gds currentHost = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
			Gds determinedHost = Gds.None;
			String response = string.Empty;
			bool isSignedOn = false;

			// The reply to "S*" is only used when it mentions a sign-on. Otherwise the "OP/W*"
			// reply below decides the host.
			if (checkForSignOn)
			{
				ReadOnlyCollection<string> modeResponse = galFactory.SendTerminalCommand("S*");
				response = modeResponse[0];
				if (response.IndexOf("sign-on", StringComparison.OrdinalIgnoreCase) > 0)
				{
					isSignedOn = true;
				}
			}


			if (!isSignedOn)
			{
				ReadOnlyCollection<string> modeResponse = galFactory.SendTerminalCommand("OP/W*");
				response = modeResponse[0];
			}


			determinedHost = FindGdsInLine(response);
			// Example: the control is on one host and the reply line starts "apo " while the
			// current host is Gds.Elsavan. The line resolves to Gds.Apollo, so the status is set
			// active and plugins are disabled.
			if (determinedHost == currentHost)
			{
				SetSwitchableAccessStatus(false);
				TurnOnPlugins();
			}
			else
			{
				// An unrecognised reply leaves the status and plugins as they were. If the current
				// host is also Gds.None, the branch above runs instead and turns plugins on.
				if (determinedHost != Gds.None)
				{
					SetSwitchableAccessStatus(true);
					TurnOffPlugins();
				}
			}
		}

		#endregion

		#region helper methods

		private void TogglePlugins(bool enable, List<string> excludedPlugins)
		{
			HostPlugin hostPlugin;
			bool isExcluded;

			// Every plugin the container holds is visited, and only the excluded ones are left
			// alone.
			foreach (IPlugin plugin in App.HostContainer.Plugins)
			{
				hostPlugin = (HostPlugin)plugin;
				isExcluded = false;

				foreach (string excludedPlugin in excludedPlugins)
				{
					// Exclusion is by case-insensitive prefix of the assembly's file name (the host
					// keeps its path), so an entry "Abc" also spares "AbcTools". An empty entry would
					// match every plugin.
					if (Path.GetFileName(hostPlugin.AssemblyName).StartsWith(excludedPlugin, StringComparison.OrdinalIgnoreCase))
					{
						isExcluded = true;
						break;
					}
				}
	
				if (!isExcluded)
				{
					if (enable)
					{
						App.HostContainer.EnablePlugin(hostPlugin);
					}
					else
					{
						App.HostContainer.DisablePlugin(hostPlugin);
					}
				}
				
			}
		}

		/// <summary>
		/// Returns Gds.None when the line carries none of the markers, and callers treat that as
		/// "cannot tell".
		/// </summary>
		private Gds FindGdsInLine(string line)
		{
			Gds validatedHost = Gds.None;

			// "elsavan" is tested before "apollo", so a line naming both resolves to Elsavan. The
			// "pre " and "apo " prefixes only match at the start of the line.
			if (line.IndexOf("elsavan", StringComparison.OrdinalIgnoreCase) > -1
			 || line.StartsWith("pre ", StringComparison.OrdinalIgnoreCase))
			{
				validatedHost = Gds.Elsavan;
			}
			else if (line.IndexOf("apollo", StringComparison.OrdinalIgnoreCase) > -1
			 || line.StartsWith("apo ", StringComparison.OrdinalIgnoreCase))
			{
				validatedHost = Gds.Apollo;
			}

			return validatedHost;
		}
		#endregion


		#region event handlers

		private void TerminalCommunication_TerminalConnectionSuccessful(object sender, TerminalEventArgs e)
		{
			UpdateSwitchableAccessStatus(true);
		}

		private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
		{
			if (e.TerminalEntry.Equals("#PLUGINS ON", StringComparison.OrdinalIgnoreCase))
			{
				TurnOnPlugins();
				e.Handled = true;
			}
			else if (e.TerminalEntry.Equals("#PLUGINS OFF", StringComparison.OrdinalIgnoreCase))
			{
				TurnOffPlugins();
				e.Handled = true;
			}

			// Both command branches end here. The entry is blanked and the control's text after
			// the active SOM is cleared so the command text is not left behind.
			if (e.Handled)
			{
				e.TerminalEntry = string.Empty;
				App.UIHelper.ClearTextAfterActiveSOM(App.UIHelper.CurrentTEControl);
			}
		}

		private void TerminalCommunication_TerminalResponse(object sender, TerminalEventArgs e)
		{
			// Check if we've been reset from 6c1 or ##1
			if (e.TerminalResponse != null && e.TerminalResponse.Count > 0)
			{
				// The welcome and connection texts are matched case-sensitively, while the entry
				// is compared case-insensitively. Both conditions must hold.
				if ((e.TerminalResponse[0].Contains("WELCOME TO APOLLO") 
				  || e.TerminalResponse[0].Contains("WELCOME TO ELSAVAN")
				  || e.TerminalResponse[0].Contains("APO -CONNECTION ESTABLISHED")
				  || e.TerminalResponse[0].Contains("PRE -CONNECTION ESTABLISHED"))
				  && (e.TerminalEntry.Equals("6C1V", StringComparison.OrdinalIgnoreCase)
				   || e.TerminalEntry.Equals("6C1G", StringComparison.OrdinalIgnoreCase)
				   || e.TerminalEntry.Equals("##1V", StringComparison.OrdinalIgnoreCase)
				   || e.TerminalEntry.Equals("##1G", StringComparison.OrdinalIgnoreCase)))
				{
					Gds currentHost = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
					Gds determinedHost = FindGdsInLine(e.TerminalResponse[0]);


					// Here an unrecognised line always returns with nothing changed, even when the
					// current host is also Gds.None.
					if (determinedHost == Gds.None)
					{
						return;
					}

					if (determinedHost != currentHost)
					{
						SetSwitchableAccessStatus(true);
						TurnOffPlugins();
					}
					else
					{
						SetSwitchableAccessStatus(false);
						TurnOnPlugins();
					}
				}
			}
		}
		#endregion

	}
}
