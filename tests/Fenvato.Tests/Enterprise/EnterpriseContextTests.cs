/*
 * Checks the Entity Framework model that EnterpriseContext builds. A static constructor installs a
 * DbConfiguration before any context exists, and ModelOf writes the built model out as EDMX. The
 * tests then search its store (SSDL) and conceptual (CSDL) schemas with LINQ to XML for tables,
 * keys and foreign keys. The last test covers CustomDbSet, an in-memory IDbSet.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Context;
using Fenvato.Smartpoint.Enterprise.Context.Core;
using Fenvato.Smartpoint.Enterprise.Model;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    public class EnterpriseContextTests
    {
        // The model is built for SQL Server 2012 without asking a server for its version, and no
        // database is created: the test reads the model the context builds, not its data.
        private sealed class NoServerConfiguration : DbConfiguration
        {
            public NoServerConfiguration()
            {
                // Without a resolver, EF opens a connection to learn the server version before it
                // can build the store model.
                SetManifestTokenResolver(new FixedToken());
                // The null initializer is set for EnterpriseContext only, so making a context
                // never creates or checks a database.
                SetDatabaseInitializer<EnterpriseContext>(null);
            }
        }

        private sealed class FixedToken : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection) => "2012";
        }

        static EnterpriseContextTests()
        {
            // EF accepts a code-set configuration only before it first resolves one, so it is
            // installed here, ahead of every test in the class.
            DbConfiguration.SetConfiguration(new NoServerConfiguration());
        }

        private static XDocument ModelOf(DbContext context)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
            {
                // The using block flushes the XmlWriter, so the StringWriter holds the whole EDMX
                // before it is parsed.
                EdmxWriter.WriteEdmx(context, writer);
            }

            return XDocument.Parse(text.ToString());
        }

        [Fact]
        public void The_context_maps_users_in_roles_and_tenant_links_as_the_model_mappings_say()
        {
            XDocument model;
            using (var context = new EnterpriseContext())
            {
                model = ModelOf(context);
            }

            XNamespace ssdl = "http://schemas.microsoft.com/ado/2009/11/edm/ssdl";
            // The store schema is the table view, where the join table of a many-to-many appears
            // as an entity set of its own.
            var store = model.Descendants(ssdl + "Schema").Single();

            // AspnetRoles: the many-to-many of roles and users is the table aspnet_UsersInRoles,
            // keyed by RoleId and UserId.
            var joinSet = store.Descendants(ssdl + "EntitySet").Single(s => (string)s.Attribute("Table") == "aspnet_UsersInRoles");
            // EntityType holds a namespace-qualified name, and its last dotted part matches the
            // Name of the EntityType element.
            var joinTypeName = joinSet.Attribute("EntityType").Value.Split('.').Last();
            var joinType = store.Elements(ssdl + "EntityType").Single(t => (string)t.Attribute("Name") == joinTypeName);
            // Equal compares the arrays position by position, so the key order RoleId then UserId
            // is part of the check.
            Assert.Equal(new[] { "RoleId", "UserId" }, joinType.Element(ssdl + "Key").Elements(ssdl + "PropertyRef").Select(p => (string)p.Attribute("Name")).ToArray());

            // AccountActivityGroupMap: a group needs its tenant through ReplicationServiceId and
            // deleting the tenant does not cascade to it.
            var tenantLink = store.Elements(ssdl + "Association").Single(a => (string)a.Attribute("Name") == "AccountActivityGroup_Tenant");
            // The Dependent end of the association names the foreign key column on the group side.
            Assert.Equal("ReplicationServiceId", (string)tenantLink.Descendants(ssdl + "Dependent").Single().Element(ssdl + "PropertyRef").Attribute("Name"));
            // In SSDL a cascade is written as an OnDelete element, so no such element means no
            // cascade delete.
            Assert.Empty(tenantLink.Descendants(ssdl + "OnDelete"));
        }

        [Fact]
        public void A_zone_lists_the_rules_and_vendors_that_start_in_it()
        {
            XDocument model;
            using (var context = new EnterpriseContext())
            {
                model = ModelOf(context);
            }

            // ZonesMap: each collection of a zone follows the origin link of the related entity.
            XNamespace csdl = "http://schemas.microsoft.com/ado/2009/11/edm";
            // Collection names such as Rules exist only as navigation properties, so this test
            // reads the conceptual schema.
            var conceptual = model.Descendants(csdl + "Schema").Single();
            var zone = conceptual.Elements(csdl + "EntityType").Single(t => (string)t.Attribute("Name") == "Zones");
            // KeyOf goes from a navigation property to its association and returns the dependent's
            // foreign key property. Each Single throws on zero or several matches.
            string KeyOf(string collection)
            {
                var link = zone.Elements(csdl + "NavigationProperty").Single(n => (string)n.Attribute("Name") == collection).Attribute("Relationship").Value.Split('.').Last();
                var association = conceptual.Elements(csdl + "Association").Single(a => (string)a.Attribute("Name") == link);
                return (string)association.Descendants(csdl + "Dependent").Single().Element(csdl + "PropertyRef").Attribute("Name");
            }

            // Rules hang off OriginCriteria_Id, while both vendor collections share OriginZone_Id.
            Assert.Equal("OriginCriteria_Id", KeyOf("Rules"));
            Assert.Equal("OriginZone_Id", KeyOf("IncludedExcludedVendors"));
            Assert.Equal("OriginZone_Id", KeyOf("PreferenceVendors"));
        }

        [Fact]
        public void An_in_memory_set_answers_queries_with_what_was_added_after_it_was_made()
        {
            IDbSet<Carrier> carriers = new CustomDbSet<Carrier>();
            // The query is built while the set is empty and still sees later adds, because it is
            // evaluated only when enumerated.
            var query = carriers.Where(c => c.Id > 1);

            carriers.Add(new Carrier { Id = 1 });
            var second = carriers.Add(new Carrier { Id = 2 });

            // Add returns the entity it was given, so Single must yield that same object; the
            // carrier with Id 1 is filtered out.
            Assert.Same(second, query.Single());
            carriers.Remove(second);
            // Enumerated again after Remove, the same query yields nothing.
            Assert.Empty(query);
        }
    }
}
