// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package (not served here), handing the real work to EF Core.
// The DbContext comes from the current service scope in place of ABP's unit of work, and the startup module
// picks the provider through AbpDbContextOptions.Configure.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
    }

    public abstract class AbpDbContext<TDbContext> : DbContext, IEfCoreDbContext
        where TDbContext : DbContext
    {
        protected AbpDbContext(DbContextOptions<TDbContext> options)
            : base(options)
        {
        }
    }

    public interface IDbContextProvider<TDbContext>
        where TDbContext : IEfCoreDbContext
    {
        Task<TDbContext> GetDbContextAsync();
    }

    public class DbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
        where TDbContext : IEfCoreDbContext
    {
        private readonly IServiceProvider _serviceProvider;

        public DbContextProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public Task<TDbContext> GetDbContextAsync()
        {
            // This stub takes the context from the service provider it was built with, which is
            // the resolving scope, so the repositories and direct resolution in one scope share
            // one context; ABP instead takes it from the current unit of work.
            return Task.FromResult(_serviceProvider.GetRequiredService<TDbContext>());
        }
    }

    public class AbpDbContextConfigurationContext
    {
        public string ConnectionString { get; init; }

        public DbContextOptionsBuilder DbContextOptions { get; init; }
    }

    public class AbpDbContextOptions
    {
        internal Action<AbpDbContextConfigurationContext> ConfigureAction { get; private set; }

        public void Configure(Action<AbpDbContextConfigurationContext> action)
        {
            ConfigureAction = action;
        }
    }

    public class AbpDbContextRegistrationOptions
    {
        internal List<Type> RepositoryTypes { get; } = new List<Type>();

        public void AddRepository<TEntity, TRepository>()
            where TEntity : class
        {
            // This stub never records TEntity, unlike ABP, which maps the custom repository to
            // that entity; here the repository reaches IRepository of its entity only through the
            // interfaces it implements.
            RepositoryTypes.Add(typeof(TRepository));
        }
    }

    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public class AbpModelBuilderConfigurationOptions
    {
        public string TablePrefix { get; set; }

        public string Schema { get; set; }

        public AbpModelBuilderConfigurationOptions(string tablePrefix, string schema)
        {
            TablePrefix = tablePrefix;
            Schema = schema;
        }
    }

    public static class AbpEntityTypeBuilderExtensions
    {
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            b.HasKey(nameof(IEntity<object>.Id));
        }
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public class AsyncQueryableExecuter
    {
        public Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable)
        {
            return EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(queryable);
        }
    }

    public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : class, IEntity<TKey>
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        protected AsyncQueryableExecuter AsyncExecuter { get; } = new AsyncQueryableExecuter();

        public EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        public virtual async Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            return (await _dbContextProvider.GetDbContextAsync()).Set<TEntity>();
        }

        public virtual async Task<List<TEntity>> GetListAsync()
        {
            return await (await GetQueryableAsync()).ToListAsync();
        }

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync()
        {
            return GetQueryableAsync();
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpEfCoreServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the context with the connection string named by its [ConnectionStringName], the context
        /// under its IEfCoreDbContext interfaces, and each listed repository under every interface it has.
        /// </summary>
        public static IServiceCollection AddAbpDbContext<TDbContext>(
            this IServiceCollection services,
            Action<AbpDbContextRegistrationOptions> optionsBuilder = null)
            where TDbContext : AbpDbContext<TDbContext>
        {
            var options = new AbpDbContextRegistrationOptions();
            optionsBuilder?.Invoke(options);
            var connectionStringName = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>().Name;

            services.AddDbContext<TDbContext>((serviceProvider, dbContextOptions) =>
                serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.ConfigureAction(
                    new AbpDbContextConfigurationContext
                    {
                        ConnectionString = serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString(connectionStringName),
                        DbContextOptions = dbContextOptions
                    }));

            foreach (var dbContextInterface in typeof(TDbContext).GetInterfaces().Where(typeof(IEfCoreDbContext).IsAssignableFrom))
            {
                services.AddScoped(dbContextInterface, serviceProvider => serviceProvider.GetRequiredService<TDbContext>());
            }

            foreach (var repositoryType in options.RepositoryTypes)
            {
                foreach (var repositoryInterface in repositoryType.GetInterfaces())
                {
                    services.AddTransient(repositoryInterface, repositoryType);
                }
            }

            return services;
        }
    }
}
