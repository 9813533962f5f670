/*
 * Provides the EF Core repository for yard info records on top of ABP's generic repository, plus
 * an IncludeDetails query hook that WithDetailsAsync passes its query through.
 */
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.PrefabricationYard.Infos
{
    public static class PrefabricationYardInfoEfCoreQueryableExtensions
    {
        /// <summary>
        /// Returns the query as given, so no related data is eager-loaded through it.
        /// </summary>
        public static IQueryable<PrefabricationYardInfo> IncludeDetails(this IQueryable<PrefabricationYardInfo> queryable, bool include = true)
        {
            return queryable;
        }
    }

    public class PrefabricationYardInfoRepository : EfCoreRepository<IPrefabricationYardDbContext, PrefabricationYardInfo, Guid>, IPrefabricationYardInfoRepository
    {
        public PrefabricationYardInfoRepository(
         IDbContextProvider<IPrefabricationYardDbContext> dbContextProvider)
         : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Details queries for this entity therefore match the plain GetQueryableAsync query.
        /// </summary>
        public override async Task<IQueryable<PrefabricationYardInfo>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
