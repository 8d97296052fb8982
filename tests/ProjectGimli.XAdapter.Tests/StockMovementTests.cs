/*
 * Tests the stock movement repository on the shared database: adding a movement with its entries,
 * finding it, soft deletion, and the limited reads. AddAsync seeds a warehouse, one storable item
 * and a given number of movements, each with two entries, under a business id fresh for each test
 * instance. The queries filter by that id, so only this test's rows count.
 */
using ProjectGimli.Inventory.Bookkeeping.Data;
using ProjectGimli.Inventory.Bookkeeping.Dtos;
using ProjectGimli.Inventory.Bookkeeping.Entities;
using ProjectGimli.Inventory.Items.Data;
using ProjectGimli.Inventory.Items.Entities;

namespace ProjectGimli.XAdapter.Tests;

[Collection(nameof(Database))]
public class StockMovementTests(Database database)
{
    private readonly Guid _businessId = Guid.NewGuid();

    private async Task<StockMovement[]> AddAsync(int count)
    {
        // The fixture stores the warehouse first, in its own scope, so entries can point at it.
        var warehouse = await database.AddWarehouseAsync(_businessId, "Main");
        using var scope = database.Scope();
        // The item and the movements come from repositories of one scope and are stored by the
        // single SaveChangesAsync at the end.
        var items = scope.ServiceProvider.GetRequiredService<IStorableItemRepository>();
        var item = new StorableItem { Id = StorableItemId.From(Ulid.NewUlid()), BusinessId = _businessId, ItemId = ItemId.From(Ulid.NewUlid()) };
        await items.AddAsync(item);
        var repository = scope.ServiceProvider.GetRequiredService<IStockMovementRepository>();
        // Entries get no Id here; each is assigned on save, which the first test checks as greater
        // than zero.
        var movements = Enumerable.Range(0, count).Select(x => new StockMovement
        {
            Id = StockMovementId.From(Ulid.NewUlid()), BusinessId = _businessId, Timestamp = DateTimeOffset.UtcNow,
            Entries = [.. Enumerable.Range(0, 2).Select(_ => new StockMovementEntry { BusinessId = _businessId, WarehouseId = warehouse.Id, StorableItemId = item.Id })],
        }).ToArray();
        foreach (var movement in movements)
            await repository.AddAsync(movement);
        await repository.SaveChangesAsync();
        return movements;
    }

    [Fact]
    public async Task A_movement_is_added_with_its_entries_found_and_deleted_softly()
    {
        var movement = (await AddAsync(1))[0];
        Assert.All(movement.Entries, x => Assert.True(x.Id.Value > 0));

        using (var scope = database.Scope())
        {
            var repository = scope.ServiceProvider.GetRequiredService<IStockMovementRepository>();
            // A Ulid that was never stored gives null rather than an error.
            Assert.Null(await repository.FindAsync(StockMovementId.From(Ulid.NewUlid())));
            var found = await repository.FindAsync(movement.Id);
            // Compared as sorted id lists, so the found movement must bring all its entries, in
            // any order.
            Assert.Equal(movement.Entries.Select(x => x.Id.Value).Order(), found!.Entries.Select(x => x.Id.Value).Order());
            await repository.DeleteAsync(found);
            await repository.SaveChangesAsync();
        }

        // In a new scope the deleted movement is still found, with DeletedAt set, so the delete is
        // soft.
        using var last = database.Scope();
        var deleted = await last.ServiceProvider.GetRequiredService<IStockMovementRepository>().FindAsync(movement.Id);
        Assert.NotNull(deleted!.DeletedAt);
    }

    [Fact]
    public async Task GetAsync_and_GetEntriesAsync_keep_what_the_query_filters_ordered_by_id_within_the_limit()
    {
        // 26 movements give 52 entries, both more than 25, so a limit that falls back to 25 can be
        // told from the full set.
        var movements = await AddAsync(26);
        var movementIds = movements.Select(x => x.Id.Value).Order().ToArray();
        var entryIds = movements.SelectMany(x => x.Entries).Select(x => x.Id.Value).Order().ToArray();
        using var scope = database.Scope();
        var repository = scope.ServiceProvider.GetRequiredService<IStockMovementRepository>();

        // Worked cases: 3 keeps 3; 100 keeps all 26 movements and all 52 entries, since Take(100)
        // stops there; 0 and 101 both give 25.
        foreach (var (limit, expected) in new[] { (3, 3), (100, 100), (0, 25), (101, 25) })
        {
            var found = await repository.GetAsync(new BusinessMovements(_businessId, limit));
            // The ids must come back in the same ascending order as the sorted list.
            Assert.Equal(movementIds.Take(expected), found.Select(x => x.Id.Value));
            var entries = await repository.GetEntriesAsync(new BusinessEntries(_businessId, limit));
            Assert.Equal(entryIds.Take(expected), entries.Select(x => x.Id.Value));
        }
    }

    /// <summary>
    /// Limit is the record's positional property, which serves as the interface's getter.
    /// </summary>
    private record BusinessMovements(Guid BusinessId, int Limit) : IGetStockMovementsQuery
    {
        public IQueryable<StockMovement> GetFiltered(IQueryable<StockMovement> queryable) => queryable.Where(x => x.BusinessId == BusinessId);
    }

    private record BusinessEntries(Guid BusinessId, int Limit) : IGetStockMovementEntriesQuery
    {
        public IQueryable<StockMovementEntry> GetFiltered(IQueryable<StockMovementEntry> queryable) => queryable.Where(x => x.BusinessId == BusinessId);
    }
}
