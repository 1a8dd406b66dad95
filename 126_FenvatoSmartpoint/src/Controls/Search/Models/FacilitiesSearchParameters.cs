/*
 * Carries the inputs for a facilities search: a view model, optional dates, a location code, an
 * adult count held as text, and the search function to run.
 */
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using System;

namespace Fenvato.Smartpoint.Controls.Search.Models
{
    public class FacilitiesSearchParameters
    {
        public FacilitiesSearchParameters()
        {
        }

        public SimpleViewModelBase ViewModel
        {
            get;
            set;
        }

        public DateTime? StartDate
        {
            get;
            set;
        }

        public DateTime? EndDate
        {
            get;
            set;
        }

        public string IataLocation
        {
            get;
            set;
        }

        public string NumberAdultPassengers
        {
            get;
            set;
        }

        /// <summary>
        /// DoCarSearchFunc and DoObjectCarSearchFunc of CarSearchHelper both fit this delegate.
        /// </summary>
        public Func<FacilitiesSearchViewModel, bool> SearchFunc
        {
            get;
            set;
        }
    }
}
