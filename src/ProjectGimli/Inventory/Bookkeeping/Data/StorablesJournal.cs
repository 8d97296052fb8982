/*
 * AddGimli resolves this implementation whenever IStorablesJournal is requested.
 */
namespace ProjectGimli.Inventory.Bookkeeping.Data;

public class StorablesJournal : IStorablesJournal
{
}
