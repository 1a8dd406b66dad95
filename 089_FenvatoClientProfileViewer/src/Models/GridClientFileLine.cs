namespace Fenvato.ClientProfileViewer.Models
{
    /// <summary>
    /// A client file line shown in the grid of optional lines.
    /// </summary>
    public class GridClientFileLine : LineClientFile
    {
    }
}
