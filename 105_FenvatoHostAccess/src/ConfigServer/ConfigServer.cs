/*
 * Two event-argument types each carry one value to event handlers, a ConfigurationErrors value or
 * a BOOTPConfigurationInfo, set once in the constructor and exposed through a read-only internal
 * property.
 */
using System;
using System.Net.Sockets;

using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.ConfigServer
{
  #region ConfigErrorEventArgs

  class ConfigErrorEventArgs : EventArgs
  {
    /// <summary>
    /// Readonly, so every handler that receives these args sees the value passed to the
    /// constructor.
    /// </summary>
    private readonly ConfigurationErrors configError;

    internal ConfigErrorEventArgs(ConfigurationErrors ConfigError)
    {
      this.configError = ConfigError;
    }

    internal ConfigurationErrors ConfigError
    {
      get { return this.configError; }
    }
  }

  #endregion

  #region ConfigEventArgs

  class ConfigEventArgs : EventArgs
  {
    /// <summary>
    /// Stored as given, so a null Config reaches handlers unchanged.
    /// </summary>
    private readonly BOOTPConfigurationInfo config;

    internal ConfigEventArgs(BOOTPConfigurationInfo Config)
    {
      this.config = Config;
    }

    internal BOOTPConfigurationInfo Config
    {
      get { return this.config; }
    }
  }
  #endregion

}
