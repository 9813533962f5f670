/*
 * Supplies the EF Core repository for pedestal areas, built on ABP's generic repository over the
 * module context interface, with an IncludeDetails hook that WithDetailsAsync passes its query
 * through.
 */
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Zalvotia.Ics.PrefabricationYard.Pedestals;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.PrefabricationYard.Pedestals
{
    public static class PrefabricationYardPedestalAreaEfCoreQueryableExtensions
    {
        /// <summary>
        /// Hands back the same query unchanged, so nothing extra is joined in.
        /// </summary>
        public static IQueryable<PrefabricationYardPedestalArea> IncludeDetails(this IQueryable<PrefabricationYardPedestalArea> queryable, bool include = true)
        {
            return queryable;
        }
    }

    public class PrefabricationYardPedestalAreaRepository : EfCoreRepository<IPrefabricationYardDbContext, PrefabricationYardPedestalArea, Guid>, IPrefabricationYardPedestalAreaRepository
    {
        public PrefabricationYardPedestalAreaRepository(
         IDbContextProvider<IPrefabricationYardDbContext> dbContextProvider)
         : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Starts from the context-backed query and applies IncludeDetails, so any detail loading
        /// for pedestal areas belongs in that hook.
        /// </summary>
        public override async Task<IQueryable<PrefabricationYardPedestalArea>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
