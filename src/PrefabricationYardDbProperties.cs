/*
 * Static, process-wide defaults for tables: an empty table prefix and no schema.
 */
namespace Zalvotia.Ics.PrefabricationYard
{
    public static class PrefabricationYardDbProperties
    {
        public static string DbTablePrefix { get; set; } = "";

        public static string DbSchema { get; set; } = null;
    }
}
