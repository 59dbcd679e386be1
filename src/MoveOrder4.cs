/// <summary>
/// A served sushi dish that DragOderFood4 spawns at the tap point; it flies to its customer's
/// order slot (MoveOrderFlight).
/// </summary>
public class MoveOrder4 : MoveOrderFlight
{
}
