/*
 * Holds settings as one flat record of flags, numbers and strings, grouped by the prefixes SB, MM,
 * LCC and NHC, plus a content provider path. No member is marked Required. Most numeric settings
 * are nullable, so null can stand for a setting that was never given, kept apart from zero.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ConfigurationManagers : BaseEntityAggregate
    {
        #region Properties
        [DataMember]
        public bool SBAuthentication { get; set; }
        /// <summary>
        /// Nullable, so a missing value reads as null. This class sets no unit for it.
        /// </summary>
        [DataMember]
        public int? SBThreadTimeOut { get; set; }
        [DataMember]
        public int? SBOptimizeFareInfo { get; set; }
        [DataMember]
        public string SBServiceKey { get; set; }
        [DataMember]
        public bool SBThreadManageInGWS { get; set; }
        [DataMember]
        public bool SBDistanceByLocation { get; set; }
        [DataMember]
        public string SBFileNecesaryFareInfo { get; set; }
        [DataMember]
        public bool SBWriteInLog { get; set; }
        [DataMember]
        public string SBPathFileLog { get; set; }
        [DataMember]
        public bool SBWriteInFiles { get; set; }
        [DataMember]
        public bool SBWriteInLogTx { get; set; }

        //MarkupManager
        [DataMember]
        public string MMServiceKey { get; set; }
        [DataMember]
        public bool MMSearchExpensiveCabinClass { get; set; }
        [DataMember]
        public bool MMLocalSecurity { get; set; }
        [DataMember]
        public bool MMApplyRound { get; set; }
        [DataMember]
        public bool MMWriteInLog { get; set; }
        [DataMember]
        public bool MMWriteInLogTx { get; set; }
        /// <summary>
        /// Unlike most numbers here, this is a plain int. An unset value reads as 0 rather than
        /// null and cannot be told apart from an explicit zero.
        /// </summary>
        [DataMember]
        public int MMCacheExpirationTime { get; set; }
        [DataMember]
        public string MMCacheExpirationIndicator { get; set; }
        /// <summary>
        /// These SB settings sit after the MM group but belong by prefix with the SB settings
        /// above. Declaration order does not decide serialized order, since DataContractSerializer
        /// orders members alphabetically when no Order is given.
        /// </summary>
        [DataMember]
        public bool SBIncludeMaxNumFlights { get; set; }
        [DataMember]
        public int? SBMaxNumFlights { get; set; }
        [DataMember]
        public int? SBMaxFaresToMM { get; set; }

        [DataMember]
        public int? LCCExtraServiceChargeTTL { get; set; }
        [DataMember]
        public string LCCxmlComName { get; set; }
        [DataMember]
        public string LCCxmlComDetails { get; set; }
        [DataMember]
        public string LCCxmlReqControl { get; set; }
        [DataMember]
        public string LCCCardVerificationURL { get; set; }
        [DataMember]
        public bool LccIncludeCCServiceFeeInBaseFareAmt { get; set; }

        /// <summary>
        /// Another nullable number, so null here is distinct from a zero delay.
        /// </summary>
        [DataMember]
        public int? LCCFBDelaySeconds { get; set; }
        [DataMember]
        public string LCCFBBookStatus { get; set; }
        [DataMember]
        public bool LCCFBCardVerification { get; set; }

        [DataMember]
        public string NHCxmluAPIControls { get; set; }
        [DataMember]
        public string NHCxmlModifyControls { get; set; }


        /// <summary>
        /// A plain string with no length limit and no Required check, so null is allowed.
        /// </summary>
        [DataMember]
        public string ContentProvidersPath { get; set; }


        #endregion
    }
}
