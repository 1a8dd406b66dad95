/*
 * Shared base for reason-code inputs. It holds the display title, placeholder and visibility, an
 * error flag that notifies bindings, and a GetValue that subclasses override to return the entered
 * value.
 */
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
    public class ReasonCodeViewModel : ValidationViewModelBase
    {
        private bool reasonCodeHasErrors;

        public bool ShowControl
        {
            get;set;
        }

        public bool ReasonCodeHasErrors
        {
            get { return this.reasonCodeHasErrors; }
            // Only this property raises a change notification; the auto-properties here do not.
            set
            {
                this.reasonCodeHasErrors = value;
                this.OnPropertyChanged("ReasonCodeHasErrors");
            }
        }

        public string TxtTitle
        {
            get;set;
        }
        
        public string PlaceHolder
        {
            get;set;
        }

        public virtual string GetValue
        {
            get;set;
        }
    }
}
