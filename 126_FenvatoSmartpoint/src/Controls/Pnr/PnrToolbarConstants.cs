namespace Fenvato.Smartpoint.Controls.Pnr
{
    /// <summary>
    /// Names the PNR toolbar uses: its shopping cart buttons and the parameter of the cart
    /// command.
    /// </summary>
    public static class PnRToolbarconstants
    {
        public const string SHOPPING_CART_BUTTON_STYLE = "ShoppingCartButtonStyle";
        public const string NOT_BOOTKED_SHOPPING_CART_BUTTON_AUTOMATIONID = "NotBookedShoppingCartButton";
        public const string BOOTKED_SHOPPING_CART_BUTTON_AUTOMATIONID = "BookedShoppingCartButton";
        public const string BOOKING_FILE_PARAMETER = "BookingFile";
    }
}

namespace IO.Swagger.ViewModel
{
    /// <summary>
    /// The plug-in commands of the widgets toolbar and the names of their parameters.
    /// </summary>
    public static class Constants
    {
        public static class WidgetsToolbarMethods
        {
            public const string SHOW_SHOPING_CART = "ShowShoppingCart";
            public const string IS_DIRECT_CONNECT_CARRIER = "IsDirectConnectCarrier";
            public const string IS_DIRECT_CONNECT_CARRIER_RESULT = "IsDirectConnect";
        }

        public static class PluginCore
        {
            public const string CARRIER_CODE_PARAMETER = "CarrierCode";
            public const string COMMON_CONNECTION = "Connection";
        }
    }
}
