/*
 * ABP module that registers no services and configures nothing of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.PrefabricationYard
{
    public class PrefabricationYardDomainModule : AbpModule
    {
    }
}
