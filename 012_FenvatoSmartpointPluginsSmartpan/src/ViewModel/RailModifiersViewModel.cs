/*
 * Backs an editor for the rail modifiers of one leg. The constructor resolves a default modifier
 * model from the container, and LoadData then points the bound model at the leg's own modifier
 * object. After that call, edits made through CurrentRailModifiersModel change the leg itself.
 * LoadData also exposes the leg's via-station sets, forces zero connections when the leg is marked
 * direct-only, and records the loaded modifier values in a separate model. Apply and cancel are
 * exposed as relay commands that are created on first access.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel
{
    public partial class RailModifiersViewModel : ViewModelBase
    {
        #region Variables        

        private bool applyToAllSegments;
        private RailLegModel currentRailLegModel;
        private IRailModifiersModel currentRailModifiersModel;
        /// <summary>
        /// Filled only by LoadData, with the leg's modifier values as they stand at the end of
        /// loading.
        /// </summary>
        private IRailModifiersModel copyRailModifiersModel;
        private HashSet<RailStationModel> locationsList;
        private HashSet<IRailStationModel> singleViaStations;
        private HashSet<IRailStationModel> doubleViaStations;
        private RelayCommand applyModifiersCommand;
        private RelayCommand cancelCommand;
        #endregion
        #region Constructor
        public RailModifiersViewModel()
        {
            // Gives bindings a non-null model before LoadData runs, and keeps one if LoadData gets
            // a null leg.
            CurrentRailModifiersModel = PnrAssistContainer.Instance.Resolve<IRailModifiersModel>();
        }
               
        #endregion

        #region Properties
        /// <summary>
        /// ApplyToAllSegments
        /// </summary>
        public bool ApplyToAllSegments
        {
            get
            {
                return applyToAllSegments;
            }
            set
            {
                applyToAllSegments = value;
                // Raises a change notification so a bound checkbox stays in sync when the flag is
                // set from code.
                OnPropertyChanged("ApplyToAllSegments");                
            }
        }   
        /// <summary>
        /// Modifiers of the current leg
        /// </summary>
        public IRailModifiersModel CurrentRailModifiersModel
        {
            get
            {
                return currentRailModifiersModel;
            }
            set
            {
                currentRailModifiersModel = value;
                OnPropertyChanged("CurrentRailModifiersModel");
            }
        }

        /// <summary>
        /// List of Via stations
        /// </summary>
        public HashSet<IRailStationModel> SingleViaStations
        {
            get
            {
                return singleViaStations;
            }
            set
            {
                singleViaStations = value;
                OnPropertyChanged("SingleViaStations");
            }
        }

        public HashSet<IRailStationModel> DoubleViaStations
        {
            get
            {
                return doubleViaStations;
            }
            set
            {
                doubleViaStations = value;
                OnPropertyChanged("DoubleViaStations");
            }
        }


        public RailLegModel CurrentRailLegModel
        {
            get { return currentRailLegModel; }
            // Unlike the other properties, this setter raises no change notification.
            set { currentRailLegModel = value; }
        }
        #endregion
        #region Commands

        /// <summary>
        /// Apply Modifiers Command
        /// </summary>
        public ICommand ApplyModifiersCommand
        {
            get
            {
                // Builds the command once and returns that same instance on every later read.
                return applyModifiersCommand ?? (applyModifiersCommand = new RelayCommand(ApplyModifiers));
            }
        }        

        /// <summary>
        /// Cancel Command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new RelayCommand(CancelModifiers));
            }
        }
        #endregion        

        #region Load Data

        /// <summary>
        /// Load all the Rail modifiers
        /// </summary>
        public void LoadData(RailLegModel currentLeg)
        {
            // On a null leg nothing changes, and the model from the constructor stays bound.
            if (currentLeg != null)
            {
                // A leg with no modifiers gets a new model attached to it, so later edits are
                // stored on the leg.
                if (currentLeg.RailModifiersModel == null)
                {
                    currentLeg.RailModifiersModel = PnrAssistContainer.Instance.Resolve<IRailModifiersModel>();
                }
                // Assigned through the property so the view rebinds to the leg's own
                // CurrentRailModifiersModel; the leg itself is stored in the backing field
                // directly.
                CurrentRailModifiersModel = currentLeg.RailModifiersModel;
                currentRailLegModel = currentLeg;
                // The comparison ignores case, so "Y" and "y" both match, while null or any other
                // value leaves the connection settings alone. Because currentRailModifiersModel
                // now refers to the leg's model, this changes the leg directly.
                if (currentRailLegModel.DirectFlightsOnly != null &&
                    currentRailLegModel.DirectFlightsOnly.Equals("Y", StringComparison.OrdinalIgnoreCase))
                {
                    currentRailModifiersModel.MaximunConnectionsCode = ConnectionType.CeroConnections;
                    currentRailModifiersModel.IsConnectionsSelected = true;
                }
                // These are the leg's own via sets, assigned through the properties so the view is
                // notified.
                SingleViaStations = currentLeg.ViaFromStations;
                DoubleViaStations = currentLeg.ViaToStations;
                // The separate model is filled after the direct-only override, so it holds the
                // forced zero-connection values. It copies eight values from the leg's model into
                // a fresh container instance.
                copyRailModifiersModel = PnrAssistContainer.Instance.Resolve<IRailModifiersModel>();
                copyRailModifiersModel.SingleVia = currentLeg.RailModifiersModel.SingleVia;
                copyRailModifiersModel.DoubleVia = currentLeg.RailModifiersModel.DoubleVia;
                copyRailModifiersModel.MaximunConnectionsCode = currentLeg.RailModifiersModel.MaximunConnectionsCode;
                copyRailModifiersModel.FlexibilityCode = currentLeg.RailModifiersModel.FlexibilityCode;
                copyRailModifiersModel.IsFlexibilitySelected = currentLeg.RailModifiersModel.IsFlexibilitySelected;
                copyRailModifiersModel.IsConnectionsSelected = currentLeg.RailModifiersModel.IsConnectionsSelected;
                copyRailModifiersModel.IsSingleVia = currentLeg.RailModifiersModel.IsSingleVia;
                copyRailModifiersModel.IsDoubleVia = currentLeg.RailModifiersModel.IsDoubleVia;

            }
        }
        #endregion
    }
}
