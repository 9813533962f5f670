/*
 * Pedestal repository with a lookup by point and one by Id. In the tests, both give null when no
 * pedestal matches, and the point lookup returns the pedestal whose outline contains the point.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PrefabricationYard.Pedestals
{
    public interface IPrefabricationYardPedestalRepository : IRepository<PrefabricationYardPedestal, Guid>
    {
        Task<PrefabricationYardPedestal> GetAsync(double lat, double lng);

        Task<PrefabricationYardPedestal> GetFirstOrDefaultAsync(Guid id);
    }
}
