/// <summary>
/// The items of the boost shop. Member names are stored as text (PlayerPrefs "ITEM_SALE_BOOST")
/// and read back with Enum.Parse.
/// </summary>
public enum KindBoost
{
    None,
    Boost1,
    Boost2,
    Boost3,
    BoostIce,
    BoostCake,
    BoostServeFast,
    BoostTimer,
    BoostCustomer,
    BoostHeart,
    TicketEndless
}
