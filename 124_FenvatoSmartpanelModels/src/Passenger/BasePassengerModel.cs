using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Models.Passenger
{
    /// <summary>
    /// What every search passenger shares: its passenger type (ADT unless set) out of the list of
    /// passenger type codes the searches accept, and whether only that type is searched.
    /// </summary>
    [Serializable]
    public abstract class BasePassengerModel : IBasePassengerModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The passenger type codes the searches accept: adult, children by age (C02 to C11),
        /// child, infants without and with a seat, senior, youth, student, military, government.
        /// </summary>
        private static readonly IList<ILocalPassengerTypeModel> PassengerTypes =
            new[] { new LocalPassengerTypeModel { Code = "ADT", Description = "Adult" } }
            .Concat(Enumerable.Range(2, 10).Select(age => new LocalPassengerTypeModel { Code = string.Format("C{0:00}", age), Description = string.Format("Child {0} years", age) }))
            .Concat(new[]
            {
                new LocalPassengerTypeModel { Code = "CNN", Description = "Child" },
                new LocalPassengerTypeModel { Code = "INF", Description = "Infant without seat" },
                new LocalPassengerTypeModel { Code = "INS", Description = "Infant with seat" },
                new LocalPassengerTypeModel { Code = "SRC", Description = "Senior" },
                new LocalPassengerTypeModel { Code = "YTH", Description = "Youth" },
                new LocalPassengerTypeModel { Code = "STU", Description = "Student" },
                new LocalPassengerTypeModel { Code = "MIL", Description = "Military" },
                new LocalPassengerTypeModel { Code = "GOV", Description = "Government" },
            })
            .Cast<ILocalPassengerTypeModel>()
            .ToList()
            .AsReadOnly();

        private int automationIndex;
        private string selectedPassengerTypeValue = "ADT";
        private bool isPtcOnlySearch;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int AutomationIndex
        {
            get { return this.automationIndex; }
            set { this.automationIndex = value; this.OnPropertyChanged("AutomationIndex"); }
        }

        public string SelectedPassengerTypeValue
        {
            get { return this.selectedPassengerTypeValue; }
            set { this.selectedPassengerTypeValue = value; this.OnPropertyChanged("SelectedPassengerTypeValue"); }
        }

        public IEnumerable<ILocalPassengerTypeModel> PassengerType => PassengerTypes;

        public bool IsPtcOnlySearch
        {
            get { return this.isPtcOnlySearch; }
            set { this.isPtcOnlySearch = value; this.OnPropertyChanged("IsPtcOnlySearch"); }
        }

        public void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
