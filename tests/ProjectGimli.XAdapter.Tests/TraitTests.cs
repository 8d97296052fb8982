/*
 * Integration tests that drive the barcode, unit-of-measure and variant repositories against the
 * shared Database fixture. Each test writes through one DI scope and reads back through fresh
 * scopes, so the reads do not share a scope with the writes. Each test uses its own business Guid
 * and Ulid-based ids and codes, so rows left by other tests in the collection do not match its
 * queries.
 */
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using ProjectGimli.Traits.Barcodes.Data;
using ProjectGimli.Traits.Barcodes.Entities;
using ProjectGimli.Traits.UnitOfMeasures.Data;
using ProjectGimli.Traits.UnitOfMeasures.Entities;
using ProjectGimli.Traits.Variants.Data;
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.XAdapter.Tests;

/// <summary>
/// xUnit gives every class in this collection the same Database instance and does not run them in
/// parallel with each other.
/// </summary>
[Collection(nameof(Database))]
public class TraitTests(Database database)
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own business id.
    /// </summary>
    private readonly Guid _businessId = Guid.NewGuid();

    [Fact]
    public async Task A_barcode_is_created_with_a_database_id_read_by_code_updated_and_deleted()
    {
        var code = Ulid.NewUlid().ToString();
        var barcode = new Barcode { BusinessId = _businessId, Code = code, PrincipleId = "item" };
        // RoundTripAsync receives a repository resolver, the barcode, a lookup on its unique code,
        // a selector for PrincipleId and a mutation that changes it from "item" to "unit".
        await database.RoundTripAsync(x => x.GetRequiredService<IBarcodeRepository>(), barcode, x => x.Code == code, x => x.PrincipleId, x => x.PrincipleId = "unit");
        // The check is made on the same instance that was passed in, so the database-generated id
        // must have been written back onto it.
        Assert.True(barcode.Id.Value > 0);
    }

    [Fact]
    public async Task Units_of_measure_are_answered_by_item_business_and_items_and_deleted_by_id()
    {
        var (item, other, none) = (ItemId.From(Ulid.NewUlid()), ItemId.From(Ulid.NewUlid()), ItemId.From(Ulid.NewUlid()));
        UnitOfMeasure Unit(ItemId itemId, string name, Guid? businessId = null) => new()
        {
            Id = UnitOfMeasureId.From(Ulid.NewUlid()), BusinessId = businessId ?? _businessId, ItemId = itemId, Name = name,
        };
        // foreign sits under item other but in a different business, which the by-business and
        // by-items queries below treat differently.
        var (box, piece, pack, foreign) = (Unit(item, "box"), Unit(item, "piece"), Unit(other, "pack"), Unit(other, "crate", Guid.NewGuid()));
        using (var scope = database.Scope())
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<IUnitOfMeasureRepository>(), box, piece, pack, foreign);

        using (var scope = database.Scope())
        {
            var repository = scope.ServiceProvider.GetRequiredService<IUnitOfMeasureRepository>();
            // Names are sorted before comparing because no order is asserted for the results.
            Assert.Equal(["box", "piece"], (await repository.GetAsync(item)).Select(x => x.Name).Order());
            // The by-business query returns box, piece and pack but not crate, because crate
            // belongs to another business.
            Assert.Equal(["box", "pack", "piece"], (await repository.GetAsync(_businessId)).Select(x => x.Name).Order());
            // none has no units, so it must not appear as a key.
            var byItem = await repository.GetAsync([item, other, none]);
            Assert.Equal(new[] { item, other }.OrderBy(x => x.Value), byItem.Keys.OrderBy(x => x.Value));
            // The by-items lookup ignores business: crate from the other business is included next
            // to pack.
            Assert.Equal(["crate", "pack"], byItem[other].Select(x => x.Name).Order());
            // Deleting an id that was never stored must complete without throwing before the real
            // delete runs.
            await repository.DeleteAsync(UnitOfMeasureId.From(Ulid.NewUlid()));
            await repository.DeleteAsync(box.Id);
            await repository.SaveChangesAsync();
        }

        using var last = database.Scope();
        // A fresh scope confirms the delete was persisted: only piece remains for item.
        Assert.Equal(["piece"], (await last.ServiceProvider.GetRequiredService<IUnitOfMeasureRepository>().GetAsync(item)).Select(x => x.Name));
    }

    [Fact]
    public async Task Variants_are_answered_with_their_options_and_combinations_update()
    {
        var (item, other) = (ItemId.From(Ulid.NewUlid()), ItemId.From(Ulid.NewUlid()));
        var color = new Variant { Id = VariantId.From(Ulid.NewUlid()), ItemId = item, Name = "Color", Type = "list" };
        var size = new Variant { Id = VariantId.From(Ulid.NewUlid()), ItemId = other, Name = "Size", Type = "list" };
        VariantOption Option(Variant variant, string value) => new()
        {
            Id = VariantOptionId.From(Ulid.NewUlid()), VariantId = variant.Id, ItemId = variant.ItemId, Label = value.ToUpperInvariant(), Value = value,
        };
        var (red, blue, small) = (Option(color, "red"), Option(color, "blue"), Option(size, "s"));
        // Option ids from two different items are stored together as one combination, so the
        // update below has a list to replace.
        var combination = new Combination { Id = CombinationId.From(Ulid.NewUlid()), ItemId = item, VariantOptionIds = [red.Id, small.Id] };
        using (var scope = database.Scope())
        {
            var repository = scope.ServiceProvider.GetRequiredService<IVariantRepository>();
            await repository.AddAsync(color);
            await repository.AddAsync(size);
            await repository.AddRangeAsync([red, blue, small]);
            await repository.AddRangeAsync([combination]);
            await repository.SaveChangesAsync();
        }

        using (var scope = database.Scope())
        {
            var repository = scope.ServiceProvider.GetRequiredService<IVariantRepository>();
            Assert.Null(await repository.FindAsync(VariantId.From(Ulid.NewUlid())));
            var found = await repository.FindAsync(color.Id);
            Assert.Equal((item, "Color", "list"), (found!.ItemId, found.Name, found.Type));
            // Options are sorted by Value, so blue comes before red, and each option carries its
            // Label, VariantId and ItemId.
            Assert.Equal([(blue.Id, "BLUE", "blue", color.Id, item), (red.Id, "RED", "red", color.Id, item)],
                found.Options.OrderBy(x => x.Value).Select(x => (x.Id, x.Label, x.Value, x.VariantId, x.ItemId)));
            Assert.Equal([color.Id], (await repository.GetAsync(item)).Select(x => x.Id));
            var byItem = await repository.GetAsync([item, other]);
            // By-items lookup returns each item's variants with their own options: one variant
            // with option s for other, and two options for item.
            Assert.Equal([small.Id], byItem[other].Single().Options.Select(x => x.Id));
            Assert.Equal(2, byItem[item].Single().Options.Length);
            // The replacement holds only blue, so [red, small] must become [blue].
            await repository.UpdateAysnc([new Combination { Id = combination.Id, ItemId = item, VariantOptionIds = [blue.Id] }]);
            await repository.SaveChangesAsync();
        }

        using var last = database.Scope();
        // The combination is read directly from the XDbContext set, which shows that the stored
        // list was replaced rather than merged.
        var stored = await last.ServiceProvider.GetRequiredService<XDbContext>().Set<Combination>().SingleAsync(x => x.Id == combination.Id);
        Assert.Equal([blue.Id], stored.VariantOptionIds);
    }
}
