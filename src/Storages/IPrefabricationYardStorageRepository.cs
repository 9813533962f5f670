/*
 * Storage repository with a point lookup that, in the tests, returns the yard containing the point
 * or null.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PrefabricationYard.Storages
{
    public interface IPrefabricationYardStorageRepository : IRepository<PrefabricationYardStorage, Guid>
    {
        Task<PrefabricationYardStorage> GetAsync(double lat, double lng);
    }
}
