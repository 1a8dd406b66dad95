namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Mapping for MenuEntity.
    /// </summary>
    public class MenuItemMap : EntityTypeConfiguration<MenuItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemMap"/> class.
        /// </summary>
        public MenuItemMap()
        {
            // Menu items form a tree; a null ParentIdFky marks a root item, and no cascade rule is
            // set here.
            this.HasOptional(c => c.Parent)
                .WithMany(c => c.Childs)
                .HasForeignKey(c => c.ParentIdFky);
        }
    }
}
