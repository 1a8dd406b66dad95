/*
 * Tags each loaded row of a RadGridView with its position among the GridViewRow containers
 * currently found under the grid, leaving out the new-row placeholder.
 */
using System.Linq;
using System.Windows.Interactivity;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class RowAutomationIdSetterBehavior : Behavior<RadGridView>
    {
        #region Overrides

        protected override void OnAttached()
        {
            AssociatedObject.RowLoaded += OnRowLoaded;
        }

        #endregion

        #region Events

        private void OnRowLoaded(object sender, RowLoadedEventArgs e)
        {
            var gridViewRow = e.Row as GridViewRow;
            if (e.Row != null && AssociatedObject.Items != null) {
                var rows = AssociatedObject.ChildrenOfType<GridViewRow>().Where(r => !(r is GridViewNewRow)).ToList();
                if (rows.Any()) {
                    // The third such row gets Tag 2. A row missing from that list, such as a
                    // loaded row that is not a GridViewRow, gets -1.
                    e.Row.Tag = rows.IndexOf(gridViewRow);
                }
            }
        }

        #endregion
    }
}
