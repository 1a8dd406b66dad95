namespace Fenvato.ClientProfileViewer.Models
{
    /// <summary>
    /// Which kind of client file a found line belongs to: agency (MAR), business (BAR) or
    /// personal (PAR) file, or the rail (SNCF) profile.
    /// </summary>
    public enum TypeLine
    {
        MAR,
        BAR,
        PAR,
        Sncf
    }
}
