/// <summary>
/// Loading screen of the inventory scene: the play scene's one under the name InventoryMain uses.
/// </summary>
public class LoadingIdleUI : LoadingUI
{
}
