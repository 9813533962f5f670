/*
 * Maps each of the six prefabrication yard entity types to its own table. A default table prefix
 * and schema come from PrefabricationYardDbProperties, and the caller's optional delegate may then
 * change them. Every table name is that prefix followed by the plural entity name, placed in that
 * schema. Each entity then gets ABP's conventional mapping for the properties it inherits.
 */
using Zalvotia.Ics.PrefabricationYard.Infos;
using Zalvotia.Ics.PrefabricationYard.Pedestals;
using Zalvotia.Ics.PrefabricationYard.Productions;
using Zalvotia.Ics.PrefabricationYard.Storages;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore
{
    public static class PrefabricationYardDbContextModelCreatingExtensions
    {
        /// <summary>
        /// The context's OnModelCreating calls this with no delegate, so the defaults stand there;
        /// another caller can pass optionsAction to change the prefix or schema.
        /// </summary>
        public static void ConfigurePrefabricationYard(this ModelBuilder builder, Action<PrefabricationYardModelBuilderConfigurationOptions> optionsAction = null)
        {
            Check.NotNull(builder, nameof(builder));

            var options = new PrefabricationYardModelBuilderConfigurationOptions(
                PrefabricationYardDbProperties.DbTablePrefix,
                PrefabricationYardDbProperties.DbSchema
            );

            // The delegate has to run before the ToTable calls below, because each mapping reads
            // the prefix and schema at the moment it is configured. A null delegate is skipped.
            optionsAction?.Invoke(options);
            //PrefabricationYardInfo
            builder.Entity<PrefabricationYardInfo>(b =>
            {
                // With a prefix of App, for example, this table becomes
                // AppPrefabricationYardInfos; a null schema leaves the table in the database's
                // default schema.
                b.ToTable(options.TablePrefix + "PrefabricationYardInfos", options.Schema);

                b.ConfigureByConvention(); //auto configure for the base class props                
            });
            //PrefabricationYardPedestalGroup
            builder.Entity<PrefabricationYardPedestalGroup>(b =>
            {
                b.ToTable(options.TablePrefix + "PrefabricationYardPedestalGroups", options.Schema);

                b.ConfigureByConvention(); //auto configure for the base class props
            });
            //PrefabricationYardPedestal
            builder.Entity<PrefabricationYardPedestal>(b =>
            {
                b.ToTable(options.TablePrefix + "PrefabricationYardPedestals", options.Schema);

                b.ConfigureByConvention(); //auto configure for the base class props
            });
            //PrefabricationYardStorage
            builder.Entity<PrefabricationYardStorage>(b =>
            {
                b.ToTable(options.TablePrefix + "PrefabricationYardStorages", options.Schema);

                b.ConfigureByConvention(); //auto configure for the base class props
            });
            //PrefabricationYardPedestalArea
            builder.Entity<PrefabricationYardPedestalArea>(b =>
            {
                b.ToTable(options.TablePrefix + "PrefabricationYardPedestalAreas", options.Schema);

                b.ConfigureByConvention(); //auto configure for the base class props            
            });
            //PrefabricationYardProductionType
            builder.Entity<PrefabricationYardProductionType>(b =>
            {
                b.ToTable(options.TablePrefix + "PrefabricationYardProductionTypes", options.Schema);

                b.ConfigureByConvention(); //auto configure for the base class props
            });
        }
    }
}
