/*
 * Holds one segment's title, fixed at construction, and a checked flag. Changes to the flag are
 * announced through the inherited OnPropertyChanged, and SpecialServiceRequestViewModel listens
 * for them.
 */
namespace Fenvato.Common.Controls.AncillaryServices.ViewModels
{
  public class SpecialServiceSegmentViewModel : DataModelBase
  {
    private bool _isChecked;
    public string SegmentTitle { get; private set; }
    public bool IsChecked
    {
      get { return _isChecked; }
      set
      {
        _isChecked = value;
        OnPropertyChanged("IsChecked");
      }
    }

    public SpecialServiceSegmentViewModel(string segmentTitle)
    {
      SegmentTitle = segmentTitle;
    }

    public SpecialServiceSegmentViewModel(string segmentTitle, bool isChecked)
    {
      SegmentTitle = segmentTitle;
      IsChecked = isChecked;
    }

    /// <summary>
    /// Copies the title and checked state into a new object, so working and selected requests do
    /// not share segment instances.
    /// </summary>
    public SpecialServiceSegmentViewModel(SpecialServiceSegmentViewModel specialServiceSegmentViewModel)
    {
      SegmentTitle = specialServiceSegmentViewModel.SegmentTitle;
      IsChecked = specialServiceSegmentViewModel.IsChecked;
    }
  }
}
