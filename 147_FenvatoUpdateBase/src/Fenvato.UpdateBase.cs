/*
 * Holds three strings for an update entry, each stored and returned by a plain property with no
 * checks, so null or empty values pass through unchanged.
 */
namespace Fenvato.UpdateBase
{
  internal class UpdateInfo
  {
    private string realName;
    private string downloadName;
    private string version;

    public string RealName
    {
      get
      {
        return this.realName;
      }
      set
      {
        this.realName = value;
      }
    }

    public string DownloadName
    {
      get
      {
        return this.downloadName;
      }
      set
      {
        this.downloadName = value;
      }
    }

    /// <summary>
    /// Version is kept as free text, and nothing here parses or compares it.
    /// </summary>
    public string Version
    {
      get
      {
        return this.version;
      }
      set
      {
        this.version = value;
      }
    }
  }
}
