/// <summary>
/// The upgrade items of the Mexican upgrade screen (DragProductUpgrade1, SetInfoProduct1), in the
/// order its Start switch handles them. The values are never cast to numbers: the Upgrade table row
/// of an item is chosen by its idProduct.
/// </summary>
public enum Product_Type1
{
    Pan_Burrito,
    Pan_Taco,
    Dish_Burrito,
    Dish_Taco,
    Burrito,
    Taco,
    MeatBurrito,
    MeatTaco,
    Salad,
    Cheese,
    Soda,
    Rice,
    Tomato,
    Guacamole,
    SodaMachine,
    GuacamoleMachine,
}
