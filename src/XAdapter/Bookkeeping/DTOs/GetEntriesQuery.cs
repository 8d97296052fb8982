/*
 * Narrows an entry query by optional id, warehouse and transaction lists and by timestamp and
 * serial ranges, layered on top of the base query's own filtering. Each filter is paired with a
 * condition that is false for a null or empty array or for an unset bound.
 */
using Morabaa.X.Common.Core.DTOs.Queries;
using Morabaa.X.Common.Core.Extensions;
using ProjectGimli.Abstractions.Bookkeeping.DTOs;
using ProjectGimli.XAdapter.Bookkeeping.Entities;

namespace ProjectGimli.XAdapter.Bookkeeping.DTOs;

public class GetEntriesQuery :
    BaseQuery<EntryEntity, Guid>, IGetEntriesQuery
{
    public Guid[]? Ids { get; set; }

    public Guid[]? WarehouseIds { get; set; }

    public Guid[]? TransactionIds { get; set; }

    /// <summary>
    /// Both bounds of each range are inclusive: SerialGTE 10 with SerialLTE 20 keeps serials 10
    /// through 20, and the same holds for the timestamp pair.
    /// </summary>
    public DateTimeOffset? TimestampGTE { get; set; }
    public DateTimeOffset? TimestampLTE { get; set; }
    public long? SerialGTE { get; set; }
    public long? SerialLTE { get; set; }

    public override IQueryable<EntryEntity> GetFiltered(IQueryable<EntryEntity> queryable)
    {
        return base.GetFiltered(queryable)
            .ConditionalWhere(Ids is { Length: > 0 }, x => Ids!.Contains(x.Id))
            .ConditionalWhere(WarehouseIds is { Length: > 0 }, x => WarehouseIds!.Contains(x.WarehouseId))
            .ConditionalWhere(TransactionIds is { Length: > 0 }, x => TransactionIds!.Contains(x.TransactionId))
            .ConditionalWhere(TimestampGTE.HasValue, x => x.Timestamp >= TimestampGTE!.Value)
            .ConditionalWhere(TimestampLTE.HasValue, x => x.Timestamp <= TimestampLTE!.Value)
            .ConditionalWhere(SerialGTE.HasValue, x => x.Serial >= SerialGTE!.Value)
            .ConditionalWhere(SerialLTE.HasValue, x => x.Serial <= SerialLTE!.Value);
    }
}
