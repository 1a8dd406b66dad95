namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// The settings provider the program's and the plug-ins' settings classes name: the settings of
    /// one settings class in a file of their own, as <see cref="Fenvato.TravelData.IndividualConfigFileSettingsProvider"/>
    /// keeps them.
    /// </summary>
    public class IndividualConfigFileSettingsProvider : Fenvato.TravelData.IndividualConfigFileSettingsProvider
    {
    }
}
