namespace Fenvato.Smartpoint.Enterprise.Highlighting.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The highlighting's texts shown to the agent, read from their embedded resources.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Fenvato.Smartpoint.Enterprise.Highlighting.Properties.Resources", typeof(Resources).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string POLICIES_MESSAGE_FROM_AGENT => ResourceManager.GetString("POLICIES_MESSAGE_FROM_AGENT", Culture);
    }
}
