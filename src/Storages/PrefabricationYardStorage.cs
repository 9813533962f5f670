/*
 * Storage yard aggregate holding its outline as a JSON array of coordinate pairs.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.PrefabricationYard.Storages
{
    public class PrefabricationYardStorage : AggregateRoot<Guid>
    {
        public string PolygonData { get; set; }
    }
}
