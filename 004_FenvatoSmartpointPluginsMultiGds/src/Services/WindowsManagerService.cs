/*
 * Opens and closes the plugin's dialog windows (sign-on, change passwords and email address) and a
 * browser window. Each dialog is built by GetOrCreateWindow, which first closes any window with
 * the same id and then creates a dialog centred on the current terminal's owner. The dialog is
 * then filled with a view resolved from the Autofac container, with its view model set as
 * DataContext. Closing handlers cancel closing while the view model is busy, and ContentRendered
 * handlers move keyboard focus to the first useful input. OpenSignOnWindow then turns the view
 * model's SignOnResult into its return value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autofac;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services
{
    public class WindowsManagerService : IWindowsManagerService
    {
        private ISmartpointCoreService smartpointCoreService;
        private IComponentContext container;

        public WindowsManagerService(ISmartpointCoreService smartpointCoreService, IComponentContext container)
        {
            this.smartpointCoreService = smartpointCoreService;
            this.container = container;
        }

        public SignOnResult OpenSignOnWindow()
        {
            // The id is shared with CloseSignOnWindow, so closing by id reaches the window opened
            // here.
            ISmartpointWindow signOnWindow = this.GetOrCreateWindow(Properties.NonLocalizableResources.MULTIGDS_WINDOW_ID);

            signOnWindow.Title = Properties.Resources.SIGN_ON;
            // Handlers are attached to the window just returned by GetOrCreateWindow, which has
            // closed any earlier window with this id.
            signOnWindow.Closing += this.SignOnWindow_Closing;
            signOnWindow.ContentRendered += this.SignOnWindow_ContentRendered;

            signOnWindow.Content = this.CreateWindowContent<SignOnView, SignOnViewModel>();

            this.smartpointCoreService.ShowWindow(true, false, signOnWindow);

            // The result is read from the view model right after ShowWindow, so it reflects
            // whatever the view model holds at that point.
            return this.GetSignOnResultFromSignOnWindow(signOnWindow);
        }

        public void CloseSignOnWindow()
        {
            this.CloseWindow(NonLocalizableResources.MULTIGDS_WINDOW_ID);
        }

        public void OpenChangePasswordsWindow()
        {
            ISmartpointWindow changePasswordsWindow = this.GetOrCreateWindow(NonLocalizableResources.CHANGEPASSWORDS_WINDOW_ID);

            changePasswordsWindow.Title = Resources.HEADER_SIGNON_CHANGE_PASS;
            changePasswordsWindow.Closing += this.ChangePasswordsWindow_Closing;
            changePasswordsWindow.ContentRendered += this.ChangePasswordsWindow_ContentRendered;

            changePasswordsWindow.Content = this.CreateWindowContent<ChangePasswordsView, ChangePasswordsViewModel>();

            this.smartpointCoreService.ShowWindow(true, false, changePasswordsWindow);
        }

        public void CloseChangePasswordsWindows()
        {
            this.CloseWindow(NonLocalizableResources.CHANGEPASSWORDS_WINDOW_ID);
        }

        public void OpenEmailAddressWindow(List<MultiGdsConnectionType> connections)
        {
            ISmartpointWindow emailAddressWindow = this.GetOrCreateWindow(NonLocalizableResources.SIGNON_EMAILADDRESS_ID);

            emailAddressWindow.Title = Resources.HEADER_SIGNON_EMAILADDRESS;
            emailAddressWindow.ContentRendered += this.EmailAddressWindow_ContentRendered;

            // Resolved by hand rather than through CreateWindowContent so the view model receives
            // the connections before it becomes the view's DataContext.
            EmailAddressView emailAddressView = this.container.Resolve<EmailAddressView>();
            EmailAddressViewModel emailAddressViewModel = this.container.Resolve<EmailAddressViewModel>();

            emailAddressViewModel.SetConnections(connections);
            emailAddressView.DataContext = emailAddressViewModel;
            emailAddressWindow.Content = emailAddressView;

            this.smartpointCoreService.ShowWindow(true, false, emailAddressWindow);
        }

        public void CloseEmailAddressWindow()
        {
            this.CloseWindow(NonLocalizableResources.SIGNON_EMAILADDRESS_ID);
        }

        public void OpenForgottenPasswordWindow()
        {
            // This window bypasses GetOrCreateWindow, so no earlier window with the same id is
            // closed and no owner is assigned in this method.
            ISmartBrowserWindow forgottenPasswordWindow = this.CreateSmartBrowserWindow(NonLocalizableResources.SIGNON_MYTRALVELPORT_ID, NonLocalizableResources.MYFENVATO_URL);

            // Sized to 90% of the owner, so an owner of 1000 by 800 gives 900 by 720; Owner must
            // already be set by CreateNewSmartBrowserWindow, or reading its Width throws.
            forgottenPasswordWindow.Width = forgottenPasswordWindow.Owner.Width * 0.9;
            forgottenPasswordWindow.Height = forgottenPasswordWindow.Owner.Height * 0.9;

            forgottenPasswordWindow.Show();
            forgottenPasswordWindow.Activate();
        }

        /// <summary>
        /// Keeps the sign-on window open while its view model is busy; for any other content or
        /// DataContext type, e.Cancel is left as it was.
        /// </summary>
        private void SignOnWindow_Closing(object sender, CancelEventArgs e)
        {
            ISmartpointWindow signOnWindow = sender as ISmartpointWindow;

            if (signOnWindow != null && signOnWindow.Content != null)
            {
                if (signOnWindow.Content is SignOnView signOnView)
                {
                    if (signOnView.DataContext is SignOnViewModel signOnViewModel)
                    {
                        e.Cancel = signOnViewModel.IsBusy;
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as the sign-on window: closing is cancelled only while
        /// ChangePasswordsViewModel.IsBusy is true.
        /// </summary>
        private void ChangePasswordsWindow_Closing(object sender, CancelEventArgs e)
        {
            ISmartpointWindow changePasswordsWindow = sender as ISmartpointWindow;

            if (changePasswordsWindow != null && changePasswordsWindow.Content != null)
            {
                if (changePasswordsWindow.Content is ChangePasswordsView changePasswordsView)
                {
                    if (changePasswordsView.DataContext is ChangePasswordsViewModel changePasswordsViewModel)
                    {
                        e.Cancel = changePasswordsViewModel.IsBusy;
                    }
                }
            }
        }

        /// <summary>
        /// Focuses the first TextBox when it is empty, otherwise the first PasswordBox if one
        /// exists; when no TextBox is found, focus is left unchanged.
        /// </summary>
        private void SignOnWindow_ContentRendered(object sender, System.EventArgs e)
        {
            if (sender is ISmartpointWindow signOnWindow && (signOnWindow?.Content as SignOnView) is SignOnView signOnView)
            {
                var textboxes = signOnView?.ConnectionsCollection?.FindVisualChildren<TextBox>();

                if (textboxes != null && textboxes.Any())
                {
                    if (string.IsNullOrWhiteSpace(textboxes.First().Text))
                    {
                        FocusManager.SetFocusedElement(signOnView.ConnectionsCollection, textboxes.First());
                    }
                    else
                    {
                        if (signOnView.ConnectionsCollection.FindVisualChildren<PasswordBox>().Any())
                        {
                            FocusManager.SetFocusedElement(signOnView.ConnectionsCollection, signOnView.ConnectionsCollection.FindVisualChildren<PasswordBox>().First());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts focus on the first PasswordBox inside RootGrid, and does nothing if there is none.
        /// </summary>
        private void ChangePasswordsWindow_ContentRendered(object sender, System.EventArgs e)
        {
            if (sender is ISmartpointWindow changePasswordsWindow && (changePasswordsWindow?.Content as ChangePasswordsView) is ChangePasswordsView changePasswordsView)
            {
                PasswordBox firstPasswordBox = changePasswordsView?.RootGrid?.FindVisualChildren<PasswordBox>()?.FirstOrDefault();

                if (firstPasswordBox != null)
                {
                    FocusManager.SetFocusedElement(changePasswordsView.RootGrid, firstPasswordBox);
                }
            }
        }

        /// <summary>
        /// Focuses the email text box named tbEmailAddress once the content has been drawn.
        /// </summary>
        private void EmailAddressWindow_ContentRendered(object sender, System.EventArgs e)
        {
            if (sender is ISmartpointWindow emailAddressWindow && (emailAddressWindow?.Content as EmailAddressView) is EmailAddressView emailAddressView)
            {
                FocusManager.SetFocusedElement(emailAddressView, emailAddressView.tbEmailAddress);
            }
        }

        /// <summary>
        /// Despite the name, this never returns an existing window, because any window with this id
        /// is closed first and a new dialog is created.
        /// </summary>
        private ISmartpointWindow GetOrCreateWindow(string windowId)
        {
            this.CloseWindow(windowId);

            ISmartDialogWindow window = this.smartpointCoreService.CreateNewSmartDialogWindow(windowId);

            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The owner is assigned only when the new dialog has none, so an owner set by
            // CreateNewSmartDialogWindow is kept.
            if (window.Owner == null)
            {
                window.Owner = this.smartpointCoreService.GetOwnerWindow(this.smartpointCoreService.CurrentSmartTerminalWindow);
            }

            return window;
        }

        /// <summary>
        /// Does nothing when no window has this name; otherwise the window is hidden before the
        /// core service closes it by id.
        /// </summary>
        private void CloseWindow(string windowId)
        {
            ISmartpointWindow window = this.smartpointCoreService.GetWindowByName(windowId);

            if (window != null)
            {
                window.Hide();
                this.smartpointCoreService.CloseWindowByWindowID(windowId);
            }
        }

        /// <summary>
        /// The view model is resolved before the view, then set as the view's DataContext.
        /// </summary>
        private TView CreateWindowContent<TView, TViewModel>()
            where TView : ValidationUserControl
            where TViewModel : ViewModelBase
        {
            TViewModel viewModel = container.Resolve<TViewModel>();
            TView view = container.Resolve<TView>();
            view.DataContext = viewModel;

            return view;
        }

        /// <summary>
        /// With the default empty url, the browser control is created but no page is loaded.
        /// </summary>
        private ISmartBrowserWindow CreateSmartBrowserWindow(string windowId, string url = "")
        {
            var window = this.smartpointCoreService.CreateNewSmartBrowserWindow(windowId);

            var browser = new BrowserControl();
            window.Content = browser;

            if (!string.IsNullOrWhiteSpace(url))
            {
                browser.NavigateTo(url);
            }

            return window;
        }

        /// <summary>
        /// Maps Cancel to Disabled and passes any other result through unchanged, so a view model
        /// holding Cancel yields Disabled. The method returns Cancel only when the content is not a
        /// SignOnView whose DataContext is a SignOnViewModel.
        /// </summary>
        private SignOnResult GetSignOnResultFromSignOnWindow(ISmartpointWindow signOnWindow)
        {
            SignOnResult result = SignOnResult.Cancel;

            if (signOnWindow != null && signOnWindow.Content != null && (signOnWindow.Content is SignOnView))
            {
                if (((SignOnView)signOnWindow.Content).DataContext != null && ((SignOnView)signOnWindow.Content).DataContext is SignOnViewModel)
                {
                    var dataContext = (signOnWindow.Content as SignOnView).DataContext as SignOnViewModel;

                    if (dataContext != null)
                    {
                        if (dataContext.SignOnResult == SignOnResult.Cancel)
                        {
                            result = SignOnResult.Disabled;
                        }
                        else
                        {
                            result = dataContext.SignOnResult;
                        }
                    }
                }
            }

            return result;
        }
    }
}
