namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The shopping token of the host session: the token and its authentication part, as the host
    /// returns them ("TOKEN/AUTH").
    /// </summary>
    public class ZToken
    {
        public ZToken(string token, string auth)
        {
            Token = token;
            Auth = auth;
        }

        public string Token { get; }
        public string Auth { get; }
    }
}
