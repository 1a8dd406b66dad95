/*
 * Adapts the CoreHelper singleton to ISmartpointCoreHelper. The constructor subscribes to three of
 * its events and re-raises each one to this object's own subscribers, with the original sender and
 * arguments. The other methods pass plugin, general-storage and plugin-command calls straight
 * through. Dispose must be called to unsubscribe; until then the singleton holds a reference to
 * this instance and keeps raising events into it.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.SmartpointClient.Helpers.Interfaces;

namespace Fenvato.SmartpointClient.Helpers
{
    public class SmartpointCoreHelper : ISmartpointCoreHelper, IDisposable
    {
        public event EventHandler<CoreHelperEventArgs> OnUserEmulated;
        public event EventHandler<CoreHelperEventArgs> OnWorkareaChanged;
        public event EventHandler<TerminalEventArgs> OnTerminalPreSend;

        /// <summary>
        /// Each instance adds its own handlers, so two live instances both re-raise every core
        /// event.
        /// </summary>
        public SmartpointCoreHelper()
        {
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += InstanceOnTerminalPreSend;
            CoreHelper.Instance.OnWorkareaChanged += InstanceOnWorkareaChanged;
            CoreHelper.Instance.OnUserEmulated += InstanceOnUserEmulated;
        }

        private void InstanceOnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // When nobody has subscribed here, the null-conditional invoke turns a core event into
            // a no-op.
            OnUserEmulated?.Invoke(sender, e);
        }

        private void InstanceOnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            OnWorkareaChanged?.Invoke(sender, e);
        }

        private void InstanceOnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            OnTerminalPreSend?.Invoke(sender, e);
        }

        public List<IPlugin> GetPlugins()
        {
            return CoreHelper.Instance.Plugins;
        }

        public object GetObjectFromGeneralStorage(object c)
        {
            return CoreHelper.Instance.GetObjectFromGeneralStorage(c);
        }

        public void RemoveGeneralStorageFor(object key)
        {
            CoreHelper.Instance.RemoveGeneralStorageFor(key);
        }

        public Dictionary<string, object> InvokePluginCommand(string command, Dictionary<string, object> param, IPlugin sender)
        {
            return CoreHelper.Instance.InvokePluginCommand(command, param, sender);
        }

        /// <summary>
        /// Removes the three handlers added in the constructor. A second call does nothing, because
        /// removing a handler that is absent has no effect.
        /// </summary>
        public void Dispose()
        {
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend -= InstanceOnTerminalPreSend;
            CoreHelper.Instance.OnWorkareaChanged -= InstanceOnWorkareaChanged;
            CoreHelper.Instance.OnUserEmulated -= InstanceOnUserEmulated;
        }
    }
}
