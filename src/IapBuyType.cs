using GameSupport;

/// <summary>Names for the values of GameSupport.IAP_BUY_TYPE.</summary>
public static class IapBuyType
{
    public const IAP_BUY_TYPE None = IAP_BUY_TYPE.NONE;
}
