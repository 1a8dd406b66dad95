namespace Fenvato.Helper
{
    /// <summary>Horizontal alignment of a cell or row of an ExcelSheet; Default is Excel's general alignment.</summary>
    public enum TextAlignment
    {
        Default,
        Left,
        Center,
        Right
    }
}
