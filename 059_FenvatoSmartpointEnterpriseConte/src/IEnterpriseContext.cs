namespace Fenvato.Smartpoint.Enterprise.Context
{
	using System.Data.Entity;
	using Fenvato.Smartpoint.Enterprise.Context.Core;
	using Fenvato.Smartpoint.Enterprise.Model;

	/// <summary>
	/// Entity Framework's context.
	/// </summary>
	public interface IEnterpriseContext : IContext
	{
		/// <summary>
		/// Gets or sets the tenant identifier.
		/// </summary>
		long TenantId { get; set; }

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		string UserName { get; set; }

		/// <summary>
		/// Gets or sets the car types.
		/// </summary>
		IDbSet<CarTypes> CarTypes { get; set; }

		/// <summary>
		/// Gets or sets the car vendors.
		/// </summary>
		IDbSet<CarVendors> CarVendors { get; set; }

		/// <summary>
		/// Gets or sets the aspnet applications.
		/// </summary>
		IDbSet<aspnet_Applications> aspnet_Applications { get; set; }

		/// <summary>
		/// Gets or sets the aspnet membership.
		/// </summary>
		IDbSet<aspnet_Membership> aspnet_Membership { get; set; }

		/// <summary>
		/// Gets or sets the aspnet paths.
		/// </summary>
		IDbSet<aspnet_Paths> aspnet_Paths { get; set; }

		/// <summary>
		/// Gets or sets the aspnet personalization all users.
		/// </summary>
		IDbSet<aspnet_PersonalizationAllUsers> aspnet_PersonalizationAllUsers { get; set; }

		/// <summary>
		/// Gets or sets the aspnet personalization per user.
		/// </summary>
		IDbSet<aspnet_PersonalizationPerUser> aspnet_PersonalizationPerUser { get; set; }

		/// <summary>
		/// Gets or sets the aspnet profile.
		/// </summary>
		IDbSet<aspnet_Profile> aspnet_Profile { get; set; }

		/// <summary>
		/// Gets or sets the aspnet roles.
		/// </summary>
		IDbSet<aspnet_Roles> aspnet_Roles { get; set; }

		/// <summary>
		/// Gets or sets the aspnet schema versions.
		/// </summary>
		IDbSet<aspnet_SchemaVersions> aspnet_SchemaVersions { get; set; }

		/// <summary>
		/// Gets or sets the aspnet users.
		/// </summary>
		IDbSet<aspnet_Users> aspnet_Users { get; set; }

		/// <summary>
		/// Gets or sets the aspnet web event events.
		/// </summary>
		IDbSet<aspnet_WebEvent_Events> aspnet_WebEvent_Events { get; set; }

		/// <summary>
		/// Gets or sets the hotel rate categories.
		/// </summary>
		IDbSet<HotelRateCategories> HotelRateCategories { get; set; }

		/// <summary>
		/// Saves all changes made in this context to the underlying database.
		/// </summary>
		/// <returns>
		/// The number of objects written to the underlying database.
		/// </returns>
		/// <exception cref="T:System.InvalidOperationException">Thrown if the context has been disposed.</exception>
		int SaveChanges();

		/// <summary>
		/// Returns a <see cref="T:System.Data.Entity.DbSet`1" /> instance for access to entities of the given type in the context,
		/// the ObjectStateManager, and the underlying store.
		/// </summary>
		/// <typeparam name="TEntity">The type of the entity.</typeparam>
		/// <returns>
		/// A set for the given entity type.
		/// </returns>
		/// <exception cref="T:System.InvalidOperationException">Thrown if no entity type with a primary key is found for the given name.</exception>
		DbSet<TEntity> Set<TEntity>() where TEntity : class;
	}
}
