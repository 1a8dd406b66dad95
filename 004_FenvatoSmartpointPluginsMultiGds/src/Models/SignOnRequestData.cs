namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models
{
    /// <summary>
    /// What the sign-on request of a connection sends: the sign-on and password, the new password
    /// and keyword when a password change is chosen, and the PCC to emulate.
    /// </summary>
    public class SignOnRequestData
    {
        public SignOnRequestData(MultiGdsConnectionType connection)
        {
            this.SignOn = connection.SignOn;
            this.Password = connection.Password;
            if (connection.IsChangePasswordSelected)
            {
                this.NewPassword = connection.PasswordNew;
                this.Keyword = connection.Keyword;
            }

            this.Pcc = connection.Pcc;
        }

        public string SignOn { get; private set; }

        public string Password { get; private set; }

        public string NewPassword { get; private set; }

        public string Keyword { get; private set; }

        public string Pcc { get; private set; }
    }
}
