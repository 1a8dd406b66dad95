/*
 * A toggle button that cannot be unchecked by clicking: once IsChecked is true, OnClick returns
 * early and the base toggle never runs.
 */
using System.Windows.Controls.Primitives;

namespace Fenvato.Controls.Controls.Buttons
{

    public partial class FlatButton : ToggleButton
    {
        public FlatButton() 
        {
            InitializeComponent();
        }

        protected override void OnClick()
        {
            // A null IsChecked (the indeterminate state) falls through to the base click.
            if (IsChecked.HasValue)
            {
                if (IsChecked.Value)
                {
                    return;
                }
            }

            base.OnClick();
        }
    }
}
