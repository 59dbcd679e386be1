/// <summary>
/// The overlay (Resources "Prefab/Tutorial/TutorialNoel") shown when a Santa (Noel) customer
/// arrives for the first time (PlayerController.CallTutorialNoel); closing it records
/// "TutorialNoel".
/// </summary>
public class TutorialNoel : TutorialCustomerPopup<TutorialNoel>
{
    protected override string DoneKey => "TutorialNoel";
}
