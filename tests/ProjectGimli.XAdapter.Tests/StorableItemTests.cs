/*
 * Tests the storable item and quantity repositories on the shared database. GetAsync must answer
 * items with their quantities per warehouse, and each filter of GetStorableItemsQuery must keep
 * the right items. A quantity must also be created, read and updated. Each test makes its own
 * business ids and warehouses, and items can be given ids minted at chosen times, so their Ulid
 * order is known for the id range filters.
 */
using ProjectGimli.Inventory.Items.Data;
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.XAdapter.Inventory.Items.Dtos;

namespace ProjectGimli.XAdapter.Tests;

[Collection(nameof(Database))]
public class StorableItemTests(Database database)
{
    /// <summary>
    /// madeAt sets the time part of the Ulid, so items minted one second apart sort in that order
    /// by id; without it the time is now.
    /// </summary>
    private static StorableItem Item(Guid businessId, ItemId itemId, DateTimeOffset? madeAt = null) => new()
    {
        Id = StorableItemId.From(Ulid.NewUlid(madeAt ?? DateTimeOffset.UtcNow)), BusinessId = businessId, ItemId = itemId, Name = "Bolt",
    };

    private static Quantity QuantityOf(StorableItem item, ProjectGimli.Inventory.Warehouses.Entities.Warehouse warehouse, decimal amount) => new()
    {
        Id = QuantityId.From(Ulid.NewUlid()), BusinessId = item.BusinessId, StorableItemId = item.Id, WarehouseId = warehouse.Id, Amount = amount,
    };

    /// <summary>
    /// Both repositories come from one scope, and the one save at the end stores the items and
    /// quantities together.
    /// </summary>
    private async Task StoreAsync(IEnumerable<StorableItem> items, IEnumerable<Quantity> quantities)
    {
        using var scope = database.Scope();
        var repository = scope.ServiceProvider.GetRequiredService<IStorableItemRepository>();
        foreach (var item in items)
            await repository.AddAsync(item);
        var quantityRepository = scope.ServiceProvider.GetRequiredService<IQuantityRepository>();
        foreach (var quantity in quantities)
            await quantityRepository.AddAsync(quantity);
        await repository.SaveChangesAsync();
    }

    [Fact]
    public async Task GetAsync_answers_each_item_with_its_quantities_by_warehouse()
    {
        var businessId = Guid.NewGuid();
        // Each warehouse gets a new root location of its own.
        var main = await database.AddWarehouseAsync(businessId, "Main");
        var back = await database.AddWarehouseAsync(businessId, "Back");
        var held = Item(businessId, ItemId.From(Ulid.NewUlid()));
        // Only held has a combination, so the empty item also checks that a missing one comes back
        // as null.
        held.CombinationId = CombinationId.From(Ulid.NewUlid());
        var empty = Item(businessId, ItemId.From(Ulid.NewUlid()));
        var inMain = QuantityOf(held, main, 5);
        var inBack = QuantityOf(held, back, 2);
        await StoreAsync([held, empty], [inMain, inBack]);

        using var scope = database.Scope();
        var answer = (await scope.ServiceProvider.GetRequiredService<IStorableItemRepository>().GetAsync(new GetStorableItemsQuery { BusinessId = businessId }))
            .ToDictionary(x => x.Id);

        Assert.Equal(2, answer.Count);
        Assert.Equal((held.ItemId, held.CombinationId, "Bolt"), (answer[held.Id].ItemId, answer[held.Id].CombinationId, answer[held.Id].Name));
        // Each quantity answers its id, warehouse id, warehouse name and amount; sorted by name,
        // Back comes before Main.
        Assert.Equal(
            [new(inBack.Id, back.Id, "Back", 2), new(inMain.Id, main.Id, "Main", 5)],
            answer[held.Id].Quantities.OrderBy(x => x.WarehouseName));
        Assert.Equal((empty.ItemId, (CombinationId?)null), (answer[empty.Id].ItemId, answer[empty.Id].CombinationId));
        // An item with no stock is still answered, with no quantities.
        Assert.Empty(answer[empty.Id].Quantities);
    }

