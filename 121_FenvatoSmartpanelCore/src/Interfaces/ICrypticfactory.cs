/*
 * Creates the Apollo and Elsavan entry services behind their interfaces.
 */
namespace Fenvato.Smartpanel.Core.Interfaces
{
    public interface ICrypticfactory
    {
        IApolloEntriesService CreateApolloEntriesService();
        IElsavanEntriesService CreateElsavanEntriesService();
    }
}
