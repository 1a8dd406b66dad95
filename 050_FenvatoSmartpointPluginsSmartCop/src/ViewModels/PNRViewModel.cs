/*
 * Loads the booking file of the terminal's current connection and exposes its passengers, flights,
 * hotels, cars, fares and remarks to the PNR tab, with a visibility flag for each section. The
 * constructor fills the collections through PNRHelper only for sections that have data, so an
 * empty section leaves its property null and its Has… flag Collapsed. It also restores the
 * three-part name format from PNRSettings. The Name1–Name3 setters feed NamePreview, which writes
 * the combined pattern back into those settings. The Copy command renders the booking file and
 * settings as HTML and plain text through HtmlHelper and places both on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using Fenvato.Logging;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.TravelData;
using ClipboardHelper = Fenvato.Smartpoint.Plugins.SmartCopy.Common.ClipboardHelper;
using HotelSegment = Fenvato.Smartpoint.Plugins.SmartCopy.Model.HotelSegment;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{
    public class PNRViewModel : ViewModelBase
    {
        #region Private Variables

        /// <summary>
        /// Booking file read once in the constructor. It is null when none could be loaded, which
        /// makes every section property report no data.
        /// </summary>
        private BookingFile _bookingFile;
        
        /// <summary>
        /// Backing field for IsEnabled; stays false when no booking file is loaded.
        /// </summary>
        private bool isEnabled;
        private RelayCommand _saveCommand;
        private RelayCommand _copyCommand;
        /// <summary>
        /// Settings passed to HtmlHelper when copying. NamePreview keeps its NameFormat in step
        /// with the name parts.
        /// </summary>
        private PNRSettings _settings;
        private List<Item> _nameItems;
        private ObservableCollection<Name> _passengers;
        private ObservableCollection<HotelSegment> _hotels;
        private ObservableCollection<Fare> _fares;
        private ObservableCollection<Remark> _remarks;
        /// <summary>
        /// The three name parts hold tokens such as "[TTL]", "[FNM]" and "[LNM]", chosen from
        /// NameItems.
        /// </summary>
        private string _name1;
        private string _name2;
        private string _name3;
        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// Order matters here. Settings must exist before the name parts are set, because each Name
        /// setter raises NamePreview, and that getter writes to Settings.
        /// </summary>
        public PNRViewModel()
        {
            Settings = new PNRSettings();

            // Choices for each name part: Text is the display label and Value is the token stored
            // in the name format.
            NameItems = new List<Item>()
                {
                    new Item(){Text = "Title", Value = "[TTL]"},
                    new Item(){Text = "First Name", Value = "[FNM]"},
                    new Item(){Text = "Last Name", Value = "[LNM]"},

                };

            // With no saved format, the default order is title, first name, last name.
            if (string.IsNullOrEmpty(Settings.NameFormat))
            {
                Name1 = "[TTL]";
                Name2 = "[FNM]";
                Name3 = "[LNM]";
            }
            else
            {
                // The saved format is the space-separated pattern built by NamePreview, read back
                // as three tokens. For example, "[LNM] [FNM] [TTL]" gives Name1 "[LNM]", Name2
                // "[FNM]" and Name3 "[TTL]".
                var items = Settings.NameFormat.Split(' ');
                Name1 = items[0];
                Name2 = items[1];
                Name3 = items[2];
            }

            try
            {
                // Fetches the booking file for the terminal's current connection; a failure here
                // is caught below and logged.
                _bookingFile = PnrHelper.Instance.GetCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
                
                if(_bookingFile != null)
                {
                    PNRHelper helper = new PNRHelper();

                    // Each collection is built only when its source has entries; otherwise the
                    // property stays null.
                    if (_bookingFile.Passengers != null && _bookingFile.Passengers.Any())
                    {
                        Passengers = helper.GetPassengers(_bookingFile);
                    }
                    
                    if (_bookingFile.HotelSegments != null && _bookingFile.HotelSegments.Any())
                    {
                        Hotels = helper.GetHotelSegments(_bookingFile);
                    }
                    
                    if (_bookingFile.FiledFares != null && _bookingFile.FiledFares.Any())
                    {
                        Fares = helper.GetFiledFares(_bookingFile);
                    }

                    // Remarks are built if any of the general, itinerary or invoice remark lists
                    // has entries.
                    if (_bookingFile.Remarks != null && _bookingFile.Remarks.Any() || _bookingFile.ItineraryRemarks != null && _bookingFile.ItineraryRemarks.Any() || _bookingFile.InvoiceRemarks != null && _bookingFile.InvoiceRemarks.Any())
                    {
                        Remarks = helper.GetRemarks(_bookingFile);
                    }
                    
                   // This runs after Remarks is set because HasRemark reads the built Remarks
                   // collection rather than the booking file. The check covers cars, fares,
                   // flights, passengers and remarks; hotels are not part of it.
                   if(HasCar == Visibility.Visible || HasFare == Visibility.Visible || HasFlight == Visibility.Visible || HasPax == Visibility.Visible || HasRemark == Visibility.Visible)
                    {
                        IsEnabled = true;
                    }
                    else
                    {
                        IsEnabled = false;
                    }

                }

            }
            catch(Exception exp)
            {
                // Exceptions are logged and swallowed, so the view model is still created with
                // whatever was filled before the failure.
                Helper.LogAppInsightException(exp, NonLocalizableResource.STATUS_FAILURE);
            }
            #endregion Constructors
        }        

        #region Public Variables

        /// <summary>
        /// True only when a booking file is loaded and its record locator is non-empty.
        /// </summary>
        public bool IsPNRAvailable
        {
            get
            {
                return _bookingFile != null && !string.IsNullOrEmpty(_bookingFile.RecordLocator);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {

                isEnabled = value;
                OnPropertyChanged("IsEnabled");

            }
        }

        public PNRSettings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
                OnPropertyChanged("Settings");
            }
        }

        public List<Item> NameItems
        {
            get
            {
                return _nameItems;
            }
            set
            {
                _nameItems = value;
                OnPropertyChanged("NameItems");
            }
        }

        public ObservableCollection<Name> Passengers
        {
            get
            {
                return _passengers;
            }
            set
            {
                _passengers = value;
                OnPropertyChanged("Passengers");
            }
        }

        /// <summary>
        /// Read straight from the booking file on each access; the property has no setter and
        /// raises no change notification.
        /// </summary>
        public ReadOnlyCollection<AirSegment> Flights
        {
            get
            {
                if (_bookingFile == null)
                {
                    return null;
                }
                return _bookingFile.AirSegments;
            }
        }

        public ObservableCollection<HotelSegment> Hotels
        {
            get
            {
                return _hotels;
            }
            set
            {
                _hotels = value;
                OnPropertyChanged("Hotels");
            }
        }

        public ObservableCollection<Fare> Fares
        {
            get
            {
                return _fares;
            }
            set
            {
                _fares = value;
                OnPropertyChanged("Fares");
            }
        }

        public ReadOnlyCollection<CarRentalSegment> Cars
        {
            get
            {
                if(_bookingFile == null)
                {
                    return null;
                }
                return _bookingFile.CarRentalSegments;
            }
        }

        public ObservableCollection<Remark> Remarks
        {
            get
            {
                return _remarks;
            }
            set
            {
                _remarks = value;
                OnPropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// The Has… properties are computed on each read. Each is Visible when its section has at
        /// least one entry and Collapsed otherwise, including when no booking file is loaded.
        /// </summary>
        public Visibility HasCar
        {
            get
            {
                if(_bookingFile != null && _bookingFile.CarRentalSegments != null && _bookingFile.CarRentalSegments.Any())
                {
                    return Visibility.Visible;
                }
               return Visibility.Collapsed;
            }
        }

        public Visibility HasFlight
        {
            get
            {
                if (_bookingFile != null && _bookingFile.AirSegments != null && _bookingFile.AirSegments.Any())
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility HasPax
        {
            get
            {
                if (_bookingFile != null && _bookingFile.Passengers != null && _bookingFile.Passengers.Any())
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility HasFare
        {
            get
            {
                if (_bookingFile != null && _bookingFile.FiledFares != null && _bookingFile.FiledFares.Any())
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility HasHotel
        {
            get
            {
                if (_bookingFile != null && _bookingFile.HotelSegments != null && _bookingFile.HotelSegments.Any())
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Based on the built Remarks collection, so it stays Collapsed until the constructor has
        /// set Remarks.
        /// </summary>
        public Visibility HasRemark
        {
            get
            {
                if(Remarks != null && Remarks.Any())
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each name setter also raises NamePreview, so the preview and the stored format refresh
        /// together.
        /// </summary>
        public string Name1
        {
            get
            {
                return _name1;
            }
            set
            {
                _name1 = value;
                OnPropertyChanged("Name1");
                OnPropertyChanged("NamePreview");
            }
        }

        public string Name2
        {
            get
            {
                return _name2;
            }
            set
            {
                _name2 = value;
                OnPropertyChanged("Name2");
                OnPropertyChanged("NamePreview");
            }
        }

        public string Name3
        {
            get
            {
                return _name3;
            }
            set
            {
                _name3 = value;
                OnPropertyChanged("Name3");
                OnPropertyChanged("NamePreview");
            }
        }
        /// <summary>
        /// Joins the three tokens with spaces and, as a side effect of being read, stores that
        /// pattern in Settings.NameFormat. It then formats a fixed sample name with the pattern
        /// through PNRHelper.FormatName. Example: tokens "[TTL]", "[FNM]" and "[LNM]" give the
        /// pattern "[TTL] [FNM] [LNM]".
        /// </summary>
        public string NamePreview
        {
            get
            {
                var namePattern = string.Format("{0} {1} {2}", Name1, Name2, Name3);
                PNRHelper helper = new PNRHelper();
                Name name = new Name()
                {
                    FirstName = "Joe", 
                    LastName = "Blogs",
                    Title = "Mr"
                };
                Settings.NameFormat = namePattern;
                return helper.FormatName(name, namePattern);
            }
        }

        /// <summary>
        /// Fixed identifier "SmartCopy".
        /// </summary>
        public string ControlID
        {
            get
            {
                return "SmartCopy";
            }
        }

        /// <summary>
        /// Copy Command
        /// </summary>
        public RelayCommand Copy
        {
            get
            {
                // Created on first read and reused afterwards.
                return _copyCommand ?? (_copyCommand = new RelayCommand(OnCopyClicked));
            }
        } 

        /// <summary>
        /// Renders the booking file as both HTML and plain text under the current settings and
        /// passes both to the clipboard helper. The usage event and the confirmation message come
        /// after the copy, so they are skipped if any earlier step throws; the exception is logged
        /// instead.
        /// </summary>
        public void CopyData()
        {
            try
            {
                HtmlHelper helper = new HtmlHelper() { ActionType = ActionType.Availability, CssStyle = Resources.CssStyle2 };
                string html = helper.GetHtml(_bookingFile, this.Settings);
                string text = helper.GetString(_bookingFile, this.Settings);
                ClipboardHelper.CopyToClipboard(html, text);
                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_PNR_COPY, TraceCustomEvent.EventType.Event, NonLocalizableResource.EVENT_NAME_PNR_COPY, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_CLICKED);
                Console.WriteLine(html);
                UIHelper.Instance.ShowMessageBox(Resources.DATA_COPID_TO_CLIPBOARD);
            }
            catch(Exception exp)
            {
                Helper.LogAppInsightException(exp, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        /// <summary>
        /// Command handler; the command parameter is ignored.
        /// </summary>
        private void OnCopyClicked(object obj)
        {
            CopyData();
        }
        #endregion Public Variables
    }
}
