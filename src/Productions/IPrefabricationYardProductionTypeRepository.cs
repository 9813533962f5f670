/*
 * Repository for the production type aggregate, adding nothing beyond the generic Guid-keyed
 * repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PrefabricationYard.Productions
{
    public interface IPrefabricationYardProductionTypeRepository : IRepository<PrefabricationYardProductionType, Guid>
    {
    }
}
