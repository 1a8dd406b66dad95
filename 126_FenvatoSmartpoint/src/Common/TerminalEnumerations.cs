namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// What a terminal shows: the host's terminal emulation or one of the program's displays.
    /// </summary>
    public enum TerminalMode
    {
        Unknown,
        Unavailable,
        TerminalEmulation,
        AvailabilityDisplay,
        TimeTableDisplay,
        FareShop,
        FareShopping,
        ShoppingDisplay,
        HotelAvailabity,
        HotelAvailabilityDisplay
    }
}

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// The areas of a terminal window that hold panels.
    /// </summary>
    public enum Panels
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        ContextualLeftPanel
    }
}

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// How a sign-on window ended.
    /// </summary>
    public enum SignOnResult
    {
        None,
        SignOnSucceeded,
        SignOnFailed,
        OperationWasCanceled,

        // The names a plug-in's own sign-on window (OnSignOnWindowOpening) gives its results.
        SignedIn = SignOnSucceeded,
        Canceled = OperationWasCanceled,
        Cancel = OperationWasCanceled,
        Closed,
        Disabled
    }

    /// <summary>
    /// How a sign-off window ended.
    /// </summary>
    public enum SignOffResult
    {
        SignOffSucceeded,
        SignOffFailed,
        OperationWasCanceled
    }
}

namespace Fenvato.Smartpoint.Helpers.AreaSwitcher
{
    /// <summary>
    /// How an emulation window ended.
    /// </summary>
    public enum EmulationResult
    {
        EmulationSucceeded,
        EmulationFailed,
        OperationWasCanceled
    }
}
