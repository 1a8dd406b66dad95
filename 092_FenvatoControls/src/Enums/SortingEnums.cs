namespace Fenvato.Controls.Enums
{
    /// <summary>
    /// How the user picked a sort.
    /// </summary>
    public enum SortMethod
    {
        /// <summary>
        /// Sorting method via clicking on the column header.
        /// </summary>
        ColumnHeader,

        /// <summary>
        /// Sorting method via specific sorting dropdown list.
        /// </summary>
        DropDownList
    }

    /// <summary>
    /// Enum specifies the order of sorting.
    /// </summary>
    public enum SortOrder
    {
        /// <summary>
        /// None is the default value, so an unset SortOrder means unsorted.
        /// </summary>
        None,
        Ascending,
        Descending
    }
}
