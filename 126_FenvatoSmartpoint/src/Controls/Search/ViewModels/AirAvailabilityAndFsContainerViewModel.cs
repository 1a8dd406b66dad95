using System;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Controls.Search.Models;
using Fenvato.Smartpoint.Helpers.UI;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Fenvato.MvvmHelper.Models;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Controls.Search.ViewModels
{
	/// <summary>
	/// Contains AirAvailabilityAndFsViewModel element usable for AirAvailability and FocalpointShopping SearchTools
	/// </summary>
	/// <remarks>
	/// With this AirAvailabilityAndFs element you can use both the control types:
	/// * AirAvailability
	/// * FocalpointShopping
	/// 
	/// From the SearchHelper.CreateAirAvailabilityAndFsContainerControl() method, setting the propery AirAvailabilityAndFsControlType accessable from the AirAvailabilityAndFs container's parameters. 
	/// </remarks>
	/// <example>
	/// Fenvato.MvvmHelper.ViewModels.ViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.ViewModelBase;
	///
	/// WindowContent = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
	///    viewModel, 
	///    AirAvailabilityAndFsControlType.AirAvailability, 
	///    DateTime.Now,
	///    null, 
	///    AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);
	///    
	///SearchHelper.OpenSearchWindow(
	///    WindowContent as Control, 
	///    "Example Windows Title");
	/// </example>
	public sealed class AirAvailabilityAndFsContainerViewModel : ViewModelBase
	{
		/// <summary>
		/// The object we use to bridge custom validation messages back into the XAML of the AirAvailabilityAndFsContainer Control
		/// </summary>
		private ReturnValidationResultParameters validationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);

		/// <summary>
		/// The object we use to bridge the SearchAction callback
		/// </summary>
		private RelayCommand searchCommand;

        /// <summary>
        /// Called with the inner view model and the current terminal; a true result closes the
        /// dialog.
        /// </summary>
        private Func<AirAvailabilityAndFsViewModel, TEControl, bool> searchCallbackFunc;

        private AirAvailabilityAndFsViewModel airAvailabilityAndFsControlViewModel;

        private bool radBusyIndicatorIsBusy;



		/// <summary>
		/// Creates the ViewModel
		/// </summary>
		/// <remarks>
		/// You will have to manually load the AirAvailabilityAndFs element using the LoadParameters(AirAvailabilityAndFsContainerParameters) method, or you can simply use the SearchHelper.CreateAirAvailabilityAndFsContainerControl() method. 
		/// </remarks>
		/// <example>
		/// Fenvato.MvvmHelper.ViewModels.ViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.ViewModelBase;
		///
		/// WindowContent = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
		///    viewModel, 
		///    AirAvailabilityAndFsControlType.AirAvailability, 
		///    DateTime.Now,
		///    null, 
		///    AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);
		///    
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public AirAvailabilityAndFsContainerViewModel()
			: base()
		{
		}

		/// <summary>
		/// Creates ViewModel and automatically Loads parameters
		/// </summary>
		/// <param name="parameters"></param>
		/// <example>
		/// Fenvato.MvvmHelper.ViewModels.ViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.ViewModelBase;
		///
		/// WindowContent = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
		///    viewModel, 
		///    AirAvailabilityAndFsControlType.AirAvailability, 
		///    DateTime.Now,
		///    null, 
		///    AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);
		///    
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public AirAvailabilityAndFsContainerViewModel(AirAvailabilityAndFsContainerParameters parameters)
		{
            this.LoadParameters(parameters);
		}

        public AirAvailabilityAndFsViewModel AirAvailabilityAndFsControlViewModel
        {
            get { return this.airAvailabilityAndFsControlViewModel; }

            set
            {
                this.airAvailabilityAndFsControlViewModel = value;
                this.OnPropertyChanged("AirAvailabilityAndFsControlViewModel");
            }
        }

        public Func<AirAvailabilityAndFsViewModel, TEControl, bool> SearchCallbackFunc
        {
            get { return this.searchCallbackFunc; }

            set
            {
                this.searchCallbackFunc = value;
                this.OnPropertyChanged("SearchCallbackFunc");
            }
        }

		/// <summary>
		/// Gets/sets the object we use to bridge custom validation messages back into the XAML of the AirAvailabilityAndFsContainer Control
		/// </summary>
		public ReturnValidationResultParameters ValidationErrorBridge
		{
			get { return this.validationErrorBridge; }
			set
			{
				this.validationErrorBridge = value;
				this.OnPropertyChanged("ValidationErrorBridge");
			}
        }

        public bool RadBusyIndicatorIsBusy
        {
            get 
            {
                return this.radBusyIndicatorIsBusy;
            }

            set
            {
                this.radBusyIndicatorIsBusy = value;
                this.OnPropertyChanged("RadBusyIndicatorIsBusy");
            }
        }
		public override string DisplayName
		{
			get { return this.GetType().ToString(); }
		}

		/// <summary>
		/// Gets the object we use to bridge the SearchAction callback
		/// </summary>
		public System.Windows.Input.ICommand SearchCommand
		{
			get
			{
				if (this.searchCommand == null)
				{
					// Created on first use and then reused, so bindings always see the same
					// command instance.
					this.searchCommand = new RelayCommand((param) => Search(param));
				}
				return this.searchCommand;
			}
		}

		/// <summary>
		/// Load the parameters
		/// </summary>
		/// <param name="parameters">Parameters you would like to load</param>
		/// <remarks>
		/// You can use the AirAvailabilityAndFsContainerViewModel as a control's DataContext, you can then call on the LoadParameters(AirAvailabilityAndFsContainerParameters) method to load parameters onto it.
		/// 
		/// You can look at the SearchHelper.CreateAirAvailabilityAndFsContainerControl() method for an example of this usage.
		/// </remarks>
		public void LoadParameters(AirAvailabilityAndFsContainerParameters parameters)
		{
            if (parameters != null)
            {
                // The current terminal selects which remembered cities appear in the dialog; a
                // terminal with no entry gets null cities.
                TEControl topTEControl = UIHelper.Instance.CurrentTEControl;

                switch (parameters.ControlType)
                {
                    case AirAvailabilityAndFsControlType.AirAvailability:
                        // The dictionaries are always created by the SearchHelper static
                        // constructor, so this check fails only if a caller has set one to null.
                        // In that case no inner view model is created and the date assignment
                        // below throws.
                        if (SearchHelper.LastAvailOrigin != null && SearchHelper.LastAvailDestination != null)
                        {
                            // Updating the calendar viewer`s View Model.
                            this.AirAvailabilityAndFsControlViewModel = new AirAvailabilityAndFsViewModel(
                                SearchHelper.LastAvailOrigin.ContainsKey(topTEControl) ? SearchHelper.LastAvailOrigin[topTEControl] : null,
                                SearchHelper.LastAvailDestination.ContainsKey(topTEControl) ? SearchHelper.LastAvailDestination[topTEControl] : null);

                            if (this.AirAvailabilityAndFsControlViewModel != null)
                            {
                                this.AirAvailabilityAndFsControlViewModel.FocalpointShoppingControlsVisibility = Visibility.Collapsed;
                                this.AirAvailabilityAndFsControlViewModel.AirAvailabilityControlsVisibility = Visibility.Visible;
                            }
                        }
                        break;
                    case AirAvailabilityAndFsControlType.FocalpointShopping:
                        if (SearchHelper.LastAvailOrigin != null && SearchHelper.LastAvailDestination != null)
                        {
                            this.AirAvailabilityAndFsControlViewModel = new AirAvailabilityAndFsViewModel(
                                SearchHelper.LastAvailOrigin.ContainsKey(topTEControl) ? SearchHelper.LastAvailOrigin[topTEControl] : null,
                                SearchHelper.LastAvailDestination.ContainsKey(topTEControl) ? SearchHelper.LastAvailDestination[topTEControl] : null);

                            // Updating the calendar viewer`s View Model.
                            if (this.AirAvailabilityAndFsControlViewModel != null)
                            {
                                this.AirAvailabilityAndFsControlViewModel.AirAvailabilityControlsVisibility = Visibility.Collapsed;
                                this.AirAvailabilityAndFsControlViewModel.FocalpointShoppingControlsVisibility = Visibility.Visible;
                            }
                        }
                        break;
                    // Unknown control types get an empty view model with both control groups
                    // hidden.
                    default:                        
                        this.AirAvailabilityAndFsControlViewModel = new AirAvailabilityAndFsViewModel();
                        this.AirAvailabilityAndFsControlViewModel.FocalpointShoppingControlsVisibility = Visibility.Collapsed;
                        this.AirAvailabilityAndFsControlViewModel.AirAvailabilityControlsVisibility = Visibility.Collapsed;
                        break;
                }

                // Missing dates default to today at midnight; both start and end get the same
                // default.
                this.AirAvailabilityAndFsControlViewModel.StartDate = parameters.StartDate ?? DateTime.Now.Date;
                this.AirAvailabilityAndFsControlViewModel.EndDate = parameters.EndDate ?? DateTime.Now.Date;

                this.SearchCallbackFunc = parameters.SearchCallbackFunc;
            }
		}

		private void ClearValidationErrorBridge()
		{
			this.ValidationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);
		}

		private void SetValidationErrorBridge(string message)
		{
			this.ValidationErrorBridge = new ReturnValidationResultParameters(false, message);
		}

		/// <summary>
		/// Expects the dialog Grid that owns the BindingGroup. Any other argument does nothing.
		/// </summary>
		private void Search(object a)
		{
			Grid grid = a as Grid;
			if (grid != null)
			{
				this.ClearValidationErrorBridge();
				// Pushes every binding to its source and commits it before the validation check.
				// Otherwise invalid input would not yet be flagged, and the callback would see
				// stale values.
				foreach (System.Windows.Data.BindingExpressionBase be in grid.BindingGroup.BindingExpressions)
				{
					be.UpdateSource();
				}
				grid.BindingGroup.CommitEdit();

				if (!Validation.GetHasError(grid))
				{
                    // Starting a search and we need to turn on the busy indicator.
                    this.RadBusyIndicatorIsBusy = true;

                    try
					{
						// SearchCallbackFunc must have been set by LoadParameters; if it is null,
						// this call throws and the catch below reports it.
						if (this.SearchCallbackFunc(this.AirAvailabilityAndFsControlViewModel, UIHelper.Instance.CurrentTEControl))
						{
							//Closing only on success
							ApplicationCommands.Close.Execute(null, grid);
						}
						else
						{
							this.SetValidationErrorBridge(Resources.SEARCH_ERROR_MESSAGE);
						}
					}
					catch (Exception)
					{
						// The error text is set for the dialog, and the exception is still
						// rethrown to the caller.
						this.SetValidationErrorBridge(Resources.SEARCH_ERROR_MESSAGE);
						throw;
					}
                    finally
                    {
                        // Turned off on success, failure and exception alike, so the indicator
                        // never stays stuck.
                        this.RadBusyIndicatorIsBusy = false;
                    }
				}
			}
		}
	}
}
