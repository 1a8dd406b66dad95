using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqEmail Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqEmail : BaseEntityAggregate
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TqEmail" /> class.
        /// </summary>
        public TqEmail()
        {
            // Every text field starts as an empty string rather than null, so a new e-mail record
            // can be saved or displayed without null checks.
            this.FromEmail = string.Empty;
            this.AlwaysSendACopyTo = string.Empty;
            // Host and UserName are capped at 50 characters and FromEmail at 500, so longer values
            // fail validation.
            this.Host = string.Empty;
            this.UserName = string.Empty;
            // Password is capped at 50 characters. Its DataType.Password attribute only marks it
            // for masked display; it does not change how the value is stored.
            this.Password = string.Empty;
            // SmtpEnableSsl and UseOutlook are nullable, but they start as false so a new record
            // does not carry null flags.
            this.SmtpEnableSsl = false;
            // SmtpPort is stored as text of up to 50 characters, so it has to be parsed before
            // use. An empty string here means no port has been set.
            this.SmtpPort = string.Empty;
            this.UseOutlook = false;
        }

        #endregion

        #region Members
        /// <summary>
        /// Gets or sets the FromEmail.
        /// </summary>
        /// <value>The FromEmail.</value>
        [DataMember(Name = "FromEmail")]
        [MaxLength(500)]
        public string FromEmail { get; set; }

        /// <summary>
        /// Gets or sets the AlwaysSendACopyTo.
        /// </summary>
        /// <value>The AlwaysSendACopyTo.</value>
        [DataMember(Name = "AlwaysSendACopyTo")]
        [MaxLength(500)]
        public string AlwaysSendACopyTo { get; set; }

        /// <summary>
        /// Gets or sets the Host.
        /// </summary>
        /// <value>The Host.</value>
        [DataMember(Name = "Host")]
        [MaxLength(50)]
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the UserName.
        /// </summary>
        /// <value>The UserName.</value>
        [DataMember(Name = "UserName")]
        [MaxLength(50)]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        /// <value>The Password.</value>
        [DataMember(Name = "Password")]
        [MaxLength(50)]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the SmtpEnableSsl.
        /// </summary>
        /// <value>The SmtpEnableSsl.</value>
        [DataMember(Name = "SmtpEnableSsl")]
        public bool? SmtpEnableSsl { get; set; }

        /// <summary>
        /// Gets or sets the SmtpPort.
        /// </summary>
        /// <value>The SmtpPort.</value>
        [DataMember(Name = "SmtpPort")]
        [MaxLength(50)]
        public string SmtpPort { get; set; }

        /// <summary>
        /// Gets or sets the UseOutlook.
        /// </summary>
        /// <value>The UseOutlook.</value>
        [DataMember(Name = "UseOutlook")]
        public bool? UseOutlook { get; set; }
        #endregion Members
    }
}
