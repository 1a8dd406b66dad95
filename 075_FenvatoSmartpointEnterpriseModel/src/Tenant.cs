using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Represents the Tenant Model
    /// </summary>
    [DataContract]
    [Serializable()]
    public class Tenant : BaseEntity, IAuditInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Tenant()
        {
            // Every listed collection starts empty so a new tenant can be populated without null
            // checks. MenuItem, HostEntryBlocker and CodeSnippet are not set here and stay null
            // until assigned or loaded.
            AccountCodes = new HashSet<AccountCodes>();
            ConfigurationManagers = new HashSet<ConfigurationManagers>();
            OrderCriterias = new HashSet<OrderCriterias>();
            PseudoCityCodes = new HashSet<PseudoCityCodes>();
            ActionMarkupMngrs = new HashSet<ActionMarkupMngrs>();
            ActionShoppingBrokers = new HashSet<ActionShoppingBrokers>();
            FareRanges = new HashSet<FareRanges>();
            TaxMarkups = new HashSet<TaxMarkups>();
            Activity = new HashSet<Activity>();
            AccountActivity = new HashSet<AccountActivity>();
            AccountActivityAction = new HashSet<AccountActivityAction>();
            AccountActivityActionCommand = new HashSet<AccountActivityActionCommand>();
            ActivityLog = new HashSet<ActivityLog>();
            ApplicationTrigger = new HashSet<ApplicationTrigger>();
            AppClientConfig = new HashSet<AppClientConfig>();
            Audit = new HashSet<Audit>();
            CorporateAccount = new HashSet<CorporateAccount>();
            HostEntryExceptionResponse = new HashSet<HostEntryExceptionResponse>();
            ExternalConnection = new HashSet<ExternalConnection>();
            ListItem = new HashSet<ListItem>();
            PnrBuilderSetting = new HashSet<PnrBuilderSetting>();
            PnrMarking = new HashSet<PnrMarking>();
            PseudoCity = new HashSet<PseudoCity>();
            PseudoCityCodes = new HashSet<PseudoCityCodes>();
            Roles = new HashSet<Role>();
            SessionVariable = new HashSet<SessionVariable>();
            TenantUser = new HashSet<TenantUser>();
            AccountActivityGroup = new HashSet<AccountActivityGroup>();
            Control = new HashSet<Control>();
            ControlSourceItem = new HashSet<ControlSourceItem>();
            GroupClientFileLine = new HashSet<GroupClientFileLine>();
            GroupVisibility = new HashSet<GroupVisibility>();
            AutoPopulateSource = new HashSet<AutoPopulateSource>();
            PreferenceRule = new HashSet<PreferenceRule>();
            BenchmarkingPreferenceRule = new HashSet<BenchmarkingPreferenceRule>();
            AgentAccess = new HashSet<AgentAccess>();
            ActivityAccessGroup = new HashSet<ActivityAccessGroup>();
            GbGroupEnquiry = new HashSet<GbGroupEnquiry>();
            GbEMail = new HashSet<GbEMail>();
            GbConfiguration = new HashSet<GbConfiguration>();
            TqConfiguration = new HashSet<TqConfiguration>();
            WsdlConnection = new HashSet<WsdlConnection>();
            Schedule = new HashSet<Schedule>();
            TqCannedRuleCategories = new HashSet<TqCannedRuleCategory>();
            TqEmails = new HashSet<TqEmail>();
            TqTemplates = new HashSet<TqTemplate>();
            TqTemplateApplications = new HashSet<TqTemplateApplication>();
        }

        #region Group Preperties

        /// <summary>
        /// Display name of the tenant, up to 500 characters, and nullable since it is not marked
        /// Required.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string Name { get; set; }

        /// <summary>
        /// Elsavan BAR marking: the element and its matching text are stored as a pair, each up to
        /// 500 characters.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string ElsavanBarMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ElsavanBarMarkingText { get; set; }

        /// <summary>
        /// Elsavan PAR marking element, paired with the text below.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string ElsavanParMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ElsavanParMarkingText { get; set; }

        /// <summary>
        /// Elsavan parent BAR marking element, paired with the text below.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string ElsavanParentBarMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ElsavanParentBarMarkingText { get; set; }

        /// <summary>
        /// Elsavan corporate account marking element, paired with the text below.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string ElsavanCorporateAccountMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ElsavanCorporateAccountMarkingText { get; set; }

        /// <summary>
        /// Apollo markings mirror the Elsavan set field for field, so adding a marking kind means
        /// adding it for both hosts.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string ApolloBarMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloBarMarkingText { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloParMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloParMarkingText { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloParentBarMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloParentBarMarkingText { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloCorporateAccountMarkingElement { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ApolloCorporateAccountMarkingText { get; set; }

        /// <summary>
        /// Separate from IsDeleted, so a tenant can be inactive without being deleted.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Up to 500 characters.
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string TenantToken { get; set; }

        /// <summary>
        /// Nullable, so a tenant may have no subscription date.
        /// </summary>
        [DataMember]
        public DateTime? SubscriptionDate { get; set; }

        /// <summary>
        /// Raw image bytes with no length limit. LogoMimeType is needed to interpret them.
        /// </summary>
        [DataMember]
        public byte[] Logo { get; set; }

        /// <summary>
        /// Describes the format of Logo and has no length limit. It should be set whenever Logo is.
        /// </summary>
        [DataMember]
        public string LogoMimeType { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string Description { get; set; }


        /// <summary>
        /// Nullable, so it can be unset as well as true or false.
        /// </summary>
        [DataMember]
        public bool? UseDefaultIdentifiableCorporateAccount { get; set; }

        #endregion Group Preperties

        /// <summary>
        /// Audit field, part of IAuditInfo. It is not nullable, so it holds DateTime.MinValue until
        /// set.
        /// </summary>
        [DataMember]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Audit field holding the last modifier, up to 50 characters.
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Deletion flag kept on the row, independent of IsActive.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Nullable identifier with no foreign key declared here.
        /// </summary>
        [DataMember]
        public long? UATFrom { get; set; }

        /// <summary>
        /// Enables UTT. UTTProviderName and UTTProviderGUID sit alongside the UTTProvider reference
        /// below.
        /// </summary>
        [DataMember]
        public bool UTTEnabled { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string UTTProviderName { get; set; }

        /// <summary>
        /// 36 characters fits a GUID in its hyphenated text form: 32 hex digits plus 4 hyphens.
        /// </summary>
        [DataMember]
        [MaxLength(36)]
        public string UTTProviderGUID { get; set; }

        /// <summary>
        /// Single-character option. DefaultValue("A") is metadata only: it does not set the
        /// property, which starts as null until assigned.
        /// </summary>
        [DataMember]
        [MaxLength(1)]
        [DefaultValue("A")]
        public string RecentTripsOption { get; set; }

        /// <summary>
        /// Single-character option. As above, DefaultValue does not initialize the value.
        /// </summary>
        [DataMember]
        [MaxLength(1)]
        [DefaultValue("A")]
        public string UnusedTicketsDataOption { get; set; }

        /// <summary>
        /// Single-character option whose declared default is "C", not "A"; it is likewise not
        /// applied automatically.
        /// </summary>
        [DataMember]
        [MaxLength(1)]
        [DefaultValue("C")]
        public string ClientFileEnforcementOption { get; set; }

        /// <summary>
        /// Non-nullable, so it is 0 when not set. Level 1 and level 2 are stored separately.
        /// </summary>
        [DataMember]
        public int TimeToLiveLevel1 { get; set; }

        /// <summary>
        /// Second time-to-live level, also 0 when not set.
        /// </summary>
        [DataMember]
        public int TimeToLiveLevel2 { get; set; }

        /// <summary>
        /// Feature switch, false by default.
        /// </summary>
        [DataMember]
        public  bool IsMarkupManagerEnabled { get; set; }

    	/// <summary>
    	/// Feature switch, false by default.
    	/// </summary>
    	[DataMember]
    	public  bool IsNonHostContentEnabled { get; set; }

        /// <summary>
        /// Feature switch, false by default.
        /// </summary>
        [DataMember]
        public bool IsDocItineraryEnabled { get; set; }

        /// <summary>
        /// Feature switch, false by default.
        /// </summary>
        [DataMember]
        public bool IsNHCPNREditionEnabled { get; set; }

        /// <summary>
        /// Feature switch, false by default.
        /// </summary>
        [DataMember]
        public bool IsNonHostRemarksEnabled { get; set; }

        /// <summary>
        /// Feature switch, false by default.
        /// </summary>
        [DataMember]
        public bool IsAutomaticZfsEnabled { get; set; }

        /// <summary>
        /// Not nullable, unlike DisableHostCommand below.
        /// </summary>
        [DataMember]
        public bool DivertHostCommand { get; set; }

        /// <summary>
        /// No length limit.
        /// </summary>
        [DataMember]
        public string TenantIdentifier { get; set; }

        /// <summary>
        /// Nullable, so it has three states: true, false or unset.
        /// </summary>
        [DataMember]
        public bool? DisableHostCommand { get; set; }

        /// <summary>
        /// Nullable foreign key for UTTProvider.
        /// </summary>
        [DataMember]
        public long? UTTProvider_Id { get; set; }

        /// <summary>
        /// Not virtual, so it is not lazily loaded and stays null unless explicitly included.
        /// Marked DataMember, so it serializes with the tenant once loaded.
        /// </summary>
        [DataMember]
        [ForeignKey("UTTProvider_Id")]
        public ProviderConfiguration UTTProvider { get; set; }

        /// <summary>
        /// Nullable foreign key for RecentTripProvider. It targets the same ProviderConfiguration
        /// table as UTTProvider.
        /// </summary>
        [DataMember]
        public long? RecentTripProvider_Id { get; set; }

        /// <summary>
        /// Not virtual, so it must be explicitly included to be populated.
        /// </summary>
        [DataMember]
        [ForeignKey("RecentTripProvider_Id")]
        public ProviderConfiguration RecentTripProvider { get; set; }


        /// <summary>
        /// Collection of Account Codes
        /// </summary>
        public virtual ICollection<AccountCodes> AccountCodes { get; set; }

        /// <summary>
        /// Collection of ActionMarkupMngrs.
        /// </summary>
        public virtual ICollection<ActionMarkupMngrs> ActionMarkupMngrs { get; set; }

        /// <summary>
        /// Collection of ActionShoppingBrokers.
        /// </summary>
        public virtual ICollection<ActionShoppingBrokers> ActionShoppingBrokers { get; set; }

        /// <summary>
        /// Collection of Activity
        /// </summary>
        public virtual ICollection<Activity> Activity { get; set; }

        /// <summary>
        /// Collection of Account Activity
        /// </summary>
        public virtual ICollection<AccountActivity> AccountActivity { get; set; }

        /// <summary>
        /// Collection of Account Activity Action
        /// </summary>
        public virtual ICollection<AccountActivityAction> AccountActivityAction { get; set; }

        /// <summary>
        /// Collection of Account Activity Action Command
        /// </summary>
        public virtual ICollection<AccountActivityActionCommand> AccountActivityActionCommand { get; set; }

        /// <summary>
        ///  Collection of Activity Log
        /// </summary>
        public virtual ICollection<ActivityLog> ActivityLog { get; set; }

        /// <summary>
        /// Collection of AgentAccess.
        /// </summary>
        public virtual ICollection<AgentAccess> AgentAccess { get; set; }

        /// <summary>
        /// Collection of ActivityAccessGroup.
        /// </summary>
        public virtual ICollection<ActivityAccessGroup> ActivityAccessGroup { get; set; }

        /// <summary>
        /// Collection of App Client Configs
        /// </summary>
        public virtual ICollection<AppClientConfig> AppClientConfig { get; set; }

        /// <summary>
        /// Collection of Application Triggers
        /// </summary>
        public virtual ICollection<ApplicationTrigger> ApplicationTrigger { get; set; }

        /// <summary>
        /// Collection of Audit
        /// </summary>
        public virtual ICollection<Audit> Audit { get; set; }

        /// <summary>
        /// Collection of Corporate Account
        /// </summary>
        public virtual ICollection<CorporateAccount> CorporateAccount { get; set; }

        /// <summary>
        /// Collection of External Connection
        /// </summary>
        public virtual ICollection<ExternalConnection> ExternalConnection { get; set; }

        /// <summary>
        /// Collection of FareRanges
        /// </summary>
        public virtual ICollection<FareRanges> FareRanges { get; set; }

        /// <summary>
        /// Collection of HostEntryExceptionResponse
        /// </summary>
        public virtual ICollection<HostEntryExceptionResponse> HostEntryExceptionResponse { get; set; }

        /// <summary>
        /// Collection of List Item
        /// </summary>
        public virtual ICollection<ListItem> ListItem { get; set; }

        /// <summary>
        /// Collection of Menu Item
        /// </summary>
        public virtual ICollection<MenuItem> MenuItem { get; set; }

        /// <summary>
        /// Collection of Order Criterias
        /// </summary>
        public virtual ICollection<OrderCriterias> OrderCriterias { get; set; }

        /// <summary>
        /// Collection of PnrBuilderSetting
        /// </summary>
        public virtual ICollection<PnrBuilderSetting> PnrBuilderSetting { get; set; }

        /// <summary>
        ///  Collection of Pnr Marking
        /// </summary>
        public virtual ICollection<PnrMarking> PnrMarking { get; set; }

        /// <summary>
        ///  Collection of PseudoCity
        /// </summary>
        public virtual ICollection<PseudoCity> PseudoCity { get; set; }

        /// <summary>
        /// Collection of PseudoCityCodes
        /// </summary>
        public virtual ICollection<PseudoCityCodes> PseudoCityCodes { get; set; }

        /// <summary>
        /// Collection of Roles
        /// </summary>
        public virtual ICollection<Role> Roles { get; set; }

        /// <summary>
        /// Collection of SessionVariable
        /// </summary>
        public virtual ICollection<SessionVariable> SessionVariable { get; set; }

        /// <summary>
        /// Collection of TaxMarkups
        /// </summary>
        public virtual ICollection<TaxMarkups> TaxMarkups { get; set; }

        /// <summary>
        /// Collection of TenantUser
        /// </summary>
        public virtual ICollection<TenantUser> TenantUser { get; set; }

        /// <summary>
        /// Collection of HostEntryBlocker
        /// </summary>
        public virtual ICollection<HostEntryBlocker> HostEntryBlocker { get; set; }

        /// <summary>
        /// Collection Of CodeSnippet
        /// </summary>
        public virtual ICollection<CodeSnippet> CodeSnippet { get; set; }

        /// <summary>
        /// Collection of ConfigurationManagers.
        /// </summary>
        public virtual ICollection<ConfigurationManagers> ConfigurationManagers { get; set; }

        /// <summary>
        /// Collection of AccountActivityGroups
        /// </summary>
        public virtual ICollection<AccountActivityGroup> AccountActivityGroup { get; set; }

        /// <summary>
        /// Collection of Control
        /// </summary>
        public virtual ICollection<Control> Control { get; set; }

        /// <summary>
        /// Collection of ControlSourceItems
        /// </summary>
        public virtual ICollection<ControlSourceItem> ControlSourceItem { get; set; }

        /// <summary>
        /// Collection of GroupClientFileLines
        /// </summary>
        public virtual ICollection<GroupClientFileLine> GroupClientFileLine { get; set; }

        /// <summary>
        /// Collection of GroupVisibility
        /// </summary>
        public virtual ICollection<GroupVisibility> GroupVisibility { get; set; }

        /// <summary>
        /// Collection of AutopopulateSource
        /// </summary>
        public virtual ICollection<AutoPopulateSource> AutoPopulateSource { get; set; }

        /// <summary>
        /// Collection of PreferenceRule
        /// </summary>
        public virtual ICollection<PreferenceRule> PreferenceRule { get; set; }

        /// <summary>
        /// Collection of BenchmarkingPreferenceRule
        /// </summary>
        public virtual ICollection<BenchmarkingPreferenceRule> BenchmarkingPreferenceRule { get; set; }

        /// <summary>
        /// Login mode switch, false by default.
        /// </summary>
        [DataMember]
        public bool UseLightLogin { get; set; }

        /// <summary>
        /// Default template id
        /// </summary>
        [DataMember]
        public long DefaultTqTemplateId { get; set; }

        /// <summary>
        /// Collection of GbGroupEnquiries
        /// </summary>
        public virtual ICollection<GbGroupEnquiry> GbGroupEnquiry { get; set; }

        /// <summary>
        /// Collection of GbEMails
        /// </summary>
        public virtual ICollection<GbEMail> GbEMail { get; set; }

        /// <summary>
        /// Collection of GbConfigurations
        /// </summary>
        public virtual ICollection<GbConfiguration> GbConfiguration { get; set; }

        /// <summary>
        /// Collection of TqConfigurations
        /// </summary>
        public virtual ICollection<TqConfiguration> TqConfiguration { get; set; }

        /// <summary>
        /// Collection of Schedule
        /// </summary>
        public virtual ICollection<Schedule> Schedule { get; set; }

        /// <summary>
        /// Collection of TqEmails
        /// </summary>
        public virtual ICollection<TqEmail> TqEmails { get; set; }

        /// <summary>
        /// Collection of TqTemplates
        /// </summary>
        public virtual ICollection<TqTemplate> TqTemplates { get; set; }

        /// <summary>
        /// Collection of TqTemplateApplications
        /// </summary>
        public virtual ICollection<TqTemplateApplication> TqTemplateApplications { get; set; }

        /// <summary>
        /// Collection of WsdlConnections
        /// </summary>
        public virtual ICollection<WsdlConnection> WsdlConnection { get; set; }

        /// <summary>
        /// Collection of TqCannedRuleCategory.
        /// </summary>
        public virtual ICollection<TqCannedRuleCategory> TqCannedRuleCategories { get; set; }

        /// <summary>
        /// Represents if the Tenant is using the Host command "DE".
        /// </summary>
        [DataMember]
        public bool IsElsavanDefaultHost { get; set; }
    }
}
