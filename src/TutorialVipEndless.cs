/// <summary>
/// The overlay (Resources "Prefab/Tutorial/TutorialVipEndless") shown when a VIP customer arrives
/// in endless mode for the first time (PlayerController.CallTutorialVipEndless); closing it
/// records "TutorialVipEndless".
/// </summary>
public class TutorialVipEndless : TutorialCustomerPopup<TutorialVipEndless>
{
    protected override string DoneKey => "TutorialVipEndless";
}
