/*
 * Represents one special service request: a name, SSR code, airline, free-text notes and an
 * optional passenger, together with the segments it can apply to. The segment collection is
 * created on first access. From then on, each segment added or removed is hooked or unhooked, so a
 * change to its IsChecked raises IsSegmentSelected here. IsCheckAll pushes one value down to every
 * segment. IsValid requires non-empty notes and at least one checked segment. Equality compares
 * the five text fields case-insensitively and ignores segments.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Fenvato.Common.Controls.AncillaryServices.ViewModels
{
  public class SpecialServiceRequestViewModel : DataModelBase, IEquatable<SpecialServiceRequestViewModel>
  {
    private string _notes;
    private bool _isCheckAll;

    private ObservableCollection<SpecialServiceSegmentViewModel> _specialServiceSegments;

    public string PassengerName { get; private set; }
    public string Name { get; private set; }
    public string SsrCode { get; private set; }
    public string AirlineCode { get; private set; }

    public string Notes
    {
      get { return _notes; }
      set
      {
        _notes = value;
        OnPropertyChanged("Notes");
      }
    }

    public string Description
    {
      // With airline "AB" and name "Meal" this gives "(AB) Meal"; a null part formats as empty
      // text.
      get { return string.Format("({0}) {1}", AirlineCode, Name); }
    }

    public string SsrDescription
    {
      // With code "ABCD" and airline "AB" this gives "*SSR ABCD AB".
      get { return string.Format("*SSR {0} {1}", SsrCode, AirlineCode); }
    }

    public bool IsCheckAll
    {
      get { return _isCheckAll; }
      set
      {
        _isCheckAll = value;
        OnPropertyChanged("IsCheckAll");

        // Null entries are skipped. Each segment's own IsChecked setter then raises its change,
        // which in turn raises IsSegmentSelected on this request.
        foreach (var specialServiceSegment in SpecialServiceSegments.Where(specialServiceSegment => specialServiceSegment != null))
        {
          specialServiceSegment.IsChecked = _isCheckAll;
        }
      }
    }
    
    public ObservableCollection<SpecialServiceSegmentViewModel> SpecialServiceSegments
    {
      get
      {
        // Creating the collection lazily inside the getter means the CollectionChanged hook is
        // attached before any segment can be added.
        if (_specialServiceSegments == null)
        {
          _specialServiceSegments = new ObservableCollection<SpecialServiceSegmentViewModel>();
          _specialServiceSegments.CollectionChanged += OnSpecialServiceSegmentsCollectionChanged;
        }

        return _specialServiceSegments;
      }
    }

    public bool IsValid
    {
      get
      {
        // Null or empty notes make the request invalid whatever its segments are. With notes
        // present, an empty segment list still gives false.
        if (string.IsNullOrEmpty(Notes))
          return false;

        return SpecialServiceSegments.Any(specialServiceSegment => specialServiceSegment.IsChecked);
      }
    }

    public bool IsSegmentSelected
    {
      get { return SpecialServiceSegments.Any(specialServiceSegment => specialServiceSegment.IsChecked); }
    }

    public SpecialServiceRequestViewModel(string name, string ssrCode, string airlineCode)
    {
      Name = name;
      SsrCode = ssrCode;
      AirlineCode = airlineCode;
    }

    public SpecialServiceRequestViewModel(string name, string ssrCode, string airlineCode, string notes)
    {
      Name = name;
      SsrCode = ssrCode;
      AirlineCode = airlineCode;
      Notes = notes;
    }

    public SpecialServiceRequestViewModel(string name, string ssrCode, string airlineCode, string notes, string passengerName)
    {
      Name = name;
      SsrCode = ssrCode;
      AirlineCode = airlineCode;
      Notes = notes;
      PassengerName = passengerName;
    }

    /// <summary>
    /// Moves the IsChecked listener along with the items: removed segments are unhooked and added
    /// ones are hooked. Clear raises a Reset whose OldItems is null, so cleared segments are not
    /// unhooked here.
    /// </summary>
    private void OnSpecialServiceSegmentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.OldItems != null)
      {
        foreach (SpecialServiceSegmentViewModel item in e.OldItems)
        {
          item.PropertyChanged -= OnSpecialServiceSegmentPropertyChanged;
        }
      }

      if (e.NewItems != null)
      {
        foreach (SpecialServiceSegmentViewModel item in e.NewItems)
        {
          item.PropertyChanged += OnSpecialServiceSegmentPropertyChanged;
        }
      }
    }

    private void OnSpecialServiceSegmentPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // IsChecked is the only input to IsSegmentSelected, so other property changes are ignored.
      if (e.PropertyName == "IsChecked")
      {
        OnPropertyChanged("IsSegmentSelected");
      }
    }

    /// <summary>
    /// A null other gives false. Each field pair matches when both are null, or when they are equal
    /// ignoring case under the invariant culture, so "meal" matches "MEAL". Segments and IsCheckAll
    /// play no part.
    /// </summary>
    public bool Equals(SpecialServiceRequestViewModel other)
    {
      if (other == null)
      {
        return false;
      }

      bool isEqual = false;

      isEqual = other.Notes == null ? Notes == null : other.Notes.Equals(Notes, StringComparison.InvariantCultureIgnoreCase);
      isEqual = isEqual && (other.PassengerName == null ? PassengerName == null : other.PassengerName.Equals(PassengerName, StringComparison.InvariantCultureIgnoreCase));
      isEqual = isEqual && (other.Name == null ? Name == null : other.Name.Equals(Name, StringComparison.InvariantCultureIgnoreCase));
      isEqual = isEqual && (other.AirlineCode == null ? AirlineCode == null : other.AirlineCode.Equals(AirlineCode, StringComparison.InvariantCultureIgnoreCase));
      isEqual = isEqual && (other.SsrCode == null ? SsrCode == null : other.SsrCode.Equals(SsrCode, StringComparison.InvariantCultureIgnoreCase));

      return isEqual;
    }
  }
}
