/*
 * Holds the client's login state. A remembered user passed in at construction is resolved to full
 * user data immediately, and LoginCommand signs a user on through LoginModel. The result becomes a
 * UserModel exposed as LoginAs, which ClientViewModel copies into the main view model before
 * starting the callback cycle. HasServiceTokens reports whether that user has a non-empty services
 * token.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Fenvato.Marketplace.Services.Interface.Authentication;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Marketplace.Client.App.ViewModels
{
    public class LoginViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// Keeps the incoming user only when HasValidData is true, then fetches fresh user data by
        /// login name. Any exception shows an error box and clears both the user and the view data,
        /// so HasUserRemembered becomes false. The backing field is set directly here, so no
        /// LoginAs change is raised.
        /// </summary>
        public LoginViewModel(MarketplaceUserInfo user)
        {
            LoginCommand = new DelegateCommand(OnLoginCommand);

            if (user.HasValidData)
            {
                this.user = user;
            }

            if (this.user != null)
            {
                try
                {
                    var model = new Models.LoginModel();
                    var udata = model.GetUserData(user.LoginName);
                    userModelData = GetUserViewModel(udata);
                    this.user = udata.MarketplaceUserInfo;
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Some error ocurred while trying to authorize your ASK.Fenvato user {0}", this.user.LoginName), "Error", MessageBoxButton.OK);
                    userModelData = null;
                    this.user = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Acts only when the command parameter is a PasswordBox. The sign-on request carries just
        /// the typed LoginName as SignOn. A null result leaves state unchanged; a returned user
        /// sets LoginAs and asks the running App, if it is that type, to show the main window.
        /// </summary>
        private void OnLoginCommand(object obj)
        {
            var pswdbox = obj as System.Windows.Controls.PasswordBox;
            if (pswdbox == null)
                return;

            var mpServices = new Models.LoginModel();
            // The host user signs on with the sign-on typed as the login name.
            var user = mpServices.TryLoginOnMarketplace(new SmartpointUserInfo { SignOn = LoginName });

            if (user != null)
            {
                this.user = user.MarketplaceUserInfo;
                LoginAs = GetUserViewModel(user);
                var app = Application.Current as App;
                app?.ShowMainWindow();
            }
        }

        public bool HasUserRemembered
        {
            get
            {
                return user != null;
            }
        }
        public ICommand LoginCommand { get; private set; }
        public string LoginName
        {
            get
            {
                return loginName;
            }
            set
            {
                loginName = value;
                OnPropertyChanged("LoginName");
            }
        }

        /// <summary>
        /// The setter also raises HasServiceTokens, which is computed from the same field and has
        /// no notification of its own.
        /// </summary>
        public UserModel LoginAs
        {
            get
            {
                return userModelData;
            }
            set
            {
                userModelData = value;
                OnPropertyChanged("LoginAs");
                OnPropertyChanged("HasServiceTokens");
            }
        }
        public bool HasServiceTokens { get { return userModelData != null && !string.IsNullOrEmpty(userModelData.ServicesToken); } }
        #region INotifyPropertyChanged Implementation

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Private helper methods

        /// <summary>
        /// Returns null for null input. LoginId comes from the nested user info, OrganizationGuid
        /// is always empty and LoggedOn is the current UTC time. Agency login mode maps to Admin,
        /// and every other mode maps to Normal.
        /// </summary>
        private UserModel GetUserViewModel(MarketplaceUserData mpFullUserData)
        {
            if (mpFullUserData == null)
                return null;

            return new UserModel
            {
                UserId = mpFullUserData.UserId,
                LoginId = mpFullUserData.MarketplaceUserInfo.LoginName,
                EMailAddress = mpFullUserData.EMailAddress,
                FirstName = mpFullUserData.FirstName,
                LastName = mpFullUserData.LastName,
                MasterCustomerNumber = mpFullUserData.MasterCustomerNumber,
                OrganizationId = mpFullUserData.OrganizationId,
                OrganizationName = mpFullUserData.OrganizationName,
                OrganizationGuid = string.Empty,
                LoggedOn = DateTime.UtcNow,
                Level = mpFullUserData.MarketplaceUserInfo.LoginMode == LoginModes.Agency ? UserModel.UserLevels.Admin : UserModel.UserLevels.Normal,
                ServicesToken = mpFullUserData.ServicesToken
            };
        }
        #endregion

        private MarketplaceUserInfo user;
        private UserModel userModelData;
        private string loginName;
    }
}