    [Fact]
    public async Task GetAsync_keeps_the_items_each_filter_names_with_their_amounts_as_stored()
    {
        var (businessA, businessB) = (Guid.NewGuid(), Guid.NewGuid());
        var (first, second) = (await database.AddWarehouseAsync(businessA, "First"), await database.AddWarehouseAsync(businessA, "Second"));
        // Beside shares First's location, so the location filter finds i1 through both of its
        // warehouses.
        var beside = await database.AddWarehouseAsync(businessA, "Beside", first.LocationId);
        var (itemX, itemY) = (ItemId.From(Ulid.NewUlid()), ItemId.From(Ulid.NewUlid()));
        // Ids minted one second apart fix the order i1 < i2 < i3 < i4 for the range cases.
        var start = DateTimeOffset.UtcNow.AddDays(-1);
        var i1 = Item(businessA, itemX, start.AddSeconds(1));
        i1.CombinationId = CombinationId.From(Ulid.NewUlid());
        var i2 = Item(businessA, itemY, start.AddSeconds(2));
        var i3 = Item(businessA, itemX, start.AddSeconds(3));
        // i3 is soft-deleted, so a query returns it only when IsDeleted is true or null.
        i3.DeletedAt = DateTimeOffset.UtcNow;
        // i4 is in the other business but shares itemY with i2.
        var i4 = Item(businessB, itemY, start.AddSeconds(4));
        // The 3.5 amount checks that decimal fractions are stored and read back unchanged.
        Quantity[] stored = [QuantityOf(i1, first, 12), QuantityOf(i1, beside, 3.5m), QuantityOf(i2, second, 1)];
        await StoreAsync([i1, i2, i3, i4], stored);

        using var scope = database.Scope();
        var repository = scope.ServiceProvider.GetRequiredService<IStorableItemRepository>();
        StorableItem[] ours = [i1, i2, i3, i4];
        // Worked cases: an empty query keeps i1, i2 and i4, leaving out deleted i3; ItemId itemX
        // keeps only i1 for the same reason; IdGte i2 with IsDeleted null keeps i2, i3 and i4,
        // while IdGt drops i2.
        var cases = new (GetStorableItemsQuery Query, StorableItem[] Kept)[]
        {
            (new() { BusinessId = businessA }, [i1, i2]),
            (new() { BusinessId = businessB }, [i4]),
            (new() { ItemId = itemX }, [i1]),
            (new() { CombinationId = i1.CombinationId }, [i1]),
            (new() { IdGte = i2.Id, IsDeleted = null }, [i2, i3, i4]),
            (new() { IdGt = i2.Id, IsDeleted = null }, [i3, i4]),
            (new() { IdLte = i2.Id, IsDeleted = null }, [i1, i2]),
            (new() { IdLt = i2.Id, IsDeleted = null }, [i1]),
            (new() { WarehouseId = first.Id }, [i1]),
            (new() { LocationId = first.LocationId }, [i1]),
            (new() { LocationId = second.LocationId }, [i2]),
            (new(), [i1, i2, i4]),
            (new() { IsDeleted = true }, [i3]),
            (new() { IsDeleted = null }, [i1, i2, i3, i4]),
        };
        foreach (var (query, kept) in cases)
        {
            var answer = await repository.GetAsync(query);
            // Keeps, in the order i1 to i4, those of our items that the answer holds, so rows from
            // other tests and the answer's order do not matter.
            Assert.Equal(kept.Select(x => x.Id), ours.Select(x => x.Id).Where(answer.Select(x => x.Id).Contains));
            // Every returned item of ours must bring all its stored quantities whatever the
            // filter, so the WarehouseId filter for First still shows i1's 3.5 in Beside.
            foreach (var item in answer.Where(x => ours.Any(y => y.Id == x.Id)))
                Assert.Equal(
                    stored.Where(x => x.StorableItemId == item.Id).Select(x => (x.WarehouseId, x.Amount)).OrderBy(x => x.Amount),
                    item.Quantities.Select(x => (x.WarehouseId, x.Amount)).OrderBy(x => x.Amount));
        }
    }

    [Fact]
    public async Task A_quantity_is_created_read_and_updated()
    {
        var businessId = Guid.NewGuid();
        var warehouse = await database.AddWarehouseAsync(businessId, "Main");
        var item = Item(businessId, ItemId.From(Ulid.NewUlid()));
        var quantity = QuantityOf(item, warehouse, 3);
        await StoreAsync([item], [quantity]);

        using (var scope = database.Scope())
        {
            var repository = scope.ServiceProvider.GetRequiredService<IQuantityRepository>();
            // Read from a new scope, so the values come from the database.
            var read = await repository.GetQueryable().SingleAsync(x => x.Id == quantity.Id);
            Assert.Equal((item.Id, warehouse.Id, 3m), (read.StorableItemId, read.WarehouseId, read.Amount));
            read.Amount = 7;
            await repository.UpdateAsync(read);
            await repository.SaveChangesAsync();
        }

        using var last = database.Scope();
        // Reading 7 in a last scope shows the update was saved.
        Assert.Equal(7m, (await last.ServiceProvider.GetRequiredService<IQuantityRepository>().GetQueryable().SingleAsync(x => x.Id == quantity.Id)).Amount);
    }
}
