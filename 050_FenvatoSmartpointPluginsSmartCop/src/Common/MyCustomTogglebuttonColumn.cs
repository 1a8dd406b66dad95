/*
 * Defines a Telerik grid column whose cells are toggle buttons that open and close their row's
 * details. Each cell's toggle binds its checked state to the column's DataMemberBinding and its
 * visibility to ToggleButtonVisibility. The row's DetailsVisibility is bound two-way to the
 * toggle's IsChecked through a BooleanToVisibilityConverter, so checking the button shows the
 * details and unchecking collapses them.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class MyCustomTogglebuttonColumn : GridViewBoundColumnBase
    {
        private Binding _toggleButtonVisibility;

        /// <summary>
        /// The getter always returns null, so the column shows no header text, while any value that
        /// is set is still stored on the base.
        /// </summary>
        public override object Header
        {
            get
            {
                return null;
            }
            set
            {
                base.Header = value;
            }
        }

        public Binding ToggleButtonVisibility
        {
            get
            {
                return this._toggleButtonVisibility;
            }
            set
            {
                this._toggleButtonVisibility = value;
            }
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var toggle = new GridViewToggleButton()
            {
                Margin = new Thickness(3)
            };
            toggle.SetBinding(ToggleButton.IsCheckedProperty, DataMemberBinding);
            toggle.SetBinding(GridViewToggleButton.VisibilityProperty, ToggleButtonVisibility);
            // Only cells whose parent row is a GridViewRow get the details binding; other cells
            // get just the toggle.
            if (cell.ParentRow is GridViewRow row)
            {
                row.SetBinding(GridViewRow.DetailsVisibilityProperty,
                    new Binding("IsChecked")
                    {
                        Source = toggle,
                        Converter = new BooleanToVisibilityConverter(),
                        Mode = BindingMode.TwoWay
                    });
            }

            return toggle;
        }

        public MyCustomTogglebuttonColumn() : base()
        {
            // With CellClick as the edit trigger, a click on a cell puts it into edit mode.
            this.EditTriggers = GridViewEditTriggers.CellClick;
        }
    }
}
