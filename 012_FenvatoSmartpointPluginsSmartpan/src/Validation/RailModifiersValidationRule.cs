/*
 * WPF binding-group validation rule for the rail modifiers form. It takes the view model from the
 * first bound item and reads its modifiers model, but returns a successful result with the content
 * "TRUE" whatever the input, so it never stops the binding group from committing.
 */
using System.Windows.Controls;

using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Validation
{
    public class RailModifiersValidationRule : ValidationRule
    {
        #region Methods

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            System.Windows.Data.BindingGroup bindingGroup = value as System.Windows.Data.BindingGroup;
            RailModifiersViewModel viewModel = null;

            if (bindingGroup?.Items != null)
            {
                if (bindingGroup.Items.Count > 0)
                {
                    viewModel = bindingGroup.Items[0] as RailModifiersViewModel;
                }

                IRailModifiersModel modifiersModel = viewModel?.CurrentRailModifiersModel;
            }

            return new ValidationResult(true, "TRUE");
        }

        #endregion
    }
}
