namespace Fenvato.DocumentationLibrary.Properties
{
    /// <summary>
    /// The library's strings (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fenvato.DocumentationLibrary.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        /// <summary>
        /// Gets the text of a documentation entry that deletes a remark group; {0} is the group.
        /// </summary>
        internal static string DELETE_GROUP_FORMAT
        {
            get { return ResourceManager.GetString("DELETE_GROUP_FORMAT"); }
        }
    }
}
