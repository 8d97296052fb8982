/*
 * AddGimli resolves this implementation whenever IAddItemHandler is requested.
 */
namespace ProjectGimli.Gateway.Items.AddItem;

public class AddItemHandler : IAddItemHandler
{
}
