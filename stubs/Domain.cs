// Stand-in for ABP's Volo.Abp.Ddd.Domain package (not served here): the entity base and repository interface
// that the module's entities and repositories build on. The aggregate root carries its Id and nothing more.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }

    public abstract class AggregateRoot<TKey> : IEntity<TKey>
    {
        public virtual TKey Id { get; protected set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    using Volo.Abp.Domain.Entities;

    public interface IRepository<TEntity, TKey>
        where TEntity : class, IEntity<TKey>
    {
        Task<List<TEntity>> GetListAsync();

        Task<IQueryable<TEntity>> WithDetailsAsync();
    }
}
