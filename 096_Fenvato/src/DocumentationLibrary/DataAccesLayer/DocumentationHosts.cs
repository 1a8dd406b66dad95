namespace Fenvato.DocumentationLibrary.DataAccesLayer.Categories.Common
{
    /// <summary>
    /// The host a documentation entry is written for: Adb (any host but Elsavan) or Gal
    /// (Elsavan).
    /// </summary>
    public enum DocumentationHosts
    {
        Adb,
        Gal
    }
}
