namespace Fenvato.Activation.Client.Properties
{
	/// <summary>
	/// Where the activation web service is reached; the default is a service on this machine.
	/// </summary>
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[System.Configuration.ApplicationScopedSetting]
		[System.Configuration.DefaultSettingValue("http://127.0.0.1:8085/ActivationService/ActivationServiceV2.asmx")]
		public string Fenvato_Activation_Client_ActivationService_ActivationServiceV2
		{
			get { return (string)this["Fenvato_Activation_Client_ActivationService_ActivationServiceV2"]; }
		}
	}
}
