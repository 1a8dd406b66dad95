using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;

namespace Fenvato.Controls.Models.Hotels
{
    /// <summary>
    /// Holds the sort of the hotel list: the sort chosen, its order, the order shown on each sort
    /// button, and the sort that was in force before the last change of sort type, so that a
    /// sort giving no hotels can be rolled back.
    /// </summary>
    public class HotelSortingParameters : IHotelSortingParameters, INotifyPropertyChanged
    {
        private readonly Dictionary<HotelSortType, SortOrder> buttonSortOrders = new Dictionary<HotelSortType, SortOrder>();

        private HotelSortType selectedSortType = HotelSortType.Original;
        private SortOrder selectedSortOrder;
        private HotelSortType previousSortType = HotelSortType.Original;
        private SortOrder previousSortOrder;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Changing the type keeps the sort in force before it as the previous sort.
        /// </summary>
        public HotelSortType SelectedSortType
        {
            get => selectedSortType;
            set
            {
                if (selectedSortType == value)
                {
                    return;
                }

                previousSortType = selectedSortType;
                previousSortOrder = selectedSortOrder;
                selectedSortType = value;
                OnPropertyChanged(nameof(SelectedSortType));
            }
        }

        public SortOrder SelectedSortOrder
        {
            get => selectedSortOrder;
            set
            {
                if (selectedSortOrder == value)
                {
                    return;
                }

                selectedSortOrder = value;
                OnPropertyChanged(nameof(SelectedSortOrder));
            }
        }

        public bool AnyButtonSelected => buttonSortOrders.Values.Any(order => order != SortOrder.None);

        /// <summary>The order the button of the sort type shows; None when it is not selected.</summary>
        private SortOrder GetButtonSortOrder(HotelSortType sortType)
        {
            SortOrder order;
            return buttonSortOrders.TryGetValue(sortType, out order) ? order : SortOrder.None;
        }

        /// <summary>
        /// Makes the sort type the one in force, in the order its button shows (ascending when the
        /// button shows none).
        /// </summary>
        public void SetSorting(HotelSortType sortType)
        {
            SortOrder buttonOrder = GetButtonSortOrder(sortType);
            SelectedSortType = sortType;
            SelectedSortOrder = buttonOrder == SortOrder.None ? SortOrder.Ascending : buttonOrder;
        }

        /// <summary>
        /// The button of the sort type shows the order in force; every other button shows none.
        /// </summary>
        public void UpdateButtonStates(HotelSortType sortType)
        {
            foreach (HotelSortType type in buttonSortOrders.Keys.ToList())
            {
                buttonSortOrders[type] = SortOrder.None;
            }

            buttonSortOrders[sortType] = sortType == SelectedSortType ? SelectedSortOrder : SortOrder.None;
            OnPropertyChanged(nameof(AnyButtonSelected));
        }

        /// <summary>Makes the sort type and order the ones in force and shows them on the buttons.</summary>
        public void SetSortingAndButtonStates(HotelSortType sortType, SortOrder sortOrder)
        {
            buttonSortOrders[sortType] = sortOrder;
            SelectedSortType = sortType;
            SelectedSortOrder = sortOrder;
            UpdateButtonStates(sortType);
        }

        public void ResetButtonStates()
        {
            buttonSortOrders.Clear();
            OnPropertyChanged(nameof(AnyButtonSelected));
        }

        /// <summary>Goes back to the sort in force before the last change of sort type.</summary>
        public void SetPreviousSort()
        {
            HotelSortType type = previousSortType;
            SortOrder order = previousSortOrder;
            SelectedSortType = type;
            SelectedSortOrder = order;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
