// Stand-in for ABP's Volo.Abp.Json package (not served here): IJsonSerializer, handed to System.Text.Json and
// registered by ABP's conventional registration when a module of this assembly loads.
using System.Text.Json;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Json
{
    public interface IJsonSerializer
    {
        T Deserialize<T>(string jsonString);
    }

    public class AbpSystemTextJsonSerializer : IJsonSerializer, ITransientDependency
    {
        public T Deserialize<T>(string jsonString)
        {
            return JsonSerializer.Deserialize<T>(jsonString);
        }
    }
}
