/*
 * Concrete EF Core context for the prefabrication yard entities. It implements the interface the
 * repositories depend on and takes its options from dependency injection. It builds its model by
 * running ABP's base setup and then the module's own table mappings from
 * ConfigurePrefabricationYard.
 */
using Zalvotia.Ics.PrefabricationYard.Infos;
using Zalvotia.Ics.PrefabricationYard.Pedestals;
using Zalvotia.Ics.PrefabricationYard.Productions;
using Zalvotia.Ics.PrefabricationYard.Storages;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore
{
    [ConnectionStringName("PrefabricationYard")]
    public class PrefabricationYardDbContext : AbpDbContext<PrefabricationYardDbContext>, IPrefabricationYardDbContext
    {
        /* Add DbSet properties for your Aggregate Roots / Entities here. */
        public DbSet<PrefabricationYardInfo> PrefabricationYardInfos { get; set; }
        public DbSet<PrefabricationYardPedestalGroup> PrefabricationYardPedestalGroups { get; set; }
        public DbSet<PrefabricationYardPedestal> PrefabricationYardPedestals { get; set; }
        public DbSet<PrefabricationYardStorage> PrefabricationYardStorages { get; set; }
        public DbSet<PrefabricationYardPedestalArea> PrefabricationYardPedestalAreas { get; set; }
        public DbSet<PrefabricationYardProductionType> PrefabricationYardProductionTypes { get; set; }

        /// <summary>
        /// The options come from the AddAbpDbContext registration in the EF Core module class; the
        /// constructor adds nothing of its own.
        /// </summary>
        public PrefabricationYardDbContext(DbContextOptions<PrefabricationYardDbContext> options)
            : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // ABP's own model setup runs first, so the module mappings that follow are layered on
            // top of it rather than replaced by it.
            base.OnModelCreating(builder);

            /* Configure your own tables/entities inside here */
            builder.ConfigurePrefabricationYard();
        }
    }
}
