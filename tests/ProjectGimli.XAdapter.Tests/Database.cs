using System.Linq.Expressions;
using Melrinix.X.Common.Core.Repositories;
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Warehouses.Dtos;
using ProjectGimli.Inventory.Warehouses.Entities;

namespace ProjectGimli.XAdapter.Tests;

/// <summary>A provider built as a host builds it: an XDbContext on the local PostgreSQL and AddGimli(), on a schema made anew.</summary>
public sealed class Database
{
    /// <summary>
    /// The environment variable, when set, replaces the local default.
    /// </summary>
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("GIMLI_CONNECTION_STRING")
        ?? "Host=localhost;Username=gimli;Password=gimli;Database=gimli";

    /// <summary>
    /// Built once per fixture, so all tests of the collection share this provider and its database.
    /// </summary>
    public ServiceProvider Provider { get; } = new ServiceCollection()
        .AddDbContext<XDbContext>(x => x.UseNpgsql(ConnectionString))
        .AddGimli()
        .BuildServiceProvider();

    /// <summary>
    /// Runs once when the fixture is built. Rows then build up across the tests of a run, which is
    /// why each test keeps to its own business or ids.
    /// </summary>
    public Database()
    {
        using var scope = Provider.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<XDbContext>();
        // EnsureCreated does nothing on a database that already exists, so deleting first makes
        // the schema follow the current model.
        context.Database.EnsureDeleted();
        context.Database.EnsureCreated();
    }

    /// <summary>A new scope, as one request of a host: its own XDbContext and repositories.</summary>
    public IServiceScope Scope() => Provider.CreateScope();

    /// <summary>Adds the entities through the repository and saves them.</summary>
    public static async Task AddAsync<T>(ICRURepository<T> repository, params T[] entities) where T : class
    {
        foreach (var entity in entities)
            await repository.AddAsync(entity);
        // One save after all adds, so the entities are written by a single SaveChanges.
        await repository.SaveChangesAsync();
    }

    /// <summary>Adds the entity, reads it back and changes one field, reads the change back, then deletes it, each in its own scope.</summary>
    public async Task RoundTripAsync<T>(Func<IServiceProvider, ICRUDRepository<T>> repositoryOf, T entity,
        Expression<Func<T, bool>> isIt, Func<T, object?> field, Action<T> change) where T : class
    {
        // Each step has its own scope, so reads come from the database and not from the change
        // tracker that wrote the entity.
        using (var scope = Scope())
            await AddAsync(repositoryOf(scope.ServiceProvider), entity);
        using (var scope = Scope())
        {
            var repository = repositoryOf(scope.ServiceProvider);
            // SingleAsync fails when the predicate matches no row or several.
            var read = await repository.GetQueryable().SingleAsync(isIt);
            Assert.Equal(field(entity), field(read));
            change(read);
            await repository.UpdateAsync(read);
            await repository.SaveChangesAsync();
        }
        using (var scope = Scope())
        {
            var repository = repositoryOf(scope.ServiceProvider);
            var read = await repository.GetQueryable().SingleAsync(isIt);
            // The change must have given a value different from the original.
            Assert.NotEqual(field(entity), field(read));
            await repository.DeleteAsync(read);
            await repository.SaveChangesAsync();
            // The row must no longer be found through GetQueryable.
            Assert.False(await repository.GetQueryable().AnyAsync(isIt));
        }
    }

    /// <summary>Stores a warehouse in the given location, or in a new root location, through their repositories.</summary>
    public async Task<Warehouse> AddWarehouseAsync(Guid businessId, string name, LocationId? locationId = null)
    {
        using var scope = Scope();
        var locations = scope.ServiceProvider.GetRequiredService<ILocationRepository>();
        // A new root location is stored only when none is passed, and its id becomes the
        // warehouse's.
        locationId ??= (await locations.AddAsync(new AddLocationRequest { BusinessId = businessId, Name = name, Type = LocationType.Physical })).Value!.Id;
        var warehouses = scope.ServiceProvider.GetRequiredService<IWarehouseRepository>();
        var warehouse = new Warehouse { Id = WarehouseId.From(Ulid.NewUlid()), BusinessId = businessId, Name = name, LocationId = locationId.Value };
        await warehouses.AddAsync(warehouse);
        await warehouses.SaveChangesAsync();
        return warehouse;
    }
}

/// <summary>
/// xUnit gives every class in this collection the same Database and does not run those classes in
/// parallel.
/// </summary>
[CollectionDefinition(nameof(Database))]
public class DatabaseCollection : ICollectionFixture<Database>;
