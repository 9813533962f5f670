/*
 * Repository for the pedestal group aggregate, adding nothing beyond the generic Guid-keyed
 * repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PrefabricationYard.Pedestals
{
    public interface IPrefabricationYardPedestalGroupRepository : IRepository<PrefabricationYardPedestalGroup, Guid>
    {
    }
}
