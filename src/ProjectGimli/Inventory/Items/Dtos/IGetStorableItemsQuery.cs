namespace ProjectGimli.Inventory.Items.Dtos;

public interface IGetStorableItemsQuery
{
}
