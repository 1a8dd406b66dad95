/*
 * Lists the entity sets the enterprise repositories query, each as an Entity Framework IDbSet.
 * Code written against it runs the same over a database-backed context or an in-memory one. Every
 * set has a setter, which lets an implementation replace whole sets, as the cached context does
 * when it loads a tenant's data.
 */
namespace Fenvato.Smartpoint.Enterprise.Context.Core
{
	using System.Data.Entity;
	using Fenvato.Smartpoint.Enterprise.Model;
	using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;

	/// <summary>
	/// The enterprise data as the repositories read it, whether from the database or from a cached copy.
	/// </summary>
	public interface IContext
	{
		/// <summary>
		/// Most sets are named after their entity type in the singular.
		/// </summary>
		IDbSet<AccountActivity> AccountActivity { get; set; }

		IDbSet<AccountActivityAction> AccountActivityAction { get; set; }

		IDbSet<AccountActivityActionCommand> AccountActivityActionCommand { get; set; }

		IDbSet<Activity> Activity { get; set; }

		IDbSet<ActivityTrigger> ActivityTrigger { get; set; }

		IDbSet<Authorization> Authorization { get; set; }

		/// <summary>
		/// Carriers and MenuItems are the two sets named in the plural, unlike their entity types.
		/// </summary>
		IDbSet<Carrier> Carriers { get; set; }

		IDbSet<CodeSnippet> CodeSnippet { get; set; }

		IDbSet<CompanyDetails> CompanyDetails { get; set; }

		IDbSet<CorporateAccount> CorporateAccount { get; set; }

		IDbSet<CorporateAccountInformation> CorporateAccountInformation { get; set; }

		IDbSet<DocumentEntryFormat> DocumentEntryFormat { get; set; }

		IDbSet<DocumentOptionForFare> DocumentOptionForFare { get; set; }

		IDbSet<ExternalConnection> ExternalConnection { get; set; }

		IDbSet<HostEntryBlocker> HostEntryBlocker { get; set; }

		IDbSet<ListItem> ListItem { get; set; }

		IDbSet<MenuFlow> MenuFlow { get; set; }

		IDbSet<MenuItem> MenuItems { get; set; }

		IDbSet<PnrBuilderSetting> PnrBuilderSetting { get; set; }

		IDbSet<PreferenceModifier> PreferenceModifier { get; set; }

		IDbSet<ProfileMoveElement> ProfileMoveElement { get; set; }

		IDbSet<TIDCode> TIDCode { get; set; }

		IDbSet<TicketModifier> TicketModifier { get; set; }

		IDbSet<TicketPreference> TicketPreference { get; set; }

		IDbSet<TqCannedRuleCategory> TqCannedRuleCategory { get; set; }

		IDbSet<TqConfiguration> TqConfiguration { get; set; }

		IDbSet<TqEmail> TqEmail { get; set; }

		IDbSet<TqRuleCategory> TqRuleCategory { get; set; }

		IDbSet<TqRuleFormat> TqRuleFormat { get; set; }

		IDbSet<TqStorageOption> TqStorageOption { get; set; }

		IDbSet<ClientAppSettings> ClientAppSettings { get; set; }

		IDbSet<MasterClientAppSettings> MasterClientAppSettings { get; set; }

		IDbSet<EmailFieldsMapping> EmailFieldsMapping { get; set; }

		/// <summary>
		/// Each implementation must declare every set listed here. Adding one means updating the
		/// cached context too, or it will not compile.
		/// </summary>
		IDbSet<GlobalValuesActivation> GlobalValuesActivation { get; set; }
	}
}
