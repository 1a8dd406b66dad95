using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Factory.Garrino
{
	/// <summary>
	/// Static helpers for building and reading Garrino transaction XML. The carrier list below is
	/// shared static state for the whole process and is filled on first use.
	/// </summary>
	internal static class GeneralHelper
	{
		/// <summary>
		/// Fallback ini location, used when the app setting is missing, empty, or names a file that
		/// does not exist.
		/// </summary>
		private const string MAJEightyColumnModeSettingLocation = "C:\\\\ProgramData\\\\AXS2008\\\\Cfg\\\\NXA\\\\Axs4_Crt.ini";

		/// <summary>
		/// Create transaction specific root node
		/// </summary>
		/// <param name="transactionName">sub node name for the transaction</param>
		/// <returns>Transaction root node</returns>
		internal static XmlNode CreateRootNode(string transactionName)
		{
			// Each call creates a new XmlDocument that owns the returned root. Nodes built against
			// another document must be imported before they are appended here.
			var document = new XmlDocument();
			var rootNode = (XmlNode)document.CreateElement(transactionName);
			document.AppendChild(rootNode);

			return rootNode;
		}

		/// <summary>
		/// Create transaction specific root node
		/// </summary>
		/// <param name="transactionName">sub node name for the transaction</param>
		/// <param name="transactionVersion">transaction version derived from reservation answer</param>
		/// <returns>Transaction root node</returns>
		internal static XmlNode CreateRootNode(string transactionName, string transactionVersion)
		{
			// The element name joins name and version with an underscore, so "PARA" and "006" give
			// "PARA_006".
			var completeTransactionName = transactionName + "_" + transactionVersion; // PARA_006
			var document = new XmlDocument();
			var rootNode = (XmlNode)document.CreateElement(completeTransactionName);
			document.AppendChild(rootNode);

			return rootNode;
		}

		/// <summary>
		///  Read response from RS
		/// </summary>
		/// <param name="response">response</param>
		/// <returns>Xml node</returns>
		internal static XmlNode CreateXmlNodeFromString(string response)
		{
			var reader = new XmlTextReader(new StringReader(response));
			// With no resolver, external entity and DTD references in the response are not
			// fetched.
			reader.XmlResolver = null;
			var xmlDocument = new XmlDocument();
			return xmlDocument.ReadNode(reader);
		}

		#region Enum Converter
		/// <summary>
		/// Method convert given string RS code of a segment type to complient AirSegmentSellType enum
		/// </summary>
		/// <param name="code">string RS code for an airsegment</param>
		/// <returns>AirSegmentSellType enum type value</returns>
		internal static AirSegmentSellType ConvertToAirSegmentSellType(string code)
		{
			// Null or empty codes map to Unknown instead of throwing.
			if (string.IsNullOrEmpty(code))
			{
				return AirSegmentSellType.Unknown;
			}
			// Codes are normalised before the switch, so " l " matches as "L".
			code = code.ToUpper(CultureInfo.InvariantCulture).Trim();

			// In GARRINO, pending needs special processing.
			AirSegmentSellType flightSellStatus;
			switch (code)
			{
				// Three different codes all mean a secure sale.
				case "$":
				case "*":
				case "O":
					flightSellStatus = AirSegmentSellType.SecureSold;
					break;
				case "L":
					flightSellStatus = AirSegmentSellType.LastSeatSold;
					break;
				case "G":
					flightSellStatus = AirSegmentSellType.GuaranteedSold;
					break;
				case "S":
					flightSellStatus = AirSegmentSellType.SuperGuaranteedSold;
					break;
				case "P":
					flightSellStatus = AirSegmentSellType.Pending;
					break;
				case "W":
					flightSellStatus = AirSegmentSellType.InteractivelyWaitlisted;
					break;
				// Anything not listed, including multi-character codes, becomes Unknown.
				default:
					flightSellStatus = AirSegmentSellType.Unknown;
					break;
			}

			return flightSellStatus;
		}
		#endregion Enum Converter

		internal static bool ParseYesNoIndicator(string indicator)
		{
			// This is an exact, case-sensitive match, so "y", " Y" and null all give false.
			return indicator == "Y";
		}

		/// <summary>
		/// If someone hits the enter key around the 23rd line on the screen, they will generate two sets of
		/// the output of whatever was the last segregated. This function works around that problem by searching
		/// the 'old' screen buffer for a specific terminal newline character and, if found, will try to search
		/// and remove duplicates up to the preceding 23rd line terminal newline character.
		/// </summary>
		/// <param name="currentResponse">A reference to the outerbound line tracker</param>
		/// <param name="previousResponse">A reference to the previous terminal screen buffer</param>
		/// <param name="terminalNewlineCharacter">The character that specifies a neline in the terminal</param>
		internal static void RemoveDuplicateTerminalLines(ref List<string> currentResponse, List<string> previousResponse,
															string terminalNewlineCharacter)
		{
			// Sanity
			if (currentResponse == null || previousResponse == null || currentResponse.Count == 0 ||
				previousResponse.Count == 0)
				return;

			// If the first string contains a terminal newline, we'll start the below scan to find the location of the
			// terminal return character in the last buffer.
			var firstItem = currentResponse[0];
			// A newline marker on the first previous line (index 0) is left alone, because the
			// check below needs an index above zero. A result of -1 means no marker was found.
			var terminalReturnLocated = previousResponse.FindIndex(x => x.Contains(terminalNewlineCharacter));

			if (terminalReturnLocated > 0)
			{
				// Only remove the terminal newline if there is other stuff on the line
				var remainingLen = previousResponse[terminalReturnLocated].Replace(terminalNewlineCharacter, "").Trim().Length;
				// The marker is dropped when text remains on the line. Otherwise it becomes a
				// space, so the line never turns empty. This changes the caller's previous buffer
				// in place.
				previousResponse[terminalReturnLocated] =
					previousResponse[terminalReturnLocated].Replace(terminalNewlineCharacter, remainingLen > 0 ? "" : " ");
			}

			// Fetch all the parent line indexes of the first item we're looking at.
			var indexes = previousResponse.Select((b, i) => b == firstItem ? i : -1).Where(i => i != -1).ToArray();

			// Now work our way down each line verifying that we don't have a duplicate match
			foreach (var index in indexes)
			{
				// Every earlier occurrence of the first current line is tried as a starting point
				// for the duplicate.
				var subSearchIndex = 0;
				// Counts the first line plus each following line that matched. This is how many
				// lines are cut from the front.
				var removeIndex = 1;
				var start = true;
				for (var x = index + 1; x < previousResponse.Count; x++)
				{
					subSearchIndex += 1;

					// If we're at the end of the outbound transmison, break out
					if (subSearchIndex > currentResponse.Count - 1)
					{
						// Set to false because these responses were not duplicated, in it's totality.
						start = false;
						// If the current lines run out before the previous buffer ends, it is not
						// a full duplicate.
						break;
					}

					var b = previousResponse[x];
					var a = currentResponse[subSearchIndex];
					// The comparison is ordinal, so lines that differ only in case count as
					// different.
					if (!a.Equals(b, StringComparison.Ordinal))
					{
						// Set to false because these responses were not duplicated, in it's totality.
						start = false;
						break;
					}

					removeIndex += 1;
				}

				// Example: previous A,B,C and current A,B,C,D remove three lines and leave D.
				// Current A,B removes nothing. Later starting points compare against the already
				// shortened list.
				if (start && currentResponse.Count >= removeIndex && currentResponse[0] == firstItem)
					currentResponse.RemoveRange(0, removeIndex);
			}
		}

		/// <summary>
		/// Only LoadCarrierList adds to this list. If the ini yields no carriers, every eligibility
		/// check reads the file again.
		/// </summary>
		private static readonly ICollection<string> MultiAccessJapanCarriers = new Collection<string>();

		internal static void LoadCarrierList()
		{
			// Load the set ini configuration section and only return the number of carriers we're concerned with
			string carrierSettingsFilePath = ConfigurationManager.AppSettings["MAJEightyColumnModeSettingLocation"];
			// The setting may begin with a folder token such as %PROGRAMDATA%, which is expanded
			// here.
			carrierSettingsFilePath = ParseSpecialFolder(carrierSettingsFilePath);
			string aiotSettingsLocation = (!string.IsNullOrEmpty(carrierSettingsFilePath) && File.Exists(carrierSettingsFilePath))
												? carrierSettingsFilePath
												: MAJEightyColumnModeSettingLocation;
			var iniSection = IniHelper.IniReadSection("Career2Change", aiotSettingsLocation);

			// Find the number of areas we're allowed to parse going by the 'CCNum' key note
			var ccnumLine = iniSection.FirstOrDefault(x => x.Key.Contains("CCNum"));
			var results = 0;
			var ccNumRead = int.TryParse(ccnumLine.Value, out results);
			// A zero or negative count disables the limit instead of loading nothing.
			ccNumRead = ccNumRead && results > 0;

			// Load the carriers up into the set collection
			int carriersLoaded = 0;
			for (int i = 0; i < iniSection.Count; i++)
			{
				var carrierItem = iniSection.ElementAt(i);
				// Any key containing CCNum is skipped and does not count as a carrier.
				if (carrierItem.Key.Contains("CCNum") == false) // Continue only if not counter key
				{
					carriersLoaded += 1;
					// Example: CCNum=2 with three carrier keys loads the first two, in section
					// order.
					if (carriersLoaded > results && ccNumRead)
						break;

					// The entry's value is stored, not its key.
					MultiAccessJapanCarriers.Add(carrierItem.Value);
				}
			}
		}

		internal static bool IsCarrierEligibleForEightyColumnMode(string carrierCode)
		{
			// The load happens lazily on the first check. There is no locking around it.
			if (MultiAccessJapanCarriers.Count == 0)
				LoadCarrierList();
			// Collection<string>.Contains uses default string equality, so "ab" does not match
			// "AB".
			return MultiAccessJapanCarriers != null && MultiAccessJapanCarriers.Contains(carrierCode);
		}

		/// <summary>
		/// Pull the desired Environment:GetFolderPath key.
		/// </summary>
		/// <param name="path">The XML path keyed into ENVIRONMENT</param>
		/// <returns>The true path location</returns>
		private static string ParseSpecialFolder(string path)
		{
			// Null or empty is returned unchanged, so the caller falls back to the default
			// location.
			if (string.IsNullOrEmpty(path))
				return path;

			string returnValue = string.Empty;
			// The upper-case copy is used only to find a token. Substrings come from the original,
			// so the remainder keeps its case.
			string modPath = path.ToUpper(CultureInfo.InvariantCulture);
			Environment.SpecialFolder location = Environment.SpecialFolder.Desktop;
			string subPath = string.Empty;

			if (modPath.Contains("%PROGRAMDATA%") == true)
			{
				// The token and one following separator are dropped, on the assumption that the
				// token begins the path. "%PROGRAMDATA%\x\y.ini" becomes "x\y.ini" under the
				// common application data folder.
				subPath = path.Substring("%PROGRAMDATA%".Length + 1);
				location = Environment.SpecialFolder.CommonApplicationData;
			}
			else if (modPath.Contains("%APPDATA%") == true)
			{
				subPath = path.Substring("%APPDATA%".Length + 1);
				location = Environment.SpecialFolder.ApplicationData;
			}

			// This chain runs on its own. When it finds no token, returnValue is set to the raw
			// path, and a subPath from the first chain then overwrites it below.
			if (modPath.Contains("%PROGRAMFILES%") == true)
			{
				subPath = path.Substring("%PROGRAMFILES%".Length + 1);
				location = Environment.SpecialFolder.ProgramFiles;
			}
			else if (modPath.Contains("%PROGRAMFILES(X86)%") == true)
			{
				subPath = path.Substring("%PROGRAMFILES(X86)%".Length + 1);
				location = Environment.SpecialFolder.ProgramFilesX86;
			}
			else
				returnValue = path;

			if (string.IsNullOrEmpty(subPath) == false)
				returnValue = Path.Combine(Environment.GetFolderPath(location), subPath);

			// Only one trailing backslash is removed.
			if (returnValue.EndsWith("\\"))
				returnValue = returnValue.Substring(0, returnValue.Length - 1);

			return returnValue;
		}
	}
}
