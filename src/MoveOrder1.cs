/// <summary>
/// A served burger dish that DragOderFood spawns at the tap point; it flies to its customer's
/// order slot (MoveOrderFlight).
/// </summary>
public class MoveOrder1 : MoveOrderFlight
{
}
