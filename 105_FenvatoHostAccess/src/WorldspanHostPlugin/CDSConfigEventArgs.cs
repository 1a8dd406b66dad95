/*
 * Wraps one CDSConfigurationInfo value as event data, set once by the constructor and read back
 * through Config.
 */
using System;

namespace Fenvato.HostAccess.GarrenixHostPlugin
{
    /// <summary>
    /// CDSConfigEventArgs
    /// </summary>
    internal class CDSConfigEventArgs : EventArgs
    {
        #region Member Variables

        /// <summary>
        /// Readonly, so every reader of Config sees the value the constructor stored; a null
        /// argument is kept as is.
        /// </summary>
        private readonly CDSConfiguration.CDSConfigurationInfo config;

        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="config"></param>
        internal CDSConfigEventArgs(CDSConfiguration.CDSConfigurationInfo config)
        {
            this.config = config;
        }
        #endregion

        #region Properties
        internal CDSConfiguration.CDSConfigurationInfo Config
        {
            get { return config; }
        }
        #endregion
    }
}
