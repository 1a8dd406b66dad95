namespace Fenvato.Smartpanel.Core.Helpers
{
    using System.Linq;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Move To Next Element Helper
    /// </summary>
    public class MoveToNextElementHelper
    {
        /// <summary>
        /// Instance
        /// </summary>
        private static volatile MoveToNextElementHelper instance;

        /// <summary>
        /// Parameter to locked instance
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Gets the tab or enter key pressed to move next.
        /// </summary>
        /// <value>
        /// The tab or enter key pressed to move next.
        /// </value>
        private int tabOrEnterKeyPressedToMoveNext;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static MoveToNextElementHelper Instance
        {
            get
            {
                // The volatile field and second null check inside the lock keep two threads from
                // each building an instance, and let other threads see only a fully built one.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new MoveToNextElementHelper();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selection is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is selection active; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectionActive { get; set; }

        /// <summary>
        /// Gets or sets the text of the search.
        /// </summary>
        /// <value>
        /// The text of the search.
        /// </value>
        public string SearchText { get; set; }

        /// <summary>
        /// Advances to next element.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void AdvanceToNextElement(object obj)
        {
            // The counter is 1 when MoveToNextElement ran with non-empty search text, so the move
            // waits until no selection is active; 2 or more always moves.
            if (((this.tabOrEnterKeyPressedToMoveNext == 1) && (this.IsSelectionActive == false)) || /* Enter press and selection not active */
                (this.tabOrEnterKeyPressedToMoveNext > 1)) /* Tab or Enter press */
            {
                var rgv = obj as RadGridView;
                if (rgv != null)
                {
                    int colIndex = 0;
                    GridViewColumn nextColumnToEdit;
                    bool isEditable = false;
                    do
                    {
                        if (rgv.CurrentColumn != null)
                        {
                            colIndex = rgv.CurrentColumn.DisplayIndex;
                            // Wraps past the last column: with 5 columns and display index 4,
                            // colIndex becomes -1, so column 0 comes next.
                            if (colIndex + 1 >= rgv.Columns.Count)
                            {
                                colIndex = -1;
                            }

                            nextColumnToEdit = rgv.Columns[colIndex + 1];

                            var selectedIndex = rgv.Items.IndexOf(rgv.SelectedItem);
                            if (selectedIndex < 0)
                            {
                                this.tabOrEnterKeyPressedToMoveNext = 0;
                                break;
                            }

                            // Stays on the selected row and opens the next column's cell for
                            // editing.
                            rgv.CurrentCellInfo = new GridViewCellInfo(rgv.Items[selectedIndex], nextColumnToEdit);
                            rgv.BeginEdit();

                            // A hidden column leaves isEditable false, so the loop steps on from
                            // the column it just landed on.
                            if (nextColumnToEdit.IsVisible == false)
                            {
                                isEditable = false;
                            }
                            else
                            {
                                isEditable = true;
                                // A visible column ends the move; resetting to 0 stops the
                                // increment at the end of this method from arming another move.
                                this.tabOrEnterKeyPressedToMoveNext = 0;
                            }
                        }

                        // If the current cell's column still has the display index this pass began
                        // with, the loop ends here instead of repeating.
                        if (colIndex == rgv.CurrentCellInfo.Column.DisplayIndex)
                        {
                            isEditable = true;
                            this.tabOrEnterKeyPressedToMoveNext = 0;
                        }
                    }
                    while (isEditable == false);

                    /* Focus the RGV */
                    rgv.Focus();

                    if (this.IsSelectionActive)
                    {
                        this.IsSelectionActive = false;
                    }
                }
            }

            // A call that did not move raises the counter, so a 1 held back by an active selection
            // becomes 2 and the next call moves.
            if (this.tabOrEnterKeyPressedToMoveNext > 0)
            {
                this.tabOrEnterKeyPressedToMoveNext++;
            }
        }

        /// <summary>
        /// Moves to next element.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void MoveToNextElement(object obj)
        {
            // Only an empty string gives 2 and moves at once; any other text, null included, gives
            // 1.
            this.tabOrEnterKeyPressedToMoveNext = this.SearchText == string.Empty ? 2 : 1;
            this.AdvanceToNextElement(obj);
        }

        /// <summary>
        /// Deletes the move.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void DeleteMove(object obj)
        {
            // Disarms any pending move and clears the selection and search state.
            this.tabOrEnterKeyPressedToMoveNext = 0;
            this.IsSelectionActive = false;
            this.SearchText = string.Empty;
        }
    }
}
