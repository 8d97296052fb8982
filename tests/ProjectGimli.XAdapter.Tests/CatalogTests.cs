/*
 * Integration tests of the catalog repositories on the shared Database fixture. One test reads a
 * business's items back as nested responses. The other round-trips prices, discounts, conditions
 * and quantity offers through add, read, update and delete. Rows are written in one scope and read
 * in another, so answers come from the database rather than from entities a context still tracks.
 */
using Melrinix.X.Common.Infrastructure.EFCoreAdapter;
using ProjectGimli.Catalog.Items.Data;
using ProjectGimli.Catalog.Items.Dtos;
using ProjectGimli.Catalog.Items.Entities;
using ProjectGimli.Catalog.Offers.Data;
using ProjectGimli.Catalog.Offers.Entities;
using ProjectGimli.Catalog.Pricing.Data;
using ProjectGimli.Catalog.Pricing.Entities;

namespace ProjectGimli.XAdapter.Tests;

[Collection(nameof(Database))]
public class CatalogTests(Database database)
{
    /// <summary>
    /// This is new for each test, since xUnit builds a fresh instance per test, so ByBusiness keeps
    /// rows from other tests in the shared schema out.
    /// </summary>
    private readonly Guid _businessId = Guid.NewGuid();

    /// <summary>
    /// Builds an unsaved item of this test's business with fresh Ulid ids; combination, description
    /// and images stay at their defaults unless the caller sets them.
    /// </summary>
    private CatalogItem Item(string name) => new()
    {
        Id = CatalogItemId.From(Ulid.NewUlid()), BusinessId = _businessId, ItemId = ItemId.From(Ulid.NewUlid()), Name = name,
    };

    /// <summary>
    /// The currency is fixed at IQD, so the first test can compare Currency exactly.
    /// </summary>
    private Price PriceOf(CatalogItem item, string name, decimal value) => new()
    {
        Id = PriceId.From(Ulid.NewUlid()), BusinessId = _businessId, CatalogItemId = item.Id, Name = name, Value = value, Currency = "IQD",
    };

    /// <summary>
    /// A 10 percent discount over the first day after the Unix epoch; the first test compares these
    /// values back exactly.
    /// </summary>
    private Discount DiscountOf(Price price) => new()
    {
        Id = DiscountId.From(Ulid.NewUlid()), BusinessId = _businessId, PriceId = price.Id, Name = "Summer", Percentage = 10,
        StartsAt = DateTimeOffset.UnixEpoch, EndsAt = DateTimeOffset.UnixEpoch.AddDays(1),
    };

    /// <summary>
    /// No Id is set here; one is filled in when the add is saved, which the second test checks as
    /// Id.Value &gt; 0.
    /// </summary>
    private DiscountCondition ConditionOf(Discount discount, string type) => new()
    {
        BusinessId = _businessId, DiscountId = discount.Id, Name = type, Type = type, DecimalValue = 3, StrValue = "x",
    };

    /// <summary>
    /// Hands back the narrowed IQueryable, and the repository runs it, so only items of one
    /// business reach the answer.
    /// </summary>
    private sealed class ByBusiness(Guid businessId) : IGetCatalogItemsQuery
    {
        public IQueryable<CatalogItem> GetFiltered(IQueryable<CatalogItem> queryable, XDbContext dbContext)
            => queryable.Where(x => x.BusinessId == businessId);
    }

