namespace Fenvato.Smartpoint.Plugins.Smartpanel.Properties
{
    /// <summary>
    /// Strings the code reads from this resource class that its designer file does not list; each
    /// is looked up by its own name in the same resource set.
    /// </summary>
    public partial class NonLocalizableResources
    {
        /// <summary>The carrier preference modifier "@".</summary>
        public static string AT => ResourceManager.GetString("AT", Culture);

        /// <summary>The carrier exclusion modifier "/".</summary>
        public static string SLASH => ResourceManager.GetString("SLASH", Culture);

        /// <summary>The carrier inclusion modifier "+".</summary>
        public static string PLUS => ResourceManager.GetString("PLUS", Culture);
    }
}
