namespace Fenvato.GallaDor.Business.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The texts of the business services (the default flow's name, the PNR Assist menu and
    /// messages), read from their embedded resources.
    /// </summary>
    public class Resource
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Fenvato.GallaDor.Business.Properties.Resource", typeof(Resource).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string DEFAULT_FLOW_NAME => ResourceManager.GetString("DEFAULT_FLOW_NAME", Culture);

        public static string AUTHORIZATIONERROR => ResourceManager.GetString("AUTHORIZATIONERROR", Culture);

        public static string PnrAssistInfoText => ResourceManager.GetString("PnrAssistInfoText", Culture);

        public static string PnrAssistMenuLabel => ResourceManager.GetString("PnrAssistMenuLabel", Culture);

        public static string Web_service_cache_reset => ResourceManager.GetString("Web_service_cache_reset", Culture);
    }
}
