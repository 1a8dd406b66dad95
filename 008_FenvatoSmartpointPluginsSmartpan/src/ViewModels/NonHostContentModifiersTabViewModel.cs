using System.Collections.ObjectModel;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels
{
    /// <summary>
    /// The codes a non-host (content broker) search adds: tour codes, frequent flyer numbers,
    /// promotional codes and corporate discounts, one row each (a blank row is no code).
    /// </summary>
    public class NonHostContentModifiersTabViewModel : ViewModelBase
    {
        public ObservableCollection<NonHostContentCodeModel> TourCodes { get; } = new ObservableCollection<NonHostContentCodeModel>();

        public ObservableCollection<NonHostContentCodeModel> FrequentFlyer { get; } = new ObservableCollection<NonHostContentCodeModel>();

        public ObservableCollection<NonHostContentCodeModel> PromotionalCodes { get; } = new ObservableCollection<NonHostContentCodeModel>();

        public ObservableCollection<NonHostContentCodeModel> CorpDiscount { get; } = new ObservableCollection<NonHostContentCodeModel>();
    }

    /// <summary>
    /// One code row of the non-host content modifiers.
    /// </summary>
    public class NonHostContentCodeModel
    {
        public string CodeName { get; set; }
    }
}
