namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models
{
    /// <summary>
    /// The host's answers to the parts of a sign-on request: the sign-on, the password change and
    /// the PCC emulation (empty when not answered).
    /// </summary>
    public class SignOnResponseData
    {
        public string SignOnResponse { get; set; } = string.Empty;

        public string ChangePwdResponse { get; set; } = string.Empty;

        public string EmulatePccResponse { get; set; } = string.Empty;
    }
}
