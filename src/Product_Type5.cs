/// <summary>
/// The upgrade items of the seafood upgrade screen (DragProductUpgrade5, SetInforProduct5), in the
/// order its Start switch handles them. The values are never cast to numbers: the Upgrade table row
/// of an item is chosen by its idProduct.
/// </summary>
public enum Product_Type5
{
    FishPan,
    ShrimpPan,
    FishPlate,
    ShrimpPlate,
    Fish,
    Shrimp,
    Salad,
    Mazine,
    Cola,
    ColaMachine,
    Lemon,
    Lettuce,
    SoupMachine,
    Soup,
}
