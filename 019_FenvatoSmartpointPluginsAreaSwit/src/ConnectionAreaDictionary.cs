using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.AreaSwitcher
{
    /// <summary>
    /// Maps a connection type id to the work area letter last known active for it, so each terminal
    /// window can reselect its area when the active connection changes.
    /// </summary>
    internal class ConnectionAreaDictionary : Dictionary <string, string>
    {
        internal void AddAreaSwitcherControl (SmartTerminalWindow window, AreaSwitcherControl control)
        {
           var connection = Helper.GetWindowConnection(window);

            // A window with no connection is stored under the empty-string key.
            var connectionId = string.Empty;
            if (connection != null)
            {
                connectionId = connection.ConnectionType.Id;
            }
            string selectedArea = control.GetSelectedArea();

            ModifySelectedAreaIntoConnection(connectionId, selectedArea);
        }
        /// <summary>
        /// A connection with no entry yet defaults to area "A", and that default is stored so later
        /// lookups agree with it.
        /// </summary>
        internal string GetSelectedAreaIntoConnection(SmartTerminalWindow window)
        {
            var selectedArea = string.Empty;

            if (window != null)
            {  
              var connection = Helper.GetWindowConnection(window); 

              var key = connection.ConnectionType.Id;
              if (this.ContainsKey(key))
              {
                   selectedArea = this[key];
              }
              else
              {
                    selectedArea = "A";
                    ModifySelectedAreaIntoConnection(key, "A");   
              }
            }
            return selectedArea;
        }
        /// <summary>
        /// Inserts or overwrites, so a duplicate key never throws.
        /// </summary>
        internal void ModifySelectedAreaIntoConnection(string key, string area)
        {
            if (this.ContainsKey(key))
            {
                this[key] = area;
            }
            else
            {
                this.Add(key, area);
            }


        }
    }
}
