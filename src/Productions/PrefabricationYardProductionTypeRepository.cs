/*
 * Supplies the EF Core repository for production types: ABP's generic Guid-keyed repository over
 * the module context interface, with a details hook.
 */
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Zalvotia.Ics.PrefabricationYard.Productions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.PrefabricationYard.Productions
{
    public static class PrefabricationYardProductionTypeEfCoreQueryableExtensions
    {
        /// <summary>
        /// Leaves the query as it is, adding no Include.
        /// </summary>
        public static IQueryable<PrefabricationYardProductionType> IncludeDetails(this IQueryable<PrefabricationYardProductionType> queryable, bool include = true)
        {
            return queryable;
        }
    }

    public class PrefabricationYardProductionTypeRepository : EfCoreRepository<IPrefabricationYardDbContext, PrefabricationYardProductionType, Guid>, IPrefabricationYardProductionTypeRepository
    {
        /// <summary>
        /// Needs only the context provider, since the repository adds nothing beyond the details
        /// override.
        /// </summary>
        public PrefabricationYardProductionTypeRepository(
         IDbContextProvider<IPrefabricationYardDbContext> dbContextProvider)
         : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Routes detail queries through IncludeDetails, so they equal the plain query.
        /// </summary>
        public override async Task<IQueryable<PrefabricationYardProductionType>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
