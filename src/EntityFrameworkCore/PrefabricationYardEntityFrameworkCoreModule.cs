/*
 * Registers the prefabrication yard context with ABP's EF Core integration and binds each of the
 * six entity types to its custom repository class. DependsOn makes the domain module and ABP's EF
 * Core module configure before this one.
 */
using Zalvotia.Ics.PrefabricationYard.Infos;
using Zalvotia.Ics.PrefabricationYard.Pedestals;
using Zalvotia.Ics.PrefabricationYard.Productions;
using Zalvotia.Ics.PrefabricationYard.Storages;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore
{
    [DependsOn(
        typeof(PrefabricationYardDomainModule),
        typeof(AbpEntityFrameworkCoreModule)
        )]
    public class PrefabricationYardEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAbpDbContext<PrefabricationYardDbContext>(options =>
            {
                // Each AddRepository line makes requests for that entity's repository resolve to
                // the custom class, so callers get its extra queries, such as the point lookups
                // for pedestals and storages.
                options.AddRepository<PrefabricationYardInfo, PrefabricationYardInfoRepository>();
                options.AddRepository<PrefabricationYardPedestalGroup, PrefabricationYardPedestalGroupRepository>();
                options.AddRepository<PrefabricationYardPedestal, PrefabricationYardPedestalRepository>();
                options.AddRepository<PrefabricationYardStorage, PrefabricationYardStorageRepository>();
                options.AddRepository<PrefabricationYardPedestalArea, PrefabricationYardPedestalAreaRepository>();
                options.AddRepository<PrefabricationYardProductionType, PrefabricationYardProductionTypeRepository>();
            });
        }
    }
}
