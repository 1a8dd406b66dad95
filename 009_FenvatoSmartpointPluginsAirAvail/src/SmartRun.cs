namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    /// <summary>
    /// The terminal text run of the availability screens: the program's
    /// <see cref="Fenvato.Smartpoint.Controls.SmartRun"/> under the name the screens' markup and
    /// their generated connection code use (<c>local:SmartRun</c>).
    /// </summary>
    public class SmartRun : Fenvato.Smartpoint.Controls.SmartRun
    {
    }
}
