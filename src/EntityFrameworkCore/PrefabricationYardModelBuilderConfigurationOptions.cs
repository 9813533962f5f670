/*
 * Carries the table prefix and schema used when mapping the module's tables; the constructor
 * defaults, an empty prefix and no schema, are replaced by whatever the extension method passes
 * in.
 */
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore
{
    public class PrefabricationYardModelBuilderConfigurationOptions : AbpModelBuilderConfigurationOptions
    {
        public PrefabricationYardModelBuilderConfigurationOptions(
            string tablePrefix = "",
            string schema = null)
            : base(
                tablePrefix,
                schema)
        {

        }
    }
}
