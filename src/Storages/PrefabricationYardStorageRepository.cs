/*
 * Tests whether a coordinate lies inside a polygon by ray crossing, and uses that test to find the
 * storage area containing a latitude/longitude point. The storage repository deserializes each
 * row's PolygonData JSON into coordinate pairs and passes them with the point to PolygonHelper,
 * returning the first match.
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

namespace Zalvotia.Ics.PrefabricationYard.Storages
{
    internal class PolygonHelper
    {
        /// <summary>
        /// Counts how many polygon edges a ray from the point crosses; an odd count means inside.
        /// For the square (0,0),(0,10),(10,10),(10,0) and the point (5,5), only the edge from
        /// (0,10) to (10,10) counts, so the count is 1 and the point is inside. An empty outline
        /// throws at latlngs[0].
        /// </summary>
        public static Boolean IsPointInPolygon(Double[] latlng, Double[][] latlngs)
        {
            int counter = 0;
            int i;
            double xinters;
            double[] p1, p2;
            int N = latlngs.Length;

            p1 = latlngs[0];
            // Running i up to N with i % N pairs the last vertex with the first, which closes the
            // ring.
            for (i = 1; i <= N; i++)
            {
                p2 = latlngs[i % N];
                // The half-open range on the first coordinate keeps a vertex shared by two edges
                // from being counted twice. Edges whose ends share a first coordinate are skipped,
                // which also prevents division by zero below.
                if (latlng[0] > Math.Min(p1[0], p2[0])
                    && latlng[0] <= Math.Max(p1[0], p2[0])
                    && latlng[1] <= Math.Max(p1[1], p2[1])
                    && p1[0] != p2[0])
                {
                    // This is the edge's second coordinate at the point's first coordinate, found
                    // by linear interpolation between p1 and p2.
                    xinters = (latlng[0] - p1[0]) * (p2[1] - p1[1]) / (p2[0] - p1[0]) + p1[1];
                    if (p1[1] == p2[1] || latlng[1] <= xinters)
                    {
                        counter++;
                    }
                }
                p1 = p2;
            }
            if (counter % 2 == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    public static class PrefabricationYardStorageEfCoreQueryableExtensions
    {
        public static IQueryable<PrefabricationYardStorage> IncludeDetails(this IQueryable<PrefabricationYardStorage> queryable, bool include = true)
        {
            return queryable;
        }
    }

    public class PrefabricationYardStorageRepository : EfCoreRepository<IPrefabricationYardDbContext, PrefabricationYardStorage, Guid>, IPrefabricationYardStorageRepository
    {
        private readonly IJsonSerializer _jsonSerializer;
        public PrefabricationYardStorageRepository(
         IDbContextProvider<IPrefabricationYardDbContext> dbContextProvider, IJsonSerializer jsonSerializer)
         : base(dbContextProvider)
        {
            _jsonSerializer = jsonSerializer;
        }
        /// <summary>
        /// 根据经纬度查询所属的存储场地
        /// </summary>
        public async Task<PrefabricationYardStorage> GetAsync(double lat, double lng)
        {
            // Loads every storage and tests each in memory; the first one in list order that
            // contains the point wins, and null means the point lies in none.
            var list = await GetListAsync();
            foreach (var item in list)
            {
                Double[][] paths=_jsonSerializer.Deserialize<Double[][]>(item.PolygonData);
                if (PolygonHelper.IsPointInPolygon(new Double[] { lat, lng }, paths))
                    return item;
            }
            return null;
        }

        public override async Task<IQueryable<PrefabricationYardStorage>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
