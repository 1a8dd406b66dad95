using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// A combo box the agent can also type into (the currency box of the hotel list).
    /// </summary>
    public class EditableComboBox : ComboBox
    {
        public EditableComboBox()
        {
            IsEditable = true;
        }
    }
}
