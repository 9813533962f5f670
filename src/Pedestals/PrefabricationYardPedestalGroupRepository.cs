/*
 * Supplies the EF Core repository for pedestal groups: ABP's generic Guid-keyed repository plus a
 * details hook.
 */
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.PrefabricationYard.Pedestals
{
    public static class PrefabricationYardPedestalGroupEfCoreQueryableExtensions
    {
        /// <summary>
        /// No navigation properties are included; the query is returned as received.
        /// </summary>
        public static IQueryable<PrefabricationYardPedestalGroup> IncludeDetails(this IQueryable<PrefabricationYardPedestalGroup> queryable, bool include = true)
        {
            return queryable;
        }
    }

    public class PrefabricationYardPedestalGroupRepository : EfCoreRepository<IPrefabricationYardDbContext, PrefabricationYardPedestalGroup, Guid>, IPrefabricationYardPedestalGroupRepository
    {
        /// <summary>
        /// The context provider hands the repository the context for the current unit of work, not
        /// a fixed instance.
        /// </summary>
        public PrefabricationYardPedestalGroupRepository(
         IDbContextProvider<IPrefabricationYardDbContext> dbContextProvider)
         : base(dbContextProvider)
        {
        }
        

        /// <summary>
        /// Overrides the base so that queries asking for details go through IncludeDetails.
        /// </summary>
        public override async Task<IQueryable<PrefabricationYardPedestalGroup>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }


    }
}
