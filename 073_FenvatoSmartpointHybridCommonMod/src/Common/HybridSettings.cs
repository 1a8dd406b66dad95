/*
 * Reads and writes the HasCompletedOktaSignOn setting by reflection, so the code still runs when
 * Settings.Default has no such property. Every failure is logged and swallowed: reads then fall
 * back to true, and writes do nothing.
 */
using System;
using System.Reflection;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
	public class HybridSettings
	{
		private static readonly Logger logger = Logger.Create(nameof(HybridSettings));

		public static bool GetHasCompletedOktaSignOn()
		{
			try
			{
				var hybridSettings = Settings.Default;
				var propertyInfo = hybridSettings.GetType().GetProperty("HasCompletedOktaSignOn");
				if (propertyInfo == null)
				{
					logger.LogError(null, "Property HasCompletedOktaSignOn not found on Settings.Default");
					return true;
				}

				var value = propertyInfo.GetValue(hybridSettings, null);
				// A null or non-bool value also yields true.
				return value is bool boolValue ? boolValue : true;
			}
			catch (MissingMemberException e)
			{
				logger.LogError(e, "Error retrieving HasCompletedOktaSignOn setting");
				return true;
			}
			catch (Exception ex)
			{
				logger.LogError(ex, "Unknown error retrieving HasCompletedOktaSignOn setting");
				return true;
			}
		}

		public static void SetHasCompletedOktaSignOn(bool hasCompleted)
		{
			try
			{
				var hybridSettings = Settings.Default;
				var propertyInfo = hybridSettings.GetType().GetProperty("HasCompletedOktaSignOn");
				// A read-only property is skipped like a missing one, so nothing is saved.
				if (propertyInfo == null || !propertyInfo.CanWrite)
				{
					logger.LogError(null, "Property HasCompletedOktaSignOn not found or not writable on Settings.Default");
					return;
				}
				propertyInfo.SetValue(hybridSettings, hasCompleted, null);
				// Save persists the changed value; without it the new value would last only in
				// memory for the current run.
				Settings.Default.Save();
			}
			catch (MissingMemberException e)
			{
				logger.LogError(e, "Error saving HasCompletedOktaSignOn setting");
			}
			catch (Exception ex)
			{
				logger.LogError(ex, "Unknown error saving HasCompletedOktaSignOn setting");
			}
		}
	}
}
