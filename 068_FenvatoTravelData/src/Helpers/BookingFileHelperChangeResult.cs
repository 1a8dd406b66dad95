/*
 * Collects the outcome of applying booking edits: one flag per kind of change, a host-error flag,
 * and which tab, message and view-model identifier are in error. Code in the same assembly raises
 * the flags through the internal setters, while outside code can only read them.
 */
namespace Fenvato.TravelData.Helpers
{
  public class BookingFileHelperChangeResult
  {
    public bool HasAddressChanges { get; private set; }

    public bool HasEmailChanges { get; private set; }

    public bool HasPhoneChanges { get; private set; }

    public bool HasFormOfPaymentChanges { get; private set; }

    public bool HasTicketingChanges { get; private set; }

    public bool HasPassengerChanges { get; private set; }

    public bool HasLoyaltyChanges { get; private set; }

    public bool HasSsrChanges { get; private set; }

    public bool HasHostErrors { get; private set; }

    public CustomerInformationTabs CustomerInformationTabInError { get; set; }

    public string Error { get; set; }

    public System.Guid ViewModelInErrorIdentifier { get; set; }

    /// <summary>
    /// Each setter only ever turns its flag on and nothing turns one off, so flags accumulate over
    /// the life of an instance.
    /// </summary>
    internal void SetHasAddressChanges() => this.HasAddressChanges = true;

    internal void SetHasEmailChanges() => this.HasEmailChanges = true;

    internal void SetHasPhoneChanges() => this.HasPhoneChanges = true;

    internal void SetHasFormOfPaymentChanges() => this.HasFormOfPaymentChanges = true;

    internal void SetHasTicketingChanges() => this.HasTicketingChanges = true;

    internal void SetHasPassengerChanges() => this.HasPassengerChanges = true;

    internal void SetHasLoyaltyChanges() => this.HasLoyaltyChanges = true;

    internal void SetHasSSRChanges() => this.HasSsrChanges = true;

    internal void SetHasHostErrors() => this.HasHostErrors = true;

    internal void SetViewModelInError(System.Guid editedViewModel) => this.ViewModelInErrorIdentifier = editedViewModel;
  }
}
