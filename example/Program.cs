/*
 * Starts the yard module on SQLite and rebuilds the database from scratch. It saves one storage
 * yard whose outline is the first argument, stored as given. It then asks the storage repository
 * which yard contains the point in the second and third arguments and prints the answer. The host,
 * the database work and the shutdown run in that order.
 */
using System;
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.PrefabricationYard.EntityFrameworkCore;
using Zalvotia.Ics.PrefabricationYard.Storages;

// Usage: dotnet run --project example -- '<outline as a JSON array of [lat, lng] pairs>' <lat> <lng>
using var application = await AbpApplicationFactory.CreateAsync<PrefabricationYardExampleModule>(options =>
    options.Configuration.BasePath = AppContext.BaseDirectory);
// The base path sets the folder where configuration, and so the connection string the module
// passes to UseSqlite, is read from: the build output folder.
await application.InitializeAsync();

using (var scope = application.ServiceProvider.CreateScope())
{
    var dbContext = scope.ServiceProvider.GetRequiredService<PrefabricationYardDbContext>();
    // Dropping and recreating the database leaves only the yard saved below, so the lookup can
    // match only that yard or none.
    await dbContext.Database.EnsureDeletedAsync();
    await dbContext.Database.EnsureCreatedAsync();
    var saved = dbContext.PrefabricationYardStorages.Add(new PrefabricationYardStorage { PolygonData = args[0] }).Entity;
    await dbContext.SaveChangesAsync();
    Console.WriteLine($"Saved storage yard {saved.Id}");

    var storage = await scope.ServiceProvider.GetRequiredService<IPrefabricationYardStorageRepository>()
        .GetAsync(double.Parse(args[1], CultureInfo.InvariantCulture), double.Parse(args[2], CultureInfo.InvariantCulture));
    Console.WriteLine(storage == null
        ? "No storage yard contains the point"
        : $"Storage yard {storage.Id} contains the point");
}

await application.ShutdownAsync();

[DependsOn(typeof(PrefabricationYardEntityFrameworkCoreModule))]
public class PrefabricationYardExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpDbContextOptions>(options =>
            options.Configure(configuration => configuration.DbContextOptions.UseSqlite(configuration.ConnectionString)));
    }
}
