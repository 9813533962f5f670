/*
 * Stores and queries pedestals and finds the pedestal whose outline contains a given coordinate.
 * Each pedestal keeps its outline as JSON in PolygonData. The lookup reads every pedestal,
 * deserializes the outline into coordinate pairs, and asks PolygonHelper from the storage
 * namespace whether the point lies inside.
 */
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Zalvotia.Ics.PrefabricationYard.Storages;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Json;

namespace Zalvotia.Ics.PrefabricationYard.Pedestals
{
    public static class PrefabricationYardPedestalEfCoreQueryableExtensions
    {
        public static IQueryable<PrefabricationYardPedestal> IncludeDetails(this IQueryable<PrefabricationYardPedestal> queryable, bool include = true)
        {
            return queryable;
        }
    }

    public class PrefabricationYardPedestalRepository : EfCoreRepository<IPrefabricationYardDbContext, PrefabricationYardPedestal, Guid>, IPrefabricationYardPedestalRepository
    {
        private readonly IJsonSerializer _jsonSerializer;
        public PrefabricationYardPedestalRepository(
         IDbContextProvider<IPrefabricationYardDbContext> dbContextProvider, IJsonSerializer jsonSerializer)
         : base(dbContextProvider)
        {
            _jsonSerializer = jsonSerializer;
        }
        /// <summary>
        /// Returns the first pedestal in list order whose polygon contains the point, so where
        /// outlines overlap the earlier row wins, and null when none does. Every row is loaded and
        /// tested in memory on each call.
        /// </summary>
        public async Task<PrefabricationYardPedestal> GetAsync(double lat, double lng)
        {
            var list = await GetListAsync();
            foreach (var item in list)
            {
                Double[][] paths = _jsonSerializer.Deserialize<Double[][]>(item.PolygonData);
                // lat goes in as the first coordinate and lng as the second, so stored pairs must
                // use the same lat-then-lng order.
                if (PolygonHelper.IsPointInPolygon(new Double[] { lat, lng }, paths))
                    return item;
            }
            return null;
        }
        public async Task<PrefabricationYardPedestal> GetFirstOrDefaultAsync(Guid id)
        {
            var queryable = await GetQueryableAsync();

           // ABP's GetAsync by id throws when the entity is missing; this query yields null
           // instead.
           return await base.AsyncExecuter.FirstOrDefaultAsync(queryable.Where(x => x.Id == id));
        }
        public override async Task<IQueryable<PrefabricationYardPedestal>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