    [Fact]
    public async Task GetAsync_answers_each_item_with_its_prices_each_price_with_its_discounts_and_conditions()
    {
        var item = Item("Tea");
        (item.CombinationId, item.Description, item.Images) = (CombinationId.From(Ulid.NewUlid()), "Black", ["a.png", "b.png"]);
        var bare = Item("Cup");
        // Same name but another business: the filter must drop it, which the count of 2 checks.
        var elsewhere = Item("Tea");
        elsewhere.BusinessId = Guid.NewGuid();
        var (retail, wholesale) = (PriceOf(item, "Retail", 5), PriceOf(item, "Wholesale", 4));
        // Only the wholesale price gets a discount, so each discount must stay under its own
        // price.
        var discount = DiscountOf(wholesale);
        var conditions = new[] { ConditionOf(discount, "Code"), ConditionOf(discount, "MinQuantity") };
        using (var scope = database.Scope())
        {
            // Each call adds its batch and saves it, working from parents down to children: items,
            // prices, discounts, conditions.
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<ICatalogItemRepository>(), item, bare, elsewhere);
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<IPriceRepository>(), retail, wholesale);
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<IDiscountRepository>(), discount);
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<IDiscountConditionRepository>(), conditions);
        }

        // A fresh scope, so the read does not see the writer's tracked entities.
        using var reader = database.Scope();
        var answer = (await reader.ServiceProvider.GetRequiredService<ICatalogItemRepository>().GetAsync(new ByBusiness(_businessId)))
            .ToDictionary(x => x.Id);

        // Only item and bare remain; elsewhere belongs to another business.
        Assert.Equal(2, answer.Count);

        var tea = answer[item.Id];
        Assert.Equal((item.ItemId, item.CombinationId, "Tea", "Black"), (tea.ItemId, tea.CombinationId, tea.Name, tea.Description));
        Assert.Equal(["a.png", "b.png"], tea.Images);
        // Sorted by name, Retail comes before Wholesale, so prices[1] is the wholesale price with
        // its one discount.
        var prices = tea.Prices.OrderBy(x => x.Name).ToArray();
        Assert.Equal([(retail.Id, item.Id, 5m, "IQD", 0), (wholesale.Id, item.Id, 4m, "IQD", 1)],
            prices.Select(x => (x.Id, x.CatalogItemId, x.Value, x.Currency, x.Discounts.Length)));
        var answered = prices[1].Discounts[0];
        Assert.Equal((discount.Id, wholesale.Id, "Summer", 10m, discount.StartsAt, discount.EndsAt),
            (answered.Id, answered.PriceId, answered.Name, answered.Percentage, answered.StartsAt, answered.EndsAt));
        // Sorted by Type, Code comes before MinQuantity, matching the order the conditions were
        // created in.
        Assert.Equal(conditions.Select(x => (x.Id, discount.Id, x.Type, (decimal?)3, "x")),
            answered.Conditions.OrderBy(x => x.Type).Select(x => (x.Id, x.DiscountId, x.Type, x.DecimalValue, x.StrValue)));
        // An item without prices is still answered, with empty Prices rather than left out.
        Assert.Empty(answer[bare.Id].Prices);
    }

    [Fact]
    public async Task Prices_discounts_conditions_and_quantity_offers_are_created_read_updated_and_deleted()
    {
        // other exists only as the new target when the quantity offer's CatalogItemId is changed.
        var (item, other) = (Item("Tea"), Item("Cup"));
        var price = PriceOf(item, "Retail", 5);
        var discount = DiscountOf(price);
        // price and discount are saved first as parents of the new discount and of the condition.
        using (var scope = database.Scope())
        {
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<ICatalogItemRepository>(), item, other);
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<IPriceRepository>(), price);
            await Database.AddAsync(scope.ServiceProvider.GetRequiredService<IDiscountRepository>(), discount);
        }

        var newPrice = PriceOf(item, "Wholesale", 4);
        // Adds the price, reads back Value 4, changes it to 3, checks that the read differs from
        // 4, then deletes it, each step in its own scope.
        await database.RoundTripAsync(x => x.GetRequiredService<IPriceRepository>(), newPrice, x => x.Id == newPrice.Id, x => x.Value, x => x.Value = 3);
        var newDiscount = DiscountOf(price);
        await database.RoundTripAsync(x => x.GetRequiredService<IDiscountRepository>(), newDiscount, x => x.Id == newDiscount.Id, x => x.Name, x => x.Name = "Winter");
        var condition = ConditionOf(discount, "Code");
        await database.RoundTripAsync(x => x.GetRequiredService<IDiscountConditionRepository>(), condition, x => x.Id == condition.Id, x => x.StrValue, x => x.StrValue = "y");
        // The test never sets this key; it is filled in on the entity when the add is saved.
        Assert.True(condition.Id.Value > 0);
        var offer = new QuantityOffer { Id = QuantityOfferId.From(Ulid.NewUlid()), BusinessId = _businessId, CatalogItemId = item.Id };
        // Changing the foreign key to the other item checks that an update can move an offer
        // between items.
        await database.RoundTripAsync(x => x.GetRequiredService<IQuantityOfferRepository>(), offer, x => x.Id == offer.Id, x => x.CatalogItemId, x => x.CatalogItemId = other.Id);
    }
}
