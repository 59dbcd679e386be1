/// <summary>
/// The upgrade items of the subway upgrade screen (DragProductUpgrade7, SetInforProduct7), in the
/// order its Start switch handles them. The values are never cast to numbers: the Upgrade table row
/// of an item is chosen by its idProduct.
/// </summary>
public enum Product_Type7
{
    SubwayPan,
    DonutPan,
    SubwayDish,
    DonutDish,
    Bun,
    Donut,
    Salad,
    Meat,
    Cola,
    ColaMachine,
    Cheese,
    Tomato,
    SoupMachine,
    Soup,
}
