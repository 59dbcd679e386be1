/// <summary>
/// The upgrade items of the ice-cream upgrade screen (DragProductUpgrade9, SetInforProduct9), in
/// the order its Start switch handles them. The values are never cast to numbers: the Upgrade table
/// row of an item is chosen by its idProduct.
/// </summary>
public enum Product_Type9
{
    WafflePan,
    CookiePan,
    WaffleDish,
    CookieDish,
    Waffle,
    CreamWaffle,
    CookieDough,
    Sauce,
    Cherry,
    Beer,
    BeerMachine,
    CreamCookie,
    Chocolate,
    Sprinkes,
}
