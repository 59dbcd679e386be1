using UnityEngine;

/// <summary>
/// Art shared by the gameplay scene: the three cooking-clock looks (1 cooking, 2 about to burn,
/// 3 fast cooking) that every TimeCooking clock switches between, the order-done mark, the boost
/// icons, and the prefabs other scripts instantiate (tip coin, flying cupcake, decoration gem).
/// </summary>
public class UIGamePlay : MonoBehaviour
{
    public static UIGamePlay instance;
    public Sprite clock1, clock1_empty, clock1_full;
    public Sprite clock2, clock2_empty, clock2_full;
    public Sprite clock3, clock3_empty, clock3_full;
    public Sprite order_done;
    public Sprite iconBoostIce;
    public Sprite iconBoostLollipop;
    public GameObject coin_bonus;
    public GameObject food_cupcake;
    public GameObject gem_bonus_decorate;

    /// <summary>
    /// Registered on Awake so the clocks find it when they are enabled in the same frame.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }
}
