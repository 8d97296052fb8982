/*
 * Builds filtered queries for three item stores: countable, general and packable items. Each one
 * applies the base filtering, a not-deleted filter, an optional business id, an optional id list
 * and a case-insensitive name search. The three GetFiltered bodies match, and only the general
 * item query overrides sorting.
 */
using Morabaa.X.Common.Core.DTOs.Queries;
using Morabaa.X.Common.Core.Extensions;
using ProjectGimli.Abstractions.Items.DTOs.Queries;
using ProjectGimli.XAdapter.Items.Entities;

namespace ProjectGimli.XAdapter.Items.DTOs.Queries;

public class GetCountableItemsQuery :
    BaseQuery<CountableItemEntity, Guid>,
    IGetCountableItemsQuery
{
    public Guid? BusinessId { get; set; }
    public Guid[]? Ids { get; set; }

    public override IQueryable<CountableItemEntity> GetFiltered(IQueryable<CountableItemEntity> queryable)
    {
        // The search text is trimmed and lowercased once. A null Query stays null and whitespace
        // becomes empty, so in both cases the name condition is false. For "  Bolt " the text
        // becomes "bolt", which matches a name such as "Steel BOLT" because names are lowercased
        // too.
        var trimmedQuery = Query?.Trim().ToLower();
        return base.GetFiltered(queryable)
            .WhereNotDeleted()
            .ConditionalWhere(BusinessId.HasValue, x => x.BusinessId == BusinessId!.Value)
            .ConditionalWhere(Ids is { Length: > 0 }, q => Ids!.Contains(q.Id))
            .ConditionalWhere(!string.IsNullOrWhiteSpace(trimmedQuery), q => q.Name.ToLower().Contains(trimmedQuery!));
    }
}

public class GetItemsQuery : BaseQuery<ItemEntity, Guid>, IGetItemsQuery
{
    public Guid? BusinessId { get; set; }
    public Guid[]? Ids { get; set; }

    public override IQueryable<ItemEntity> GetFiltered(IQueryable<ItemEntity> queryable)
    {
        var trimmedQuery = Query?.Trim().ToLower();
        return base.GetFiltered(queryable)
            .WhereNotDeleted()
            .ConditionalWhere(BusinessId.HasValue, x => x.BusinessId == BusinessId!.Value)
            .ConditionalWhere(Ids is { Length: > 0 }, q => Ids!.Contains(q.Id))
            .ConditionalWhere(!string.IsNullOrWhiteSpace(trimmedQuery), q => q.Name.ToLower().Contains(trimmedQuery!));
    }

    /// <summary>
    /// This does not call base.GetSorted, so results come back in ascending Serial order and no
    /// base sorting is combined in here.
    /// </summary>
    public override IOrderedQueryable<ItemEntity> GetSorted(IQueryable<ItemEntity> queryable)
    {
        return queryable.OrderBy(x => x.Serial);
    }
}

public class GetPackableItemsQuery :
    BaseQuery<PackableItemEntity, Guid>,
    IGetPackableItemsQuery
{
    public Guid? BusinessId { get; set; }
    public Guid[]? Ids { get; set; }

    public override IQueryable<PackableItemEntity> GetFiltered(IQueryable<PackableItemEntity> queryable)
    {
        var trimmedQuery = Query?.Trim().ToLower();
        return base.GetFiltered(queryable)
            .WhereNotDeleted()
            .ConditionalWhere(BusinessId.HasValue, x => x.BusinessId == BusinessId!.Value)
            .ConditionalWhere(Ids is { Length: > 0 }, q => Ids!.Contains(q.Id))
            .ConditionalWhere(!string.IsNullOrWhiteSpace(trimmedQuery), q => q.Name.ToLower().Contains(trimmedQuery!));
    }
}
