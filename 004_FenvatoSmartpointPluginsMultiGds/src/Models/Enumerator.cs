namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models.Enumerator
{
    /// <summary>
    /// The GDS a password change applies to: one of the two hosts, or both.
    /// </summary>
    public enum GdsSelected
    {
        ElsavanOption,
        ApolloOption,
        BothGdsOption
    }
}
