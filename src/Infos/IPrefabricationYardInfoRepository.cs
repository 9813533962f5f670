/*
 * Repository for the info aggregate, adding nothing beyond the generic Guid-keyed repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.PrefabricationYard.Infos
{
    public interface IPrefabricationYardInfoRepository : IRepository<PrefabricationYardInfo, Guid>
    {
    }
}
