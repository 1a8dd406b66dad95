/*
 * Holds one passenger's name, ticket number and selection flag for data binding, and raises
 * PropertyChanged whenever a setter stores a new value. Each setter compares the value first and
 * then notifies through OnPropertyChanged with the property's own name. NameTktUnion is built from
 * the two strings each time it is read.
 */
namespace Fenvato.EMDGenerator
{
    using System.ComponentModel;
    
    public class PassengerAndTicketPair : INotifyPropertyChanged
    {
            private string name = string.Empty;
            private bool selected = false;            
            private string ticketNumber = string.Empty;

            // Public Properties
            public bool IsSelected
            {
                get
                {
                    return this.selected;
                }
                set
                {
                    // Skipping equal values means bindings get no event when nothing changed.
                    if (value != this.selected)
                    {
                        this.selected = value;
                        OnPropertyChanged("IsSelected");
                    }
                }
            }

            public string TicketNumber
            {
                get
                {
                    return this.ticketNumber;
                }
                set
                {
                    if (value != this.ticketNumber)
                    {
                        this.ticketNumber = value;
                        OnPropertyChanged("TicketNumber");
                    }
                }
            }            

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    if (value != this.name)
                    {
                        this.name = value;
                        OnPropertyChanged("Name");
                    }
                }
            }

            public string NameTktUnion
            {
                get
                {
                    // For Name "Ann" and TicketNumber "123" this gives "Ann 123"; no event ever
                    // names this property, so bound views only see a new value when they read it
                    // again.
                    return this.Name + " " + this.TicketNumber;
                }
            }


                          
            public event PropertyChangedEventHandler PropertyChanged;

            // Create the OnPropertyChanged method to raise the event
            protected void OnPropertyChanged(string name)
            {
                // Copying the delegate first means a handler removed between the null check and
                // the call cannot cause a null invocation.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }       
    }
}
