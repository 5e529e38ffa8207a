/*
 * Checks the data layer directly against the database the API fixture set up. One test verifies
 * that the first request builds the schema and seed data and that a forced re-initialization adds
 * nothing. The other verifies that the generic repository and unit of work include, filter,
 * update, delete, save and dispose as expected. Through the "api" collection both tests share one
 * database with the other tests.
 */
using System.Data.Entity;
using System.Linq;
using Data;
using Entities;
using Xunit;

namespace ApiTests
{
    /// <summary>The data layer rules the jobs rest on (issue 3), on the same SQLite file.</summary>
    [Collection("api")]
    public class DataTests
    {
        private readonly ApiFixture api;

        public DataTests(ApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public void FirstStartCreatesSchemaAndSeed_SecondChangesNothing()
        {
            // Sends one request first so that the API has initialized the database before anything
            // is counted.
            api.Get<object>("Rubric");
            // Counts six seeded tables plus the migration history rows. Index 6 holds the history
            // count, which must stay 1 so that no second migration runs.
            int[] Counts(VosPodesContext c) => new[] { c.Roles.Count(), c.Provinces.Count(), c.Localities.Count(), c.Rubrics.Count(), c.CategoryIVAs.Count(), c.Subscriptions.Count(),
                c.Database.SqlQuery<int>("SELECT COUNT(*) FROM __MigrationHistory").Single() };
            int[] first;
            using (var context = new VosPodesContext())
            {
                first = Counts(context);
                Assert.Equal(new[] { "Administrador", "Professional", "Client" }, context.Roles.OrderBy(x => x.Id).Select(x => x.Name).ToArray());
                Assert.Equal(1, first[6]);
                Assert.True(first.All(x => x > 0));
            }
            using (var context = new VosPodesContext())
            {
                // force: true runs the initializer again even though it has already run in this
                // AppDomain, and the seed counts must not change.
                context.Database.Initialize(force: true);
                Assert.Equal(first.Take(6), Counts(context).Take(6));
                Assert.Equal(1, Counts(context)[6]);
            }
        }

        [Fact]
        public void Repository_GetIncludes_GetFilterCombines_UpdateCopies_DeleteUnknownIsFalse_UnitOfWorkSaves()
        {
            var email = api.RegisterClient("Datos");
            // The include string names two navigation properties, separated by a comma, and both
            // are loaded with the client.
            var client = new UnitOfWork<Client>().Repository.Get(x => x.Email == email, null, "Locality, Role").Single();
            Assert.Equal("Client", client.Role.Name);
            Assert.NotNull(client.Locality.Name);

            // Both GetFilter predicates must hold, and exactly one Cordoba locality must contain
            // "Villa".
            var villa = new UnitOfWork<Locality>().Repository.GetFilter(x => x.Province.Name == "Cordoba", x => x.Name.Contains("Villa"), null, null, null, null, "Province").Single();
            Assert.Equal("Villa Maria", villa.Name);
            Assert.Equal("Cordoba", villa.Province.Name);

            var unit = new UnitOfWork<Rubric>();
            var added = unit.Repository.Add(new Rubric { Name = "Repo A" });
            unit.Save();
            Assert.True(added.Id > 0);
            unit.Repository.Update(added, new Rubric { Id = added.Id, Name = "Repo B" });
            unit.Save();
            Assert.Equal("Repo B", new UnitOfWork<Rubric>().Repository.GetById(added.Id).Name);

            // An id with no row returns false rather than throwing.
            Assert.False(unit.Repository.Delete(987654));
            Assert.True(unit.Repository.Delete(added.Id));
            unit.Save();
            Assert.Null(new UnitOfWork<Rubric>().Repository.GetById(added.Id));

            // disposing the unit of work releases its context
            var context = new VosPodesContext();
            using (new UnitOfWork<Rubric>(context)) { }
            // Count on a disposed context throws InvalidOperationException, which is how the test
            // detects the disposal.
            Assert.Throws<System.InvalidOperationException>(() => context.Rubrics.Count());
        }
    }
}
