/// <summary>
/// The upgrade items of the burger upgrade screen (DragProductUpgrade, SetInfoProduct), in the
/// order its Start switch handles them. The values are never cast to numbers: the Upgrade table row
/// of an item is chosen by its idProduct.
/// </summary>
public enum Product_Type
{
    Round_Pan,
    Dish_Bugger,
    Burger,
    Meat,
    Tomato,
    Bacon,
    Coke,
    Soda,
    Chesse,
    Lettuce,
}
