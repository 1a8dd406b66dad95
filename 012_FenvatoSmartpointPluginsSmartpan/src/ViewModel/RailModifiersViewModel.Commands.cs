namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel
{
    /// <summary>
    /// The dialog's buttons: apply keeps the edited modifiers on the leg, cancel puts back the
    /// choices the leg had when the dialog was loaded.
    /// </summary>
    public partial class RailModifiersViewModel
    {
        private void ApplyModifiers(object parameter)
        {
            if (this.currentRailLegModel != null)
            {
                // Assigned again so the leg tells its modifiers button that they changed.
                this.currentRailLegModel.RailModifiersModel = this.currentRailModifiersModel;
            }
        }

        private void CancelModifiers(object parameter)
        {
            if (this.currentRailModifiersModel != null && this.copyRailModifiersModel != null)
            {
                this.currentRailModifiersModel.SingleVia = this.copyRailModifiersModel.SingleVia;
                this.currentRailModifiersModel.DoubleVia = this.copyRailModifiersModel.DoubleVia;
                this.currentRailModifiersModel.MaximunConnectionsCode = this.copyRailModifiersModel.MaximunConnectionsCode;
                this.currentRailModifiersModel.FlexibilityCode = this.copyRailModifiersModel.FlexibilityCode;
                this.currentRailModifiersModel.IsFlexibilitySelected = this.copyRailModifiersModel.IsFlexibilitySelected;
                this.currentRailModifiersModel.IsConnectionsSelected = this.copyRailModifiersModel.IsConnectionsSelected;
                this.currentRailModifiersModel.IsSingleVia = this.copyRailModifiersModel.IsSingleVia;
                this.currentRailModifiersModel.IsDoubleVia = this.copyRailModifiersModel.IsDoubleVia;
            }
        }
    }
}
