/*
 * Drives a dialog where a passenger's special service requests are picked and edited. The
 * constructor builds every offerable request from the passenger's SSR-enabled optional services,
 * giving each request one segment per counted segment column or group member. It also seeds the
 * selected list from segments that already carry a request. Choosing an available request, or
 * editing a selected one, copies it into a working request. Save writes the checked working
 * segments and the notes back into a new selected request or into the one being edited. After each
 * change to the selected list, the available list is rebuilt so that requests whose segments are
 * all taken are hidden.
 */
using System.Collections.ObjectModel;
using System.Linq;


namespace Fenvato.Common.Controls.AncillaryServices.ViewModels
{
  public class SpecialServiceRequestsViewModel : DataModelBase
  {
    private readonly SpecialServiceRequestsWindow _specialServiceRequestsWindow;
    private readonly Passenger _passenger;

    /// <summary>
    /// Filled once in the constructor and not changed afterwards; it is the source each time the
    /// visible available list is rebuilt.
    /// </summary>
    private readonly ObservableCollection<SpecialServiceRequestViewModel> _allAvailableSpecialServiceRequests;
    /// <summary>
    /// Filtered subset of the full list, cleared and refilled by FilterAvailableOptionalServices.
    /// </summary>
    private readonly ObservableCollection<SpecialServiceRequestViewModel> _availableSpecialServiceRequests;
    private readonly ObservableCollection<SpecialServiceRequestViewModel> _selectedSpecialServiceRequests;
    private SpecialServiceRequestViewModel _currentAvailableSpecialServiceRequest;
    /// <summary>
    /// The selected request being edited or removed, or the new one Save builds. Save, Discard and
    /// Remove reset it to null when they finish.
    /// </summary>
    private SpecialServiceRequestViewModel _currentSelectedSpecialServiceRequest;
    /// <summary>
    /// A detached copy that the form edits. Changes reach the selected list only on Save and are
    /// dropped on Discard.
    /// </summary>
    private SpecialServiceRequestViewModel _workingSpecialServiceRequest;
    private bool _isEditMode;

    private RelayCommand _saveCommand;
    private RelayCommand _discardCommand;
    private RelayCommand _editCommand;
    private RelayCommand _removeCommand;
    private RelayCommand _applyCommand;
    private RelayCommand _cancelCommand;

    #region Properties

    public bool IsAddMode
    {
      get { return _isEditMode == false; }
    }

    public bool IsEditMode
    {
      get { return _isEditMode; }
      // Raises both names so that bindings to either flag refresh together.
      private set
      {
        _isEditMode = value;
        OnPropertyChanged("IsEditMode");
        OnPropertyChanged("IsAddMode");
      }
    }

    public Passenger Passenger
    {
      get { return _passenger; }
    }

    public ObservableCollection<SpecialServiceRequestViewModel> AvailableSpecialServiceRequests
    {
      get { return _availableSpecialServiceRequests; }
    }

    public SpecialServiceRequestViewModel CurrentAvailableSpecialServiceRequest
    {
      get { return _currentAvailableSpecialServiceRequest; }
      set
      {
        // Assigning the same instance again does nothing, so reselecting does not reload the
        // working copy and lose edits.
        if (_currentAvailableSpecialServiceRequest == value)
          return;

        _currentAvailableSpecialServiceRequest = value;
        OnPropertyChanged("CurrentAvailableSpecialServiceRequest");

        // Null clears the selection but keeps the current working request, which Save, Discard and
        // Edit rely on when they reset this property.
        if (_currentAvailableSpecialServiceRequest == null)
          return;

        LoadWorkingSpecialServiceRequest(_currentAvailableSpecialServiceRequest);
      }
    }

    public SpecialServiceRequestViewModel WorkingSpecialServiceRequest
    {
      get { return _workingSpecialServiceRequest; }
      set
      {
        if (_workingSpecialServiceRequest == value)
          return;

        _workingSpecialServiceRequest = value;
        OnPropertyChanged("WorkingSpecialServiceRequest");
      }
    }

