using Fenvato.Marketplace.Services.Interface.Authentication;

namespace Fenvato.Marketplace.Common
{
    /// <summary>
    /// The marketplace user of this process. LoginData is never null: until a user is set it is an
    /// empty login (HasValidData false), so no user counts as logged.
    /// </summary>
    public class MarketplaceLoginHelper
    {
        private static readonly MarketplaceLoginHelper instance = new MarketplaceLoginHelper();

        private MarketplaceUserInfo loginData = new MarketplaceUserInfo();

        private MarketplaceLoginHelper()
        {
        }

        public static MarketplaceLoginHelper Instance
        {
            get { return instance; }
        }

        public MarketplaceUserInfo LoginData
        {
            get { return loginData; }
            set { loginData = value ?? new MarketplaceUserInfo(); }
        }

        public bool IsLoggedUser
        {
            get { return loginData.HasValidData; }
        }
    }
}
