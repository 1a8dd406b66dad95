/*
 * Opens the enterprise database through Entity Framework 6. The constructor selects the connection
 * by the name "EnterpriseContext". When the context is constructed, EF assigns a database-backed
 * set to each IDbSet property that has a public setter. On first use, OnModelCreating loads the
 * table mappings from the model assembly. The first thirty-four sets line up name for name with
 * EnterpriseCachedContextAdapter, and the later car, hotel rate and aspnet_ sets exist only in
 * this class.
 */
namespace Fenvato.Smartpoint.Enterprise.Context
{
	using System.Data.Entity;
	using Fenvato.Smartpoint.Enterprise.Model;
	using Fenvato.Smartpoint.Enterprise.Model.Mappings;
	using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;

	/// <summary>
	/// Entity Framework's context on the enterprise database (SQL Server), with the mappings of the model assembly.
	/// </summary>
	public class EnterpriseContext : DbContext, IEnterpriseContext
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EnterpriseContext"/> class on the connection named "EnterpriseContext".
		/// </summary>
		public EnterpriseContext()
			: base("EnterpriseContext")
		{
		}

		/// <summary>
		/// This is a plain scalar rather than an IDbSet, so EF leaves it out of the model and never
		/// assigns it; it stays 0 until a caller sets it.
		/// </summary>
		public long TenantId { get; set; }

		/// <summary>
		/// Like TenantId, this is outside the model and is null until assigned.
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// No initializer is needed, unlike in the adapter, because EF fills this set and its
		/// siblings when the context is constructed. Each set maps to the table given by its
		/// configuration or by EF conventions.
		/// </summary>
		public IDbSet<AccountActivity> AccountActivity { get; set; }

		public IDbSet<AccountActivityAction> AccountActivityAction { get; set; }

		public IDbSet<AccountActivityActionCommand> AccountActivityActionCommand { get; set; }

		public IDbSet<Activity> Activity { get; set; }

		public IDbSet<ActivityTrigger> ActivityTrigger { get; set; }

		public IDbSet<Authorization> Authorization { get; set; }

		/// <summary>
		/// This plural name, like MenuItems, matches the adapter's property; keep the two classes
		/// in step if either one is renamed.
		/// </summary>
		public IDbSet<Carrier> Carriers { get; set; }

		public IDbSet<CodeSnippet> CodeSnippet { get; set; }

		public IDbSet<CompanyDetails> CompanyDetails { get; set; }

		public IDbSet<CorporateAccount> CorporateAccount { get; set; }

		public IDbSet<CorporateAccountInformation> CorporateAccountInformation { get; set; }

		public IDbSet<DocumentEntryFormat> DocumentEntryFormat { get; set; }

		public IDbSet<DocumentOptionForFare> DocumentOptionForFare { get; set; }

		public IDbSet<ExternalConnection> ExternalConnection { get; set; }

		public IDbSet<HostEntryBlocker> HostEntryBlocker { get; set; }

		public IDbSet<ListItem> ListItem { get; set; }

		public IDbSet<MenuFlow> MenuFlow { get; set; }

		public IDbSet<MenuItem> MenuItems { get; set; }

		public IDbSet<PnrBuilderSetting> PnrBuilderSetting { get; set; }

		public IDbSet<PreferenceModifier> PreferenceModifier { get; set; }

		public IDbSet<ProfileMoveElement> ProfileMoveElement { get; set; }

		public IDbSet<TIDCode> TIDCode { get; set; }

		public IDbSet<TicketModifier> TicketModifier { get; set; }

		public IDbSet<TicketPreference> TicketPreference { get; set; }

		public IDbSet<TqCannedRuleCategory> TqCannedRuleCategory { get; set; }

		public IDbSet<TqConfiguration> TqConfiguration { get; set; }

		public IDbSet<TqEmail> TqEmail { get; set; }

		public IDbSet<TqRuleCategory> TqRuleCategory { get; set; }

		public IDbSet<TqRuleFormat> TqRuleFormat { get; set; }

		public IDbSet<TqStorageOption> TqStorageOption { get; set; }

		public IDbSet<ClientAppSettings> ClientAppSettings { get; set; }

		public IDbSet<MasterClientAppSettings> MasterClientAppSettings { get; set; }

		public IDbSet<EmailFieldsMapping> EmailFieldsMapping { get; set; }

		public IDbSet<GlobalValuesActivation> GlobalValuesActivation { get; set; }

		/// <summary>
		/// From here on the sets have no counterpart in EnterpriseCachedContextAdapter, so only
		/// this database context gives access to them.
		/// </summary>
		public IDbSet<CarTypes> CarTypes { get; set; }

		public IDbSet<CarVendors> CarVendors { get; set; }

		/// <summary>
		/// The aspnet_ properties keep their entity type names, underscores included, because EF
		/// takes each entity set name from its property name.
		/// </summary>
		public IDbSet<aspnet_Applications> aspnet_Applications { get; set; }

		public IDbSet<aspnet_Membership> aspnet_Membership { get; set; }

		public IDbSet<aspnet_Paths> aspnet_Paths { get; set; }

		public IDbSet<aspnet_PersonalizationAllUsers> aspnet_PersonalizationAllUsers { get; set; }

		public IDbSet<aspnet_PersonalizationPerUser> aspnet_PersonalizationPerUser { get; set; }

		public IDbSet<aspnet_Profile> aspnet_Profile { get; set; }

		public IDbSet<aspnet_Roles> aspnet_Roles { get; set; }

		public IDbSet<aspnet_SchemaVersions> aspnet_SchemaVersions { get; set; }

		public IDbSet<aspnet_Users> aspnet_Users { get; set; }

		public IDbSet<aspnet_WebEvent_Events> aspnet_WebEvent_Events { get; set; }

		/// <summary>
		/// This is the last set. Adding one means adding a property here and, if the type has no
		/// mapping class, relying on EF conventions for its table.
		/// </summary>
		public IDbSet<HotelRateCategories> HotelRateCategories { get; set; }

		/// <summary>
		/// Adds the entity type configurations of the model assembly (its Mappings namespace).
		/// </summary>
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// AuthorizationMap is used only to locate the model assembly. AddFromAssembly
			// registers every entity and complex type configuration class found there, so a new
			// map class is picked up without any change here. EF builds the model once per context
			// type and caches it, so this runs on the first use of the context, not on every
			// construction.
			modelBuilder.Configurations.AddFromAssembly(typeof(AuthorizationMap).Assembly);
		}
	}
}
