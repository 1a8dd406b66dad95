namespace Fenvato.Smartpoint.Enterprise.Highlighting.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// The text of a policy message in the agent alerts panel (data context: a PolicyMessageModel).
    /// </summary>
    public partial class PolicyTextMessageView : UserControl
    {
        public PolicyTextMessageView()
        {
            this.InitializeComponent();
        }
    }
}
