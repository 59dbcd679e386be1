/// <summary>
/// A served cake-shop dish that DragOrderFood8 spawns at the tap point; it flies to its customer's
/// order slot (MoveOrderFlight).
/// </summary>
public class MoveOrder8 : MoveOrderFlight
{
}
