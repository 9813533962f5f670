/*
 * Runs the yard module against a fresh SQLite file for each test. xUnit builds a new class
 * instance per test, and each instance takes its own temporary file. The tests check that the
 * context and all six repositories resolve, that the tables exist, and that entities save and read
 * back. They also check the point and Id lookups. Writes go through SaveAsync in one scope and
 * reads happen in a new scope, so results come from the database and not from tracked instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Xunit;
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Zalvotia.Ics.PrefabricationYard.Infos;
using Zalvotia.Ics.PrefabricationYard.Pedestals;
using Zalvotia.Ics.PrefabricationYard.Productions;
using Zalvotia.Ics.PrefabricationYard.Storages;

namespace Zalvotia.Ics.PrefabricationYard
{
    [DependsOn(typeof(PrefabricationYardEntityFrameworkCoreModule))]
    public class PrefabricationYardTestModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            Configure<AbpDbContextOptions>(options =>
                options.Configure(configuration => configuration.DbContextOptions.UseSqlite(configuration.ConnectionString)));
        }
    }

    public class PrefabricationYardApplicationTests : IAsyncLifetime
    {
        /// <summary>
        /// Coordinates run 0 to 10 here and 20 to 30 in FarSquare. The point (15, 15) lies in
        /// neither square, and (25, 25) lies only in FarSquare.
        /// </summary>
        private const string Square = "[[0,0],[0,10],[10,10],[10,0]]";
        private const string FarSquare = "[[20,20],[20,30],[30,30],[30,20]]";

        /// <summary>
        /// GetTempFileName creates an empty file, which SQLite opens as an empty database.
        /// EnsureCreatedAsync in InitializeAsync then adds the tables.
        /// </summary>
        private readonly string _databasePath = Path.GetTempFileName();
        private IAbpApplicationWithInternalServiceProvider _application;

        public async Task InitializeAsync()
        {
            // The connection string key must match the name the context's ConnectionStringName
            // attribute asks for, or the context gets no data source.
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:PrefabricationYard"] = "Data Source=" + _databasePath,
                ["Abp:Telemetry:IsEnabled"] = "false"
            }).Build();
            _application = await AbpApplicationFactory.CreateAsync<PrefabricationYardTestModule>(options =>
                options.Services.ReplaceConfiguration(configuration));
            await _application.InitializeAsync();

            using var scope = _application.ServiceProvider.CreateScope();
            // The tables have to exist before any test runs, because SaveAsync and the
            // repositories assume them.
            await scope.ServiceProvider.GetRequiredService<PrefabricationYardDbContext>().Database.EnsureCreatedAsync();
        }

        public async Task DisposeAsync()
        {
            await _application.ShutdownAsync();
            _application.Dispose();
            // Pooled connections can keep the database file open, and the File.Delete below can
            // then fail. Clearing the pools after shutdown releases the file first.
            SqliteConnection.ClearAllPools();
            File.Delete(_databasePath);
        }

        [Fact]
        public void Module_registers_the_context_and_each_repository()
        {
            using var scope = _application.ServiceProvider.CreateScope();
            var services = scope.ServiceProvider;
            var dbContext = services.GetRequiredService<PrefabricationYardDbContext>();

            // AddAbpDbContext registers the interface by resolving the context itself, so within
            // one scope both names give the same instance.
            Assert.Same(dbContext, services.GetRequiredService<IPrefabricationYardDbContext>());
            // This proves the in-memory connection string reached UseSqlite through
            // AbpDbContextOptions.Configure in the test module.
            Assert.Equal("Data Source=" + _databasePath, dbContext.Database.GetConnectionString());
            AssertRepository<IPrefabricationYardInfoRepository, PrefabricationYardInfo, PrefabricationYardInfoRepository>(services);
            AssertRepository<IPrefabricationYardPedestalGroupRepository, PrefabricationYardPedestalGroup, PrefabricationYardPedestalGroupRepository>(services);
            AssertRepository<IPrefabricationYardPedestalRepository, PrefabricationYardPedestal, PrefabricationYardPedestalRepository>(services);
            AssertRepository<IPrefabricationYardStorageRepository, PrefabricationYardStorage, PrefabricationYardStorageRepository>(services);
            AssertRepository<IPrefabricationYardPedestalAreaRepository, PrefabricationYardPedestalArea, PrefabricationYardPedestalAreaRepository>(services);
            AssertRepository<IPrefabricationYardProductionTypeRepository, PrefabricationYardProductionType, PrefabricationYardProductionTypeRepository>(services);
        }

        [Fact]
        public async Task Database_is_created_with_the_six_tables()
        {
            using var scope = _application.ServiceProvider.CreateScope();
            // sqlite_master lists each table. The interpolated "table" becomes a SQL parameter,
            // and EF maps the single Value column to strings.
            var tables = await scope.ServiceProvider.GetRequiredService<PrefabricationYardDbContext>().Database
                .SqlQuery<string>($"SELECT name AS Value FROM sqlite_master WHERE type = {"table"}")
                .ToListAsync();

            // Ordinal ordering makes the comparison independent of the order SQLite returns rows
            // in. Any extra or missing table fails the test.
            Assert.Equal(
                new[]
                {
                    "PrefabricationYardInfos", "PrefabricationYardPedestalAreas", "PrefabricationYardPedestalGroups",
                    "PrefabricationYardPedestals", "PrefabricationYardProductionTypes", "PrefabricationYardStorages"
                },
                tables.OrderBy(table => table, StringComparer.Ordinal));
        }

        [Fact]
        public async Task Saved_records_of_each_kind_are_read_back_through_their_repository()
        {
            // Each kind lives in its own table, so Assert.Single in AssertReadBackAsync sees only
            // the one record saved for that kind.
            await AssertReadBackAsync(new PrefabricationYardInfo());
            await AssertReadBackAsync(new PrefabricationYardPedestalGroup());
            await AssertReadBackAsync(new PrefabricationYardPedestal { PolygonData = Square });
            await AssertReadBackAsync(new PrefabricationYardStorage { PolygonData = Square });
            await AssertReadBackAsync(new PrefabricationYardPedestalArea());
            await AssertReadBackAsync(new PrefabricationYardProductionType());
        }

        [Fact]
        public async Task Storage_lookup_finds_the_yard_whose_outline_contains_the_point()
        {
            // The Id is filled in when the context adds the entity, because EF Core generates
            // client-side values for Guid keys. After SaveAsync, farStorage.Id holds the saved
            // key.
            var farStorage = new PrefabricationYardStorage { PolygonData = FarSquare };
            await SaveAsync(new PrefabricationYardStorage { PolygonData = Square }, farStorage);

            using var scope = _application.ServiceProvider.CreateScope();
            var repository = scope.ServiceProvider.GetRequiredService<IPrefabricationYardStorageRepository>();
            // The far square matches (25, 25) even though the near square was saved first, so the
            // lookup does not just return the first row.
            Assert.Equal(farStorage.Id, (await repository.GetAsync(25, 25)).Id);
            // A point inside neither outline gives null, not an exception.
            Assert.Null(await repository.GetAsync(15, 15));
        }

        [Fact]
        public async Task Pedestal_lookup_finds_the_pedestal_whose_outline_contains_the_point()
        {
            var farPedestal = new PrefabricationYardPedestal { PolygonData = FarSquare };
            await SaveAsync(new PrefabricationYardPedestal { PolygonData = Square }, farPedestal);

            using var scope = _application.ServiceProvider.CreateScope();
            var repository = scope.ServiceProvider.GetRequiredService<IPrefabricationYardPedestalRepository>();
            Assert.Equal(farPedestal.Id, (await repository.GetAsync(25, 25)).Id);
            Assert.Null(await repository.GetAsync(15, 15));
        }

        [Fact]
        public async Task Pedestal_is_found_by_id_and_an_unknown_id_gives_null()
        {
            var pedestal = new PrefabricationYardPedestal { PolygonData = Square };
            await SaveAsync(pedestal);

            using var scope = _application.ServiceProvider.CreateScope();
            var repository = scope.ServiceProvider.GetRequiredService<IPrefabricationYardPedestalRepository>();
            Assert.Equal(pedestal.Id, (await repository.GetFirstOrDefaultAsync(pedestal.Id)).Id);
            // A fresh Guid matches no saved pedestal, so the lookup gives null.
            Assert.Null(await repository.GetFirstOrDefaultAsync(Guid.NewGuid()));
        }

        /// <summary>
        /// This checks that both the custom interface and the generic IRepository of the entity
        /// resolve to the concrete repository. That is what the stub's registration of every
        /// interface of a listed repository provides.
        /// </summary>
        private static void AssertRepository<TRepositoryInterface, TEntity, TRepository>(IServiceProvider services)
            where TEntity : class, IEntity<Guid>
        {
            Assert.IsType<TRepository>(services.GetRequiredService<TRepositoryInterface>());
            Assert.IsType<TRepository>(services.GetRequiredService<IRepository<TEntity, Guid>>());
        }

        /// <summary>
        /// The scope, and with it the context, is disposed on return. Later reads in a new scope
        /// therefore cannot see these instances through change tracking.
        /// </summary>
        private async Task SaveAsync(params object[] entities)
        {
            using var scope = _application.ServiceProvider.CreateScope();
            var dbContext = scope.ServiceProvider.GetRequiredService<PrefabricationYardDbContext>();
            dbContext.AddRange(entities);
            await dbContext.SaveChangesAsync();
        }

        private async Task AssertReadBackAsync<TEntity>(TEntity entity)
            where TEntity : class, IEntity<Guid>
        {
            await SaveAsync(entity);

            using var scope = _application.ServiceProvider.CreateScope();
            var repository = scope.ServiceProvider.GetRequiredService<IRepository<TEntity, Guid>>();
            // Both the plain list and the WithDetails queryable must return exactly the one saved
            // row with the same Id.
            Assert.Equal(entity.Id, Assert.Single(await repository.GetListAsync()).Id);
            Assert.Equal(entity.Id, Assert.Single(await (await repository.WithDetailsAsync()).ToListAsync()).Id);
        }
    }
}
