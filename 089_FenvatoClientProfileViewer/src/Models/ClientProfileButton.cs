/*
 * Wraps a labelled button for data binding: its lazily built RelayCommand passes the invoked
 * parameter to whatever delegate ButtonActionFunc holds, ignoring that delegate's bool result.
 */
using System;
using Fenvato.TravelData;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using System.ComponentModel;

namespace Fenvato.ClientProfileViewer.Models
{
    public class ClientProfileButton : INotifyPropertyChanged
    {
        public string ButtonName { get; set; }



        private ICommand buttonCommand;
        public ICommand ButtonCommand
        {
            get
            {
                if (buttonCommand == null)
                {
                    // Built on first read and cached, so every binding shares one command;
                    // ButtonActionFunc is read at each execution, so it can be replaced after
                    // binding.
                    buttonCommand = new RelayCommand(new Action<object>(ButtonAction));
                }
                return buttonCommand;
            }
        }


        private void ButtonAction(object selectedValue)
        {
            // With no delegate assigned, executing the command does nothing.
            if (ButtonActionFunc != null)
            {
                ButtonActionFunc.Invoke(selectedValue);
            }
        }

        private Func<object, bool> buttonActionFunc;
        public Func<object, bool> ButtonActionFunc
        {
            get { return buttonActionFunc; }
            set { buttonActionFunc = value; }
        }



        public object ButtonCommandParameter { get; set; }





        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local first keeps a handler that unsubscribes after the null check from
            // causing a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
