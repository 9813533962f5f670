using System.Linq;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Xunit;
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Zalvotia.Ics.PrefabricationYard.Storages;

namespace Zalvotia.Ics.PrefabricationYard
{
    public class PrefabricationYardModelTests
    {
        [Fact]
        public void Caller_table_prefix_and_schema_reach_all_six_tables()
        {
            var builder = SqliteConventionSetBuilder.CreateModelBuilder();
            builder.ConfigurePrefabricationYard(options =>
            {
                options.TablePrefix = "Ics";
                options.Schema = "yard";
            });
            var entityTypes = builder.FinalizeModel().GetEntityTypes().ToList();

            Assert.Equal(6, entityTypes.Count);
            Assert.All(entityTypes, entityType =>
            {
                Assert.Equal("Ics" + entityType.ClrType.Name + "s", entityType.GetTableName());
                Assert.Equal("yard", entityType.GetSchema());
            });
        }

        [Theory]
        [InlineData("[[0,0],[3,0],[3,7],[7,7],[7,0],[10,0],[10,10],[0,10]]", 5, 3, false)] // in the notch of a concave outline
        [InlineData("[[0,10],[0,0],[10,0],[10,10]]", 5, 5, true)] // crosses only the edge that closes back to the first point
        [InlineData("[[0,5],[5,10],[10,5],[5,0]]", 5, 5, true)] // the ray passes through a vertex shared by two edges
        [InlineData("[[0,0],[0,10],[10,10],[10,0]]", 0, -5, false)] // the ray runs along an edge parallel to it
        public void Point_in_polygon_rules(string outline, double lat, double lng, bool inside)
        {
            Assert.Equal(inside, PolygonHelper.IsPointInPolygon(new[] { lat, lng }, JsonSerializer.Deserialize<double[][]>(outline)));
        }
    }
}
