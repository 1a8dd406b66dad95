using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Edit.ViewModel
{
    /// <summary>
    /// The edit tab's booked air segments; married segments (sold together under one marriage
    /// number) are changed together.
    /// </summary>
    public class EditTabViewModel : ViewModelBase
    {
        private ObservableCollection<IEditLegModel> editLegsList = new ObservableCollection<IEditLegModel>();

        /// <summary>
        /// The segments of the booking shown in the tab's grid.
        /// </summary>
        public ObservableCollection<IEditLegModel> EditLegsList
        {
            get { return this.editLegsList; }
            set { this.editLegsList = value; this.OnPropertyChanged("EditLegsList"); }
        }

        /// <summary>
        /// The other segments married to <paramref name="editLeg"/>; none when it is not married
        /// (marriage number 0).
        /// </summary>
        public IEnumerable<IEditLegModel> GetCollectionEditSegmentsMarried(IEditLegModel editLeg)
        {
            int marriageNumber = editLeg?.Segment?.MarriageNumber ?? 0;
            if (marriageNumber == 0)
            {
                return Enumerable.Empty<IEditLegModel>();
            }

            return this.EditLegsList.Where(l => l != editLeg && l.Segment != null && l.Segment.MarriageNumber == marriageNumber).ToList();
        }
    }
}
