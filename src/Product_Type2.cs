/// <summary>
/// The upgrade items of the donut upgrade screen (DragProductUpgrade2, SetInfoProduct2), in the
/// order its Start switch handles them. The values are never cast to numbers: the Upgrade table row
/// of an item is chosen by its idProduct.
/// </summary>
public enum Product_Type2
{
    PanDonut,
    DishDonut,
    Vanilla,
    Chocolate,
    ChocolateIcing,
    Sugar,
    Jelly,
    Swirl,
    Holes,
    HoleMachine,
    Coffe,
    CoffeMachine,
}
