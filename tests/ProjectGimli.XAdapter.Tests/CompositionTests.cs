/*
 * Checks what AddGimli puts into a provider. Each service interface must resolve to one exact
 * implementation. The EF model must hold exactly the listed entity types, and each of their tables
 * must exist in the public schema, which the Database fixture recreated. A second test builds its
 * own provider and shows that calculators a caller registers win over the defaults.
 */
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using ProjectGimli.Catalog.Items.Data;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Offers.Data;
using ProjectGimli.Catalog.Offers.Entities;
using ProjectGimli.Catalog.Offers.Services;
using ProjectGimli.Catalog.Pricing.Data;
using ProjectGimli.Catalog.Pricing.Entities;
using ProjectGimli.Catalog.Pricing.Services;
using ProjectGimli.Gateway.Items.AddItem;
using ProjectGimli.Inventory.Bookkeeping.Data;
using ProjectGimli.Inventory.Bookkeeping.Entities;
using ProjectGimli.Inventory.Items.Data;
using ProjectGimli.Inventory.Items.Entities;
using ProjectGimli.Inventory.Warehouses.Data;
using ProjectGimli.Inventory.Warehouses.Entities;
using ProjectGimli.Traits.Barcodes.Data;
using ProjectGimli.Traits.Barcodes.Entities;
using ProjectGimli.Traits.UnitOfMeasures.Data;
using ProjectGimli.Traits.UnitOfMeasures.Entities;
using ProjectGimli.Traits.Variants.Data;
using ProjectGimli.Traits.Variants.Entities;

namespace ProjectGimli.XAdapter.Tests;

[Collection(nameof(Database))]
public class CompositionTests(Database database)
{
    [Fact]
    public async Task AddGimli_resolves_every_service_and_the_schema_holds_every_entity()
    {
        using var scope = database.Scope();
        // Maps each service type to the exact concrete type expected of it.
        var expected = new Dictionary<Type, Type>
        {
            [typeof(IAddItemHandler)] = typeof(AddItemHandler),
            [typeof(IBarcodeRepository)] = typeof(XAdapter.Traits.Barcodes.Data.BarcodeRepository),
            [typeof(IUnitOfMeasureRepository)] = typeof(ProjectGimli.Inventory.Items.Data.UnitOfMeasureRepository),
            [typeof(IVariantRepository)] = typeof(XAdapter.Traits.Variants.Data.VariantRepository),
            [typeof(IStockMovementRepository)] = typeof(XAdapter.Inventory.Bookkeeping.Data.StockMovementRepository),
            [typeof(IStorableItemRepository)] = typeof(XAdapter.Inventory.Items.Data.StorableItemRepository),
            [typeof(IQuantityRepository)] = typeof(XAdapter.Inventory.Items.Data.QuantityRepository),
            [typeof(IStorablesJournal)] = typeof(StorablesJournal),
            [typeof(ILocationRepository)] = typeof(XAdapter.Inventory.Warehouses.Data.LocationRepository),
            [typeof(IWarehouseRepository)] = typeof(XAdapter.Inventory.Warehouses.Data.WarehouseRepository),
            [typeof(ICatalogItemRepository)] = typeof(XAdapter.Catalog.Items.Data.CatalogItemRepository),
            [typeof(IPriceRepository)] = typeof(XAdapter.Catalog.Pricing.Data.PriceRepository),
            [typeof(IDiscountRepository)] = typeof(XAdapter.Catalog.Pricing.Data.DiscountRepository),
            [typeof(IDiscountConditionRepository)] = typeof(XAdapter.Catalog.Pricing.Data.DiscountConditionRepository),
            [typeof(IQuantityOfferRepository)] = typeof(XAdapter.Catalog.Offers.Data.QuantityOfferRepository),
            [typeof(IGivenQuantityCalculator)] = typeof(DefaultGivenQuantityCalculator),
            [typeof(IPriceCaluclator)] = typeof(DefaultPriceCalculator),
        };
        // Assert.IsType checks the exact type, so a subclass or wrapper around the expected type
        // also fails.
        foreach (var (service, implementation) in expected)
            Assert.IsType(implementation, scope.ServiceProvider.GetRequiredService(service));

        var context = scope.ServiceProvider.GetRequiredService<XDbContext>();
        Type[] entities =
        [
            typeof(Location), typeof(Warehouse), typeof(StorableItem), typeof(Quantity), typeof(StockMovement),
            typeof(StockMovementEntry), typeof(CatalogItem), typeof(Price), typeof(Discount), typeof(DiscountCondition),
            typeof(QuantityOffer), typeof(Barcode), typeof(UnitOfMeasure), typeof(Variant), typeof(VariantOption),
            typeof(Combination),
        ];
        // Both sides are sorted by name, so order does not matter, but any extra or missing entity
        // type fails.
        Assert.Equal(entities.OrderBy(x => x.Name), context.Model.GetEntityTypes().Select(x => x.ClrType).OrderBy(x => x.Name));
        // Lists PostgreSQL's tables in the public schema; EF Core maps a scalar SqlQueryRaw result
        // from a column named Value, hence the alias.
        var tables = await context.Database
            .SqlQueryRaw<string>("SELECT table_name AS \"Value\" FROM information_schema.tables WHERE table_schema = 'public'")
            .ToArrayAsync();
        // Each entity's mapped table name must be among the tables actually created.
        Assert.All(context.Model.GetEntityTypes(), x => Assert.Contains(x.GetTableName(), tables));
    }

    [Fact]
    public void AddGimli_with_calculators_registers_the_callers_calculators()
    {
        // A separate provider with no DbContext; the registrations in the callback must be what
        // resolves for both calculators.
        using var provider = new ServiceCollection()
            .AddGimli(x => x.AddScoped<IPriceCaluclator, OwnPriceCalculator>()
                .AddScoped<IGivenQuantityCalculator, OwnGivenQuantityCalculator>())
            .BuildServiceProvider();

        Assert.IsType<OwnPriceCalculator>(provider.GetRequiredService<IPriceCaluclator>());
        Assert.IsType<OwnGivenQuantityCalculator>(provider.GetRequiredService<IGivenQuantityCalculator>());
    }

    /// <summary>
    /// A local type whose only role is to be told apart from the default by IsType.
    /// </summary>
    private class OwnPriceCalculator : IPriceCaluclator;

    private class OwnGivenQuantityCalculator : IGivenQuantityCalculator;
}
