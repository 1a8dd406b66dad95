namespace Fenvato.Smartpoint.InstallationData
{
    /// <summary>
    /// Marks the profile data classes that are read from host responses (CorporateTrip,
    /// FormOfPayment). No member of it is called.
    /// </summary>
    public interface IParser
    {
    }
}
