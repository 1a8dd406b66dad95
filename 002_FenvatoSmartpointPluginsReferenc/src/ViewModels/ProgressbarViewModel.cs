/*
 * Exposes a progress value and a text for binding; each setter stores the value and raises a
 * change notification named after its property, even when the value is unchanged.
 */
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.ViewModels
{
    public class ProgressbarViewModel : ViewModelBase
    {
        private double currentValue;
        public double CurrentValue 
        {
            get { return currentValue; }
            set
            {
                currentValue = value;
                base.OnPropertyChanged("CurrentValue");
            }
        }

        private string text;
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                base.OnPropertyChanged("Text");
            }
        }
    }
}
