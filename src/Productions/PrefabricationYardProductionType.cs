/*
 * Aggregate root with only its inherited Guid Id and no fields.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.PrefabricationYard.Productions
{
    public class PrefabricationYardProductionType : AggregateRoot<Guid>
    {
    }
}
