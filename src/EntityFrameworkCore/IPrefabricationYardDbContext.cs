/*
 * Declares the database context contract that this module's repositories are built on. It exposes
 * one set per stored entity type: yard info, pedestal groups, pedestals, storages, pedestal areas
 * and production types.
 */
using Zalvotia.Ics.PrefabricationYard.Infos;
using Zalvotia.Ics.PrefabricationYard.Pedestals;
using Zalvotia.Ics.PrefabricationYard.Productions;
using Zalvotia.Ics.PrefabricationYard.Storages;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore
{
    /// <summary>
    /// ABP looks up the connection string by this name for code that gets the context through this
    /// interface, which is how the repositories below receive it from their context provider.
    /// </summary>
    [ConnectionStringName("PrefabricationYard")]
    public interface IPrefabricationYardDbContext : IEfCoreDbContext
    {
        /* Add DbSet properties for your Aggregate Roots / Entities here. */
        DbSet<PrefabricationYardInfo> PrefabricationYardInfos { get; set; }
        DbSet<PrefabricationYardPedestalGroup> PrefabricationYardPedestalGroups { get; set; }
        DbSet<PrefabricationYardPedestal> PrefabricationYardPedestals { get; set; }
        DbSet<PrefabricationYardStorage> PrefabricationYardStorages { get; set; }
        DbSet<PrefabricationYardPedestalArea> PrefabricationYardPedestalAreas { get; set; }
        DbSet<PrefabricationYardProductionType> PrefabricationYardProductionTypes { get; set; }
    }
}
