/*
 * Pedestal aggregate holding its outline as a JSON array of coordinate pairs.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.PrefabricationYard.Pedestals
{
    public class PrefabricationYardPedestal : AggregateRoot<Guid>
    {
        public string PolygonData { get; set; }
    }
}
