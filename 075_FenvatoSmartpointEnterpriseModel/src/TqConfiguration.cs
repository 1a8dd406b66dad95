using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqConfiguration Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqConfiguration : BaseEntityAggregate
    {
        #region Defaults

        /// <summary>
        /// Initializes a new instance of the <see cref="TqConfiguration"/> class.
        /// </summary>
        public TqConfiguration()
        {
            // Starts at zero days, not null, so a new configuration holds a concrete expiry value.
            this.NumberOfDaysQuoteToExpire = 0;
            // Automatic quote deletion is off until it is explicitly enabled.
            this.AutoQuoteDeletionEnabled = false;
            // StorageOptionId is the foreign key behind TqStorageOption and is not nullable.
            // Saving a new configuration therefore needs a TqStorageOption row with Id 1 to exist,
            // unless the caller assigns another id first. If no such row exists, the database
            // rejects the insert.
            this.StorageOptionId = 1;
        }

        #endregion

        #region Members
        /// <summary>
        /// Gets or sets the NumberOfDaysQuoteToExpire.
        /// </summary>
        /// <value>The NumberOfDaysQuoteToExpire.</value>
        [DataMember(Name = "NumberOfDaysQuoteToExpire")]
        public int? NumberOfDaysQuoteToExpire { get; set; }

        /// <summary>
        /// Gets or sets the AutoQuoteDeletionEnabled.
        /// </summary>
        /// <value>The AutoQuoteDeletionEnabled.</value>
        [DataMember(Name = "AutoQuoteDeletionEnabled")]
        public bool? AutoQuoteDeletionEnabled { get; set; }

        /// <summary>
        /// Gets or sets the EmailTraveler.
        /// </summary>
        /// <value>The EmailTraveler.</value>
        [DataMember(Name = "EmailTraveler")]
        public bool EmailTraveler { get; set; }

        /// <summary>
        /// Gets or sets the PushQuotesRefNumberWS.
        /// </summary>
        /// <value>The PushQuotesRefNumberWS.</value>
        [DataMember(Name = "PushQuotesRefNumberWS")]
        public bool PushQuotesRefNumberWS { get; set; }

        /// <summary>
        /// Gets or sets the StorageOptionId.
        /// </summary>
        /// <value>The StorageOptionId.</value>
        [DataMember(Name = "StorageOptionId")]
        public long StorageOptionId { get; set; }

        /// <summary>
        /// Gets or sets the ShouldSendCommandWS.
        /// </summary>
        /// <value>The ShouldSendCommandWS.</value>
        [DataMember(Name = "ShouldSendCommandWS")]
        public bool ShouldSendCommandWS { get; set; }

        /// <summary>
        /// Gets or sets the SendCommandWS.
        /// </summary>
        /// <value>The SendCommandWS.</value>
        [DataMember(Name = "SendCommandWS")]
        public string SendCommandWS { get; set; }

        /// <summary>
        /// Gets or sets the DeleteAllQuotesOnSend.
        /// </summary>
        /// <value>The DeleteAllQuotesOnSend.</value>
        [DataMember(Name = "DeleteAllQuotesOnSend")]
        public bool DeleteAllQuotesOnSend { get; set; }

        /// <summary>
        /// Gets or sets the DeleteSelectedQuotesOnSend.
        /// </summary>
        /// <value>The DeleteSelectedQuotesOnSend.</value>
        [DataMember(Name = "DeleteSelectedQuotesOnSend")]
        public bool DeleteSelectedQuotesOnSend { get; set; }
        #endregion

        #region Navigation Properties

        /// <summary>
        /// Gets or sets the TqStorageOption.
        /// </summary>
        /// <value>The TqStorageOption.</value>
        [ForeignKey("StorageOptionId")]
        public virtual TqStorageOption TqStorageOption { get; set; }

        #endregion Navigation Properties
    }
}
