/*
 * Holds the same thirty-four entity sets as the first thirty-four sets of EnterpriseContext, with
 * the same names and in the same order, but each one is an in-memory CustomDbSet rather than a
 * database table. Every property starts with its own new set from an initializer, so a newly built
 * adapter shows empty sets, never null ones, until a setter replaces them. The class is marked
 * Serializable, so serializing it writes the backing fields of these properties, and every set
 * assigned to them must itself be serializable.
 */
namespace Fenvato.Smartpoint.Enterprise.Context
{
	using System;
	using System.Data.Entity;
	using Fenvato.Smartpoint.Enterprise.Context.Core;
	using Fenvato.Smartpoint.Enterprise.Model;
	using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;

	/// <summary>
	/// The enterprise data of one tenant as the synchronization service ships it: every set of the
	/// context held in memory (<see cref="CustomDbSet{T}"/>), serialized whole into the tenant's
	/// cache file and read back by <see cref="EnterpriseCachedContext"/>.
	/// </summary>
	[Serializable]
	public class EnterpriseCachedContextAdapter : IContext
	{
		/// <summary>
		/// The initializer runs on every construction, so each adapter owns separate sets; two
		/// adapters share a set only when a caller assigns the same instance to both.
		/// </summary>
		public IDbSet<AccountActivity> AccountActivity { get; set; } = new CustomDbSet<AccountActivity>();

		public IDbSet<AccountActivityAction> AccountActivityAction { get; set; } = new CustomDbSet<AccountActivityAction>();

		public IDbSet<AccountActivityActionCommand> AccountActivityActionCommand { get; set; } = new CustomDbSet<AccountActivityActionCommand>();

		public IDbSet<Activity> Activity { get; set; } = new CustomDbSet<Activity>();

		public IDbSet<ActivityTrigger> ActivityTrigger { get; set; } = new CustomDbSet<ActivityTrigger>();

		public IDbSet<Authorization> Authorization { get; set; } = new CustomDbSet<Authorization>();

		/// <summary>
		/// This name is plural, like MenuItems below, while most sets are named after their entity;
		/// EnterpriseContext uses the same two names, so renaming one means renaming it in both
		/// classes.
		/// </summary>
		public IDbSet<Carrier> Carriers { get; set; } = new CustomDbSet<Carrier>();

		public IDbSet<CodeSnippet> CodeSnippet { get; set; } = new CustomDbSet<CodeSnippet>();

		public IDbSet<CompanyDetails> CompanyDetails { get; set; } = new CustomDbSet<CompanyDetails>();

		public IDbSet<CorporateAccount> CorporateAccount { get; set; } = new CustomDbSet<CorporateAccount>();

		public IDbSet<CorporateAccountInformation> CorporateAccountInformation { get; set; } = new CustomDbSet<CorporateAccountInformation>();

		public IDbSet<DocumentEntryFormat> DocumentEntryFormat { get; set; } = new CustomDbSet<DocumentEntryFormat>();

		public IDbSet<DocumentOptionForFare> DocumentOptionForFare { get; set; } = new CustomDbSet<DocumentOptionForFare>();

		public IDbSet<ExternalConnection> ExternalConnection { get; set; } = new CustomDbSet<ExternalConnection>();

		public IDbSet<HostEntryBlocker> HostEntryBlocker { get; set; } = new CustomDbSet<HostEntryBlocker>();

		public IDbSet<ListItem> ListItem { get; set; } = new CustomDbSet<ListItem>();

		public IDbSet<MenuFlow> MenuFlow { get; set; } = new CustomDbSet<MenuFlow>();

		/// <summary>
		/// This is the second plural name; it must stay aligned with the MenuItems property of
		/// EnterpriseContext.
		/// </summary>
		public IDbSet<MenuItem> MenuItems { get; set; } = new CustomDbSet<MenuItem>();

		public IDbSet<PnrBuilderSetting> PnrBuilderSetting { get; set; } = new CustomDbSet<PnrBuilderSetting>();

		public IDbSet<PreferenceModifier> PreferenceModifier { get; set; } = new CustomDbSet<PreferenceModifier>();

		public IDbSet<ProfileMoveElement> ProfileMoveElement { get; set; } = new CustomDbSet<ProfileMoveElement>();

		public IDbSet<TIDCode> TIDCode { get; set; } = new CustomDbSet<TIDCode>();

		public IDbSet<TicketModifier> TicketModifier { get; set; } = new CustomDbSet<TicketModifier>();

		public IDbSet<TicketPreference> TicketPreference { get; set; } = new CustomDbSet<TicketPreference>();

		public IDbSet<TqCannedRuleCategory> TqCannedRuleCategory { get; set; } = new CustomDbSet<TqCannedRuleCategory>();

		public IDbSet<TqConfiguration> TqConfiguration { get; set; } = new CustomDbSet<TqConfiguration>();

		public IDbSet<TqEmail> TqEmail { get; set; } = new CustomDbSet<TqEmail>();

		public IDbSet<TqRuleCategory> TqRuleCategory { get; set; } = new CustomDbSet<TqRuleCategory>();

		public IDbSet<TqRuleFormat> TqRuleFormat { get; set; } = new CustomDbSet<TqRuleFormat>();

		public IDbSet<TqStorageOption> TqStorageOption { get; set; } = new CustomDbSet<TqStorageOption>();

		public IDbSet<ClientAppSettings> ClientAppSettings { get; set; } = new CustomDbSet<ClientAppSettings>();

		/// <summary>
		/// This set sits beside ClientAppSettings as a separate set with its own entity type;
		/// nothing in this class links the two.
		/// </summary>
		public IDbSet<MasterClientAppSettings> MasterClientAppSettings { get; set; } = new CustomDbSet<MasterClientAppSettings>();

		public IDbSet<EmailFieldsMapping> EmailFieldsMapping { get; set; } = new CustomDbSet<EmailFieldsMapping>();

		/// <summary>
		/// This is the last set mirrored here. The car, hotel rate and aspnet_ sets that
		/// EnterpriseContext declares after GlobalValuesActivation have no counterpart in this
		/// class.
		/// </summary>
		public IDbSet<GlobalValuesActivation> GlobalValuesActivation { get; set; } = new CustomDbSet<GlobalValuesActivation>();
	}
}
