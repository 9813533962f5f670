/*
 * Aggregate root with only its inherited Guid Id and no fields.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.PrefabricationYard.Infos
{
    public class PrefabricationYardInfo : AggregateRoot<Guid>
    {
    }
}
