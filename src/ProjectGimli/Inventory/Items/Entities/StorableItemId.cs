/*
 * Typed Ulid key for storable items that also supports ordering, so ids can be sorted and compared
 * with <, >, <= and >=.
 */
namespace ProjectGimli.Inventory.Items.Entities;

public readonly record struct StorableItemId(Ulid Value) : IComparable<StorableItemId>
{
    public static StorableItemId From(Ulid value) => new(value);

    /// <summary>
    /// Ordering delegates to Ulid.CompareTo. ULIDs sort by their timestamp first, so an id made in
    /// an earlier millisecond compares smaller, and ids from the same millisecond fall back to
    /// their random part.
    /// </summary>
    public int CompareTo(StorableItemId other) => Value.CompareTo(other.Value);

    /// <summary>
    /// Every operator reduces to the sign of CompareTo. For example, a &lt; b is true exactly when
    /// CompareTo returns a negative number.
    /// </summary>
    public static bool operator <(StorableItemId left, StorableItemId right) => left.CompareTo(right) < 0;

    public static bool operator >(StorableItemId left, StorableItemId right) => left.CompareTo(right) > 0;

    public static bool operator <=(StorableItemId left, StorableItemId right) => left.CompareTo(right) <= 0;

    public static bool operator >=(StorableItemId left, StorableItemId right) => left.CompareTo(right) >= 0;

    public override string ToString() => Value.ToString();
}