    public ObservableCollection<SpecialServiceRequestViewModel> SelectedSpecialServiceRequests
    {
      get { return _selectedSpecialServiceRequests; }
    }

    public RelayCommand SaveCommand
    {
      // Each command is created on first access and reused. Save is enabled only while the working
      // request is valid.
      get { return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSaveCommand, CanExecuteSaveCommand)); }
    }

    public RelayCommand DiscardCommand
    {
      get { return _discardCommand ?? (_discardCommand = new RelayCommand(ExecuteDiscardCommand)); }
    }

    public RelayCommand EditCommand
    {
      // Edit and Remove are both disabled while an edit is in progress.
      get { return _editCommand ?? (_editCommand = new RelayCommand(ExecuteEditCommand, CanExecuteEditCommand)); }
    }

    public RelayCommand RemoveCommand
    {
      get { return _removeCommand ?? (_removeCommand = new RelayCommand(ExecuteRemoveCommand, CanExecuteRemoveCommand)); }
    }

    public RelayCommand ApplyCommand
    {
      get { return _applyCommand ?? (_applyCommand = new RelayCommand(ExecuteApplyCommand)); }
    }

    public RelayCommand CancelCommand
    {
      get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(ExecuteCancelCommand)); }
    }

    #endregion

    #region Constructor

    public SpecialServiceRequestsViewModel(SpecialServiceRequestsWindow specialServiceRequestsWindow, Passenger passenger)
    {
      _specialServiceRequestsWindow = specialServiceRequestsWindow;
      _passenger = passenger;
      _selectedSpecialServiceRequests = new ObservableCollection<SpecialServiceRequestViewModel>();
      _allAvailableSpecialServiceRequests = new ObservableCollection<SpecialServiceRequestViewModel>();
      _availableSpecialServiceRequests = new ObservableCollection<SpecialServiceRequestViewModel>();

      foreach (OptionalService optionalService in _passenger.OptionalServices)
      {
        // Null entries, services without SSR support and services without a count are skipped;
        // only the rest become offerable requests.
        if (optionalService == null || !optionalService.IsSsrEnabled || !optionalService.HasCount)
          continue;

        SpecialServiceRequestViewModel availableSpecialServiceRequest = new SpecialServiceRequestViewModel(optionalService.Ancillary.Name, optionalService.SsrCode, optionalService.AirlineCode);
        _allAvailableSpecialServiceRequests.Add(availableSpecialServiceRequest);

        // Only segment columns that have a count contribute segments; every other column type is
        // ignored.
        foreach (var column in optionalService.DataGridColumns)
        {
          var segmentColumn = column as SegmentColumn;
          if (segmentColumn == null || !segmentColumn.HasCount)
            continue;

          ProcessingSegmentColumnInGroup(segmentColumn, availableSpecialServiceRequest, optionalService);
        }
      }

      FilterAvailableOptionalServices();
    }

    /// <summary>
    /// For a grouped column, each member segment is added unchecked to the offerable request. A
    /// plain column adds itself the same way. Any segment that already carries a request is also
    /// recorded as selected, together with its notes.
    /// </summary>
    private void ProcessingSegmentColumnInGroup(SegmentColumn segmentColumn, SpecialServiceRequestViewModel availableSpecialServiceRequest, OptionalService optionalService)
    {
      if (segmentColumn.IsGroup)
      {
        foreach (var segmentColumnGroup in segmentColumn.SegmentsInGroup)
        {
          availableSpecialServiceRequest.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel(segmentColumnGroup.Title, false));
          
          if (segmentColumnGroup.SpecialServiceRequest == null)
            continue;

          AddSelectedSpecialServiceSegment(optionalService.Ancillary.Name, optionalService.SsrCode, optionalService.AirlineCode, segmentColumnGroup.Title, segmentColumnGroup.SpecialServiceRequest.Notes);
        }
      }
      else
      {
        availableSpecialServiceRequest.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel(segmentColumn.Title, false));
        if (segmentColumn.SpecialServiceRequest == null)
          return;

        AddSelectedSpecialServiceSegment(optionalService.Ancillary.Name, optionalService.SsrCode, optionalService.AirlineCode, segmentColumn.Title, segmentColumn.SpecialServiceRequest.Notes);
      }
    }

    /// <summary>
    /// Merges an existing request into the selected list. A candidate must match name, SSR code,
    /// airline and notes exactly, using ordinal, case-sensitive comparison. If a candidate already
    /// holds this segment title, nothing is added. Otherwise the title is appended, checked, to the
    /// last candidate that holds another title, or a new selected request is created. Example:
    /// segments A and B with the same notes end up as one request with two checked segments, while
    /// different notes produce two requests.
    /// </summary>
    private void AddSelectedSpecialServiceSegment(string name, string ssrCode, string airlineCode, string segmentTitle, string notes)
    {
      SpecialServiceRequestViewModel matchingSpecialServiceRequest = null;
      SpecialServiceRequestViewModel requestWithSegment = null;

      foreach (SpecialServiceRequestViewModel specialServiceRequest in _selectedSpecialServiceRequests)
      {
        if (specialServiceRequest.Name != name || specialServiceRequest.SsrCode != ssrCode || specialServiceRequest.AirlineCode != airlineCode || specialServiceRequest.Notes != notes)
          continue;

        foreach (SpecialServiceSegmentViewModel specialServiceSegment in specialServiceRequest.SpecialServiceSegments)
        {
          if (specialServiceSegment.SegmentTitle == segmentTitle)
          {
            requestWithSegment = specialServiceRequest;
          }
          else
          {
            matchingSpecialServiceRequest = specialServiceRequest;
          }
        }
      }

      if (requestWithSegment != null)
        return;

      if (matchingSpecialServiceRequest != null)
      {
        matchingSpecialServiceRequest.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel(segmentTitle, true));
      }
      else
      {
        var specialServiceRequestViewModel = new SpecialServiceRequestViewModel(name, ssrCode, airlineCode, notes);
        specialServiceRequestViewModel.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel(segmentTitle, true));
        _selectedSpecialServiceRequests.Add(specialServiceRequestViewModel);
      }
    }
    #endregion

    #region Save Command

    /// <summary>
    /// In add mode a fresh selected request is built from the working request's identity. In edit
    /// mode the request chosen by Edit is updated in place, so it keeps its position in the list.
    /// </summary>
    private void ExecuteSaveCommand(object parameter)
    {
      if (_isEditMode == false)
      {
        _currentSelectedSpecialServiceRequest = new SpecialServiceRequestViewModel(
          WorkingSpecialServiceRequest.Name,
          WorkingSpecialServiceRequest.SsrCode,
          WorkingSpecialServiceRequest.AirlineCode);
      }

      // Segments are replaced wholesale by copies of only the checked working segments, so
      // unchecked segments drop out of an edited request.
      _currentSelectedSpecialServiceRequest.SpecialServiceSegments.Clear();

      foreach (SpecialServiceSegmentViewModel workingSpecialServiceSegment in WorkingSpecialServiceRequest.SpecialServiceSegments.Where(specialServiceSegment => specialServiceSegment.IsChecked))
      {
        _currentSelectedSpecialServiceRequest.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel(workingSpecialServiceSegment));
      }

      _currentSelectedSpecialServiceRequest.Notes = WorkingSpecialServiceRequest.Notes;

      if (_isEditMode == false)
      {
        // Only new requests are appended, because an edited request is already in the list.
        _selectedSpecialServiceRequests.Add(_currentSelectedSpecialServiceRequest);
      }

      IsEditMode = false;

      _currentSelectedSpecialServiceRequest = null;
      // Assigning null here does not reload a working copy, because the setter stops on null.
      CurrentAvailableSpecialServiceRequest = null;
      WorkingSpecialServiceRequest = null;

      // Rebuilding the available list hides any request whose segments are now all taken.
      FilterAvailableOptionalServices();
    }

    /// <summary>
    /// Save is disabled when there is no working request, or when it lacks notes or a checked
    /// segment.
    /// </summary>
    private bool CanExecuteSaveCommand(object parameter)
    {
      return WorkingSpecialServiceRequest != null && WorkingSpecialServiceRequest.IsValid;
    }

    #endregion

    #region Discard Command

    /// <summary>
    /// Drops the working copy without writing anything back, so the selected list and the available
    /// filter stay as they were.
    /// </summary>
    private void ExecuteDiscardCommand(object parameter)
    {
      _currentSelectedSpecialServiceRequest = null;
      CurrentAvailableSpecialServiceRequest = null;
      WorkingSpecialServiceRequest = null;
      IsEditMode = false;
    }

    #endregion

    #region Edit Command

    /// <summary>
    /// The parameter must be a selected request; anything else is ignored. Edit mode is switched on
    /// before loading, so all of the request's segments are kept rather than the already-selected
    /// ones being hidden.
    /// </summary>
    private void ExecuteEditCommand(object parameter)
    {
      _currentSelectedSpecialServiceRequest = parameter as SpecialServiceRequestViewModel;
      if (_currentSelectedSpecialServiceRequest == null)
        return;

      IsEditMode = true;

      LoadWorkingSpecialServiceRequest(_currentSelectedSpecialServiceRequest);

      // Clears the available-list selection. Because the setter stops on null, the working copy
      // just loaded stays in place.
      CurrentAvailableSpecialServiceRequest = null;
    }

    private bool CanExecuteEditCommand(object parameter)
    {
      return IsEditMode == false;
    }

    #endregion

    #region Remove Command

    /// <summary>
    /// The parameter must be a selected request. Once it is removed, refiltering makes its segments
    /// offerable again.
    /// </summary>
    private void ExecuteRemoveCommand(object parameter)
    {
      _currentSelectedSpecialServiceRequest = parameter as SpecialServiceRequestViewModel;
      if (_currentSelectedSpecialServiceRequest == null)
        return;

      SelectedSpecialServiceRequests.Remove(_currentSelectedSpecialServiceRequest);
      _currentSelectedSpecialServiceRequest = null;

      FilterAvailableOptionalServices();
    }

    private bool CanExecuteRemoveCommand(object parameter)
    {
      return IsEditMode == false;
    }

    #endregion

    #region Apply Command

    private void ExecuteApplyCommand(object parameter)
    {
      // Reports true as the dialog result before closing, so the opener can tell Apply from
      // Cancel, which reports false.
      _specialServiceRequestsWindow.DialogResult = true;
      _specialServiceRequestsWindow.Close();
    }

    #endregion

    #region Cancel Command

    private void ExecuteCancelCommand(object parameter)
    {
      _specialServiceRequestsWindow.DialogResult = false;
      _specialServiceRequestsWindow.Close();
    }

    #endregion

    /// <summary>
    /// With nothing selected, every request is offered. Otherwise a request stays offered while at
    /// least one of its non-null segments is not yet held, by title, by a selected request with the
    /// same name, SSR code and airline; notes are ignored. Example: a request with segments A and B
    /// stays listed while a selection covers only A, and disappears once B is covered too. A
    /// request with no segments is offered only while the selected list is empty.
    /// </summary>
    private void FilterAvailableOptionalServices()
    {
      _availableSpecialServiceRequests.Clear();

      foreach (SpecialServiceRequestViewModel availableSpecialServiceRequest in _allAvailableSpecialServiceRequests.Where(specialServiceRequest => specialServiceRequest != null))
      {
        if (!SelectedSpecialServiceRequests.Any())
        {
          _availableSpecialServiceRequests.Add(availableSpecialServiceRequest);
        }
        else
        {
          if (availableSpecialServiceRequest.SpecialServiceSegments.Any(specialServiceSegment => specialServiceSegment != null && IsSpecialserviceRequestSelected(availableSpecialServiceRequest, specialServiceSegment) == false))
          {
            _availableSpecialServiceRequests.Add(availableSpecialServiceRequest);
          }
        }
      }
    }

    /// <summary>
    /// Builds a detached copy, including notes and each segment's checked state, so edits do not
    /// touch the source. In add mode it removes every segment whose title is already held by a
    /// selected request with the same name, SSR code and airline, leaving only the free segments.
    /// </summary>
    private void LoadWorkingSpecialServiceRequest(SpecialServiceRequestViewModel specialServiceRequest)
    {
      SpecialServiceRequestViewModel workingSpecialServiceRequest = new SpecialServiceRequestViewModel(specialServiceRequest.Name, specialServiceRequest.SsrCode, specialServiceRequest.AirlineCode, specialServiceRequest.Notes);

      foreach (SpecialServiceSegmentViewModel specialServiceSegment in specialServiceRequest.SpecialServiceSegments)
      {
        workingSpecialServiceRequest.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel(specialServiceSegment));
      }

      if (_isEditMode == false)
      {
        foreach (SpecialServiceRequestViewModel selectedSpecialServiceRequest in SelectedSpecialServiceRequests)
        {
          if (selectedSpecialServiceRequest.Name != specialServiceRequest.Name || selectedSpecialServiceRequest.SsrCode != specialServiceRequest.SsrCode || selectedSpecialServiceRequest.AirlineCode != specialServiceRequest.AirlineCode)
            continue;

          // The loop runs backwards so that removing an item does not shift the indexes still to
          // be visited.
          for (int i = workingSpecialServiceRequest.SpecialServiceSegments.Count - 1; i >= 0; i--)
          {
            SpecialServiceSegmentViewModel specialServiceSegment = workingSpecialServiceRequest.SpecialServiceSegments[i];
            if (SpecialServiceRequestContainsSegment(selectedSpecialServiceRequest, specialServiceSegment))
            {
              workingSpecialServiceRequest.SpecialServiceSegments.Remove(specialServiceSegment);
            }
          }
        }
      }

      WorkingSpecialServiceRequest = workingSpecialServiceRequest;
    }

    /// <summary>
    /// Matches name, SSR code and airline using ordinal, case-sensitive comparison, then checks the
    /// segment title. Null entries in the selected list are skipped.
    /// </summary>
    private bool IsSpecialserviceRequestSelected(SpecialServiceRequestViewModel specialServiceRequest, SpecialServiceSegmentViewModel specialServiceSegment)
    {
      foreach (SpecialServiceRequestViewModel selectedSpecialServiceRequest in SelectedSpecialServiceRequests)
      {
        if (selectedSpecialServiceRequest == null)
          continue;

        if (specialServiceRequest.Name == selectedSpecialServiceRequest.Name && specialServiceRequest.SsrCode == selectedSpecialServiceRequest.SsrCode && specialServiceRequest.AirlineCode == selectedSpecialServiceRequest.AirlineCode)
        {
          if (SpecialServiceRequestContainsSegment(selectedSpecialServiceRequest, specialServiceSegment))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Compares by SegmentTitle only, so two separate segment objects with the same title count as
    /// the same segment.
    /// </summary>
    private bool SpecialServiceRequestContainsSegment(SpecialServiceRequestViewModel specialServiceRequest, SpecialServiceSegmentViewModel specialServiceSegment)
    {
      return specialServiceRequest.SpecialServiceSegments.Any(listSpecialServiecSegment => listSpecialServiecSegment.SegmentTitle == specialServiceSegment.SegmentTitle);
    }
  }
}
