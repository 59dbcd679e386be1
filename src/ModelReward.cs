/*
 * Serializable reward bundle: amounts of coin, whisk, each boost, tickets and infinite hearts,
 * plus a percent field for coin, whisk and each boost.
 */
using UnityEngine;

/// <summary>
/// Lets Unity's serializer read and write the public fields.
/// </summary>
[System.Serializable]
public class ModelReward
{
    public int coin;
    public int whisk;
    public int boostIce;
    public int boostCake;
    public int boostServe;
    public int boostPan;
    public int boostX2;
    public int boostTime;
    public int tickets;
    public int infiniteHeart;
    public int coinPercent;
    public int whiskPercent;
    public int boostIcePercent;
    public int boostCakePercent;
    public int boostServePercent;
    public int boostPanPercent;
    public int boostX2Percent;
    public int boostTimePercent;

    /// <summary>
    /// Leaves every field at zero.
    /// </summary>
    public ModelReward()
    {

    }

    /// <summary>
    /// Tickets are not a parameter; this constructor sets tickets and every percent field to zero.
    /// </summary>
    public ModelReward(int coin, int whisk, int boostIce, int boostCake, int boostServe, int boostPan, int boostX2, int boostTime, int infiniteHeart)
    {
        this.coin = coin;
        this.whisk = whisk;
        this.boostIce = boostIce;
        this.boostCake = boostCake;
        this.boostServe = boostServe;
        this.boostPan = boostPan;
        this.boostX2 = boostX2;
        this.boostTime = boostTime;
        this.tickets = 0;
        this.infiniteHeart = infiniteHeart;
        this.coinPercent = 0;
        this.whiskPercent = 0;
        this.boostIcePercent = 0;
        this.boostCakePercent = 0;
        this.boostServePercent = 0;
        this.boostPanPercent = 0;
        this.boostX2Percent = 0;
        this.boostTimePercent = 0;
    }
}
