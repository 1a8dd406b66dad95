/*
 * Holds one labelled amount for display, plus three flags fixed at construction that mark which
 * kind of total it is. The title, the EMD-payment flag and the amount announce changes through the
 * inherited OnPropertyChanged whenever their setters run.
 */
namespace Fenvato.Common.Controls.AncillaryServices.ViewModels
{
  public class AncillaryTallyViewModel : DataModelBase
  {
    private double _tally;
    private bool _isEMDPaymentRequired;
    private string _title;

    public string Title
    {
      get { return _title; }
      set
      {
        _title = value;
        OnPropertyChanged("Title");
      }
    }

    public bool IsFlightTotal { get; private set; }
    public bool IsAncillaryTotal { get; private set; }
    public bool IsFlightAndAncillaryTotal { get; private set; }
    
    public bool IsEMDPaymentRequired
    {
      get { return _isEMDPaymentRequired; }
      set
      {
        _isEMDPaymentRequired = value;
        OnPropertyChanged("IsEMDPaymentRequired");
      }
    }

    public double Tally
    {
      get { return _tally; }
      set
      {
        _tally = value;
        OnPropertyChanged("Tally");
      }
    }

    /// <summary>
    /// The title goes through its setter and so raises a change notification. The amount is written
    /// straight to the field, so it starts at 0 without one.
    /// </summary>
    public AncillaryTallyViewModel(string title, bool isFlightTotal, bool isAncillaryTotal, bool isFlightAndAncillaryTotal)
    {
      Title = title;
      IsFlightTotal = isFlightTotal;
      IsAncillaryTotal = isAncillaryTotal;
      IsFlightAndAncillaryTotal = isFlightAndAncillaryTotal;
      _tally = 0;
    }

    /// <summary>
    /// Seeds the amount without raising a Tally notification; for example, passing 125.5 makes
    /// Tally read 125.5 immediately.
    /// </summary>
    public AncillaryTallyViewModel(string title, bool isFlightTotal, bool isAncillaryTotal, bool isFlightAndAncillaryTotal, double tally)
    {
      Title = title;
      IsFlightTotal = isFlightTotal;
      IsAncillaryTotal = isAncillaryTotal;
      IsFlightAndAncillaryTotal = isFlightAndAncillaryTotal;
      _tally = tally;
    }
  }
}
