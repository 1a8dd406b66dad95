/*
 * Plugin entry point that owns one shared advanced-sell window and answers two host commands.
 * Execute creates and registers that window in AdvancedSell and hooks Closing so the window is
 * hidden rather than closed. This lets ShowAdvancedSell and the response screen's back link show
 * the same instance again, so Execute has to run before either. ShowAdvancedSell puts a new
 * AdvancedSellControl into the window. SellRoomRate books the room through the connection's
 * factory and replaces the terminal content with a HotelSellResponseScreen. Both commands read the
 * same parameter keys, log and rethrow the host's Desktop exceptions, and show any other
 * exception's message in the terminal.
 */
namespace Fenvato.Smartpoint.Plugins.HotelSell
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Fenvato.Smartpoint.Common;
    using Fenvato.TravelData.Search;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using System.ComponentModel;

    /// <summary>
    /// Entry Class
    /// </summary>
    [SmartPointPlugin(Developer = "Plugin Developer", Company = "Fenvato", Description = "Hotel Selling", Version = "1.0", Build = "1")]
    public class HotelSell : HostPlugin
    {
        /// <summary>
        /// Smartpoint Window 
        /// </summary>
        public static SmartpointWindow AdvancedSell;

        
        #region Public Methods

        /// <summary>
        /// Method Called by the Command "ShowAdvancedSell" to show the advanced sell window
        /// </summary>
        /// <param name="pluginSender">A reference to the plugin that sent the original message.  May be null.</param>
        /// <param name="parameters">Any message data.  May be null.</param>
        [PluginInvokedMethod(Command = "ShowAdvancedSell")]
        public Dictionary<string, object> ShowAdvancedSell(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // Nothing is added to this dictionary, so whenever the method returns, the host gets
            // an empty one, whether the window opened or an error was shown.
            Dictionary<string, object> returnParameters = new Dictionary<string, object>();
            try
            {
                // HotelRoom, Parent, PreviousScreen and HotelSearch are required keys. A missing
                // key throws KeyNotFoundException, and a value of the wrong type fails its cast;
                // the general catch below logs both and reports them in the terminal.
                HotelRoom hotelRoom = (HotelRoom)parameters["HotelRoom"];

                SmartParagraph parent = (SmartParagraph)parameters["Parent"];
                PositionedFlowDocument previousScreen = (PositionedFlowDocument)parameters["PreviousScreen"];

                HotelSearch hotelSearchProperty = (HotelSearch)parameters["HotelSearch"];
                // InsertAfter is optional: an absent or null entry leaves pos null, otherwise the
                // value must be a boxed int for the cast to succeed.
                int? pos = null;
                if (parameters.ContainsKey("InsertAfter")
                    && parameters["InsertAfter"] != null)
                {
                    pos = (int)parameters["InsertAfter"];
                }

                AdvancedSellControl hotelSell = new AdvancedSellControl(
                    hotelSearchProperty, 
                    hotelRoom,
                    parent,
                    previousScreen
                    ,pos
                    );
                // Assigning Content replaces any control from an earlier call, so the shared
                // window shows the room from this call.
                AdvancedSell.Content = hotelSell;
                AdvancedSell.SizeToContent = SizeToContent.WidthAndHeight;
                // Owning the window by the terminal's parent window keeps it above that window and
                // minimizes it along with it.
                AdvancedSell.Owner = App.UIHelper.CurrentTEControl.GetParentWindow();
                AdvancedSell.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                // Topmost is set before Show and cleared further down, so the window comes to the
                // front when it appears but afterwards behaves as a normal window.
                AdvancedSell.Topmost = true;
                AdvancedSell.Show();
                AdvancedSell.Focusable = true;
                AdvancedSell.Focus();

                // Focus moves in turn to the window, the control and then the room-count combo, so
                // the keyboard starts on NumberOfRoomsCombo.
                hotelSell.Focusable = true;
                hotelSell.Focus();

                hotelSell.NumberOfRoomsCombo.Focusable = true;
                hotelSell.NumberOfRoomsCombo.Focus();
                hotelSell.ForceCursor = true;


                AdvancedSell.Topmost = false;
                AdvancedSell.Show();


            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                // Host Desktop exceptions are only logged at verbose level and rethrown for the
                // host to handle; they never reach the general handler below.
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing ShowAdvancedSell method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopGeneralException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ShowAdvancedSell method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopKeyboardLockedException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ShowAdvancedSell method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopResponseNullException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and its message shown in the terminal instead of
                // propagating. This includes a missing parameter key or an AdvancedSell not yet
                // created by Execute.
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }

            return returnParameters;
        }

        /// <summary>
        /// Method Called by the Command "BuyHotelSegment" to sell the selected room rate
        /// </summary>
        /// <param name="pluginSender">A reference to the plugin that sent the original message.  May be null.</param>
        /// <param name="parameters">Any message data.  May be null.</param>
        [PluginInvokedMethod(Command = "BuyHotelSegment")]
        public Dictionary<string, object> SellRoomRate(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> returnParameters = new Dictionary<string, object>();
            try
            {
                // Returns null when the connection factory is not a ElsavanFactory, and the
                // BookHotelSegment call then throws a NullReferenceException.
                ElsavanFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;

                // Same required keys and optional InsertAfter as in ShowAdvancedSell.
                HotelRoom hotelRoom = (HotelRoom)parameters["HotelRoom"];
                SmartParagraph parent = (SmartParagraph)parameters["Parent"];
                HotelSearch hotelSearchProperty = (HotelSearch)parameters["HotelSearch"];
                PositionedFlowDocument previousScreen = (PositionedFlowDocument)parameters["PreviousScreen"];
                int? pos = null;
                if (parameters.ContainsKey("InsertAfter")
                    && parameters["InsertAfter"] != null)
                {
                    pos = (int)parameters["InsertAfter"];                   
                }

                // Booking options come from the search, and HasBookingParameters decides whether
                // any of them are sent.
                HotelBookingParameters hotelParameters =
                    new HotelBookingParameters(hotelSearchProperty);

                if (HasBookingParameters(hotelParameters))
                {
                    // HasBookingParameters counts NumberOfRooms > 0 as an option, so this branch
                    // runs only when another option is set with zero rooms. For example, one crib
                    // and zero rooms becomes one crib and one room.
                    if (hotelParameters.NumberOfRooms == 0)
                        hotelParameters.NumberOfRooms = 1;
                }
                else
                {
                    // With no option set, null goes both to the factory and to the response
                    // screen, which then skips every optional-keyword check when finding the sold
                    // segment.
                    hotelParameters = null;
                }
                BookingFileResponse bookingFileResponse = null;
                // With an InsertAfter position, the overload taking the position plus false and
                // null is used; otherwise the two-argument overload is called.
                if (pos.HasValue)
                {
                    bookingFileResponse = factory.BookHotelSegment(hotelRoom, hotelParameters, pos.Value, false, null);
                }
                else
                {
                    bookingFileResponse = factory.BookHotelSegment(hotelRoom, hotelParameters);
                }

                HotelSellResponseScreen hotelSellResponse = new HotelSellResponseScreen(
                    bookingFileResponse, hotelRoom, hotelParameters, parent, previousScreen);

                // The response screen keeps the parent and previous screen so its back link can
                // restore the earlier view.
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, hotelSellResponse, true);
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing SellRoomRate method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopGeneralException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing SellRoomRate method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopKeyboardLockedException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing SellRoomRate method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopResponseNullException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // As in ShowAdvancedSell, other failures, including one from the booking call, are
                // logged and shown in the terminal, and the empty dictionary is returned.
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }

            return returnParameters;
        }

        /// <summary>
        /// Plugin Execution Methods
        /// </summary>
        public override void Execute()
        {

            // Created once and stored in the static field, so later commands and the response
            // screen's back link all use this same window.
            AdvancedSell = SmartpointWindow.CreateControl("HotelSellForm");
            AdvancedSell.ResizeMode = ResizeMode.NoResize;
            AdvancedSell.Title = TranslationManager.Instance.Translate("ADVANCED_SELL_WINDOW_TITLE").ToString();


            // Width follows the current terminal control when one exists, else the primary screen
            // width. ShowAdvancedSell later switches the window to SizeToContent.WidthAndHeight.
            if (App.UIHelper.CurrentTEControl != null)
            {
                AdvancedSell.Width = App.UIHelper.CurrentTEControl.Width;
            }
            else
            {
                AdvancedSell.Width = SystemParameters.PrimaryScreenWidth;
            }

            // The handler cancels every close and hides the window instead, because a closed WPF
            // window cannot be shown again and AdvancedSell must stay reusable.
            AdvancedSell.Closing += new System.ComponentModel.CancelEventHandler(BrowserWindow_Closing);

            // Registra la ventana en el administrador de ventanas de Smartpoint
            App.UIHelper.RegisterUIElement(AdvancedSell as FrameworkElement);

            App.UIHelper.EmbedInDesktop(AdvancedSell);
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Has Booking Parameters Method
        /// </summary>
        /// <param name="parameters">Booking Parameters Info</param>
        /// <returns>true if has parameters</returns>
        private bool HasBookingParameters(HotelBookingParameters parameters)
        {
            // Each check only raises the flag, so any one of adult or child rollaways, cribs,
            // rooms, a frequent guest or a corporate discount number gives true. If all are zero,
            // null or empty, the result is false.
            bool hasParameters = false;
            if (parameters.NumberOfAdultRollaways > 0)
                hasParameters = true;
            if (parameters.NumberOfChildRollaways > 0)
                hasParameters = true;
            if (parameters.NumberOfCribs > 0)
                hasParameters = true;
            if (parameters.NumberOfRooms > 0)
                hasParameters = true;
            if (parameters.FrequentGuest != null)
                hasParameters = true;
            if (!string.IsNullOrEmpty(parameters.CorporateDiscountNumber))
                hasParameters = true;

            return hasParameters;
        }

        /// <summary>
        /// Nuevo Browser Window Closing method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowserWindow_Closing(object sender, CancelEventArgs e)
        {
            // Only a window sender is hidden, but the close is cancelled in every case, including
            // the title-bar close button.
            SmartpointWindow windowResult = sender as SmartpointWindow;
            if (windowResult != null)
            {
                windowResult.Topmost = false;
                windowResult.Hide();
            }

            e.Cancel = true;
        }



        #endregion


    }
}
