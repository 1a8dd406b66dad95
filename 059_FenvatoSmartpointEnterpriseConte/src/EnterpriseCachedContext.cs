/*
 * Implements the enterprise data context in memory. Each set begins as an empty CustomDbSet, and
 * Instance fills a new context with the sets of an adapter that a caller-supplied delegate reads
 * from the cache. The delegate gets the tenant's license key and UAT flag wrapped in
 * SerializationData and decides how the data is read; this class only checks that something came
 * back. Code that reads through IContext needs no change to use this cache instead of the
 * database.
 */
namespace Fenvato.Smartpoint.Enterprise.Context
{
	using System;
	using System.Data.Entity;
	using System.IO;
	using Fenvato.Smartpoint.Enterprise.Context.Core;
	using Fenvato.Smartpoint.Enterprise.Model;
	using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;
	using Fenvato.Smartpoint.Enterprise.Utilities.Serialization;

	/// <summary>
	/// The enterprise data read from a tenant's local cache instead of the database: a new
	/// context is empty, and <see cref="Instance"/> gives the context holding the tenant's cached
	/// data.
	/// </summary>
	public class EnterpriseCachedContext : IContext
	{
		/// <summary>
		/// Every set starts as a new empty CustomDbSet, so a context made with new has no null
		/// sets.
		/// </summary>
		public IDbSet<AccountActivity> AccountActivity { get; set; } = new CustomDbSet<AccountActivity>();

		public IDbSet<AccountActivityAction> AccountActivityAction { get; set; } = new CustomDbSet<AccountActivityAction>();

		public IDbSet<AccountActivityActionCommand> AccountActivityActionCommand { get; set; } = new CustomDbSet<AccountActivityActionCommand>();

		public IDbSet<Activity> Activity { get; set; } = new CustomDbSet<Activity>();

		public IDbSet<ActivityTrigger> ActivityTrigger { get; set; } = new CustomDbSet<ActivityTrigger>();

		public IDbSet<Authorization> Authorization { get; set; } = new CustomDbSet<Authorization>();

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

		public IDbSet<MasterClientAppSettings> MasterClientAppSettings { get; set; } = new CustomDbSet<MasterClientAppSettings>();

		public IDbSet<EmailFieldsMapping> EmailFieldsMapping { get; set; } = new CustomDbSet<EmailFieldsMapping>();

		/// <summary>
		/// A set added to IContext needs a property here and an assignment in Instance. Without the
		/// property the class will not compile; without the assignment that set stays empty.
		/// </summary>
		public IDbSet<GlobalValuesActivation> GlobalValuesActivation { get; set; } = new CustomDbSet<GlobalValuesActivation>();

		/// <summary>
		/// The context holding the cached data of the tenant with <paramref name="licenseKey"/>
		/// (in UAT or production), read with <paramref name="deserialize"/> from the cache.
		/// </summary>
		/// <exception cref="FileNotFoundException">The tenant has no cached data.</exception>
		public static EnterpriseCachedContext Instance(string licenseKey, bool uatMode, Func<object, EnterpriseCachedContextAdapter> deserialize)
		{
			// The third argument of SerializationData is null here. The delegate receives the
			// value typed as object, so it must cast it back itself.
			EnterpriseCachedContextAdapter adapter = deserialize(new SerializationData(licenseKey, uatMode, null));
			// A null adapter is the only failure checked here; exceptions thrown inside
			// deserialize reach the caller unchanged.
			if (adapter == null)
			{
				// The license key becomes the exception's FileName, so a caller can tell which
				// tenant had no cached data.
				throw new FileNotFoundException("No cached enterprise data for the tenant.", licenseKey);
			}

			// Each set of the new context is whatever the adapter's property returns. A null there
			// replaces the empty default, so that set is null in the returned context.
			return new EnterpriseCachedContext
			{
				AccountActivity = adapter.AccountActivity,
				AccountActivityAction = adapter.AccountActivityAction,
				AccountActivityActionCommand = adapter.AccountActivityActionCommand,
				Activity = adapter.Activity,
				ActivityTrigger = adapter.ActivityTrigger,
				Authorization = adapter.Authorization,
				Carriers = adapter.Carriers,
				CodeSnippet = adapter.CodeSnippet,
				CompanyDetails = adapter.CompanyDetails,
				CorporateAccount = adapter.CorporateAccount,
				CorporateAccountInformation = adapter.CorporateAccountInformation,
				DocumentEntryFormat = adapter.DocumentEntryFormat,
				DocumentOptionForFare = adapter.DocumentOptionForFare,
				ExternalConnection = adapter.ExternalConnection,
				HostEntryBlocker = adapter.HostEntryBlocker,
				ListItem = adapter.ListItem,
				MenuFlow = adapter.MenuFlow,
				MenuItems = adapter.MenuItems,
				PnrBuilderSetting = adapter.PnrBuilderSetting,
				PreferenceModifier = adapter.PreferenceModifier,
				ProfileMoveElement = adapter.ProfileMoveElement,
				TIDCode = adapter.TIDCode,
				TicketModifier = adapter.TicketModifier,
				TicketPreference = adapter.TicketPreference,
				TqCannedRuleCategory = adapter.TqCannedRuleCategory,
				TqConfiguration = adapter.TqConfiguration,
				TqEmail = adapter.TqEmail,
				TqRuleCategory = adapter.TqRuleCategory,
				TqRuleFormat = adapter.TqRuleFormat,
				TqStorageOption = adapter.TqStorageOption,
				ClientAppSettings = adapter.ClientAppSettings,
				MasterClientAppSettings = adapter.MasterClientAppSettings,
				EmailFieldsMapping = adapter.EmailFieldsMapping,
				GlobalValuesActivation = adapter.GlobalValuesActivation,
			};
		}
	}
}
