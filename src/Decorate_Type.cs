/// <summary>The decoration slots of a restaurant (ClickDecorate* / Decorate*).</summary>
public enum Decorate_Type
{
    LeftCounter,
    RightCounter,
    Table,
    Flower,
    Machine
}
