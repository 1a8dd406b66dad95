namespace Fenvato.Smartpoint.Helpers.Core
{
    /// <summary>
    /// Arguments of a <see cref="CoreHelper"/> notification raised around a sign-on: how the
    /// sign-on window ended (None while no window has been shown), which a handler may set.
    /// </summary>
    public class SignOnHelperEventArgs : CoreHelperEventArgs
    {
        public Fenvato.Smartpoint.Controls.SignOnResult SignOnResult { get; set; }
    }
}
