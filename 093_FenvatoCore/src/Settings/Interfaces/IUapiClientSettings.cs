/*
 * Login, password, endpoint and three target branch names for the Uapi client.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface IUapiClientSettings
    {
        string Login { get; }

        string Password { get; }

        string ElsavanTargetBranch { get; }
        
        string ApolloTargetBranch { get; }

        string Endpoint { get; }

        string WorldSpanTargetBranch { get; }
    }
}
