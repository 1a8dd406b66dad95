/*
 * Exposes the host's plugin layer: events for user emulation, work-area changes and terminal
 * entries before sending, the plugin list, a keyed general object store, and plugin command
 * invocation that takes and returns a parameter dictionary.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.SmartpointClient.Helpers.Interfaces
{
	public interface ISmartpointCoreHelper : IDisposable
	{
		event EventHandler<CoreHelperEventArgs> OnUserEmulated;
		event EventHandler<CoreHelperEventArgs> OnWorkareaChanged;
		event EventHandler<TerminalEventArgs> OnTerminalPreSend;

		List<IPlugin> GetPlugins();

		object GetObjectFromGeneralStorage(object c);

		void RemoveGeneralStorageFor(object key);

		Dictionary<string, object> InvokePluginCommand(string command,
																									 Dictionary<string, object> param,
																									 IPlugin sender = null);
	}
}
