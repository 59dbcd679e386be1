/// <summary>The VIP subscriptions: vip1 (chef) and vip2 (master chef).</summary>
public enum SubscriptionType
{
    chef,
    masterChef
}
