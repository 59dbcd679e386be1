/// <summary>What the rewarded video being watched pays: a gem (WatchAd) or a life (BuyHeart).</summary>
public static class watchVideoForEarn
{
    public static bool isGem;
    public static bool isHeart;
}
