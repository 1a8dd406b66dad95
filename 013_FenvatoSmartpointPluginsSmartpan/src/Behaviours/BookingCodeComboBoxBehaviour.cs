/*
 * When a booking code combo box inside a grid loses focus, this copies the segment status of its
 * bound leg onto every leg that the grid's edit tab view model returns as married to it.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Interactivity;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Plugins.Smartpanel.Edit.ViewModel;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Edit.Behaviours
{ 
	public class BookingCodeComboBoxBehaviour : Behavior<RadComboBox>
	{
		#region Overridden methods
        
		protected override void OnAttached()
		{
			// Only LostFocus is handled, so the status is copied once the user leaves the box
			// rather than on each selection change.
			AssociatedObject.LostFocus += OnLostFocus;
		}
		
		#endregion Overridden methods

        #region Project methods

        /// <summary>
        /// Called when the booking code dropdown looses the focus.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args.</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // The grid ancestor provides the view model. If the combo box is not inside a
            // RadGridView, nothing happens.
            RadGridView gridView = AssociatedObject.ParentOfType<RadGridView>();

            if (gridView != null)
            {
                IEditLegModel currentEditLeg = (this.AssociatedObject.DataContext as IEditLegModel);
                EditTabViewModel editTabViewModel = gridView.DataContext as EditTabViewModel;
                
                // If either data context is not of the expected type, the focus loss is ignored.
                if (editTabViewModel != null && currentEditLeg != null)
                {
                    var married = editTabViewModel.GetCollectionEditSegmentsMarried(currentEditLeg);

                    // ToList is needed to use List.ForEach, which overwrites each married leg's
                    // status with the current leg's value.
                    married.ToList().ForEach(x => x.SelectedSegmentStatusValue = currentEditLeg.SelectedSegmentStatusValue);
                }
            }
        }
        #endregion Project methods

    }
}
