/*
 * Constructing a Handler sets the environment variable csWindow to "Never Opened" for the current
 * process; the class holds no other state.
 */
using System;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.SmartCopy
{
    class Handler
    {
        public Handler()
        {
            Initialize();
        }

        private void Initialize()
        {
               System.Environment.SetEnvironmentVariable("csWindow", "Never Opened");
        }
    }
}
