/// <summary>
/// The worker characters' IDs, as Item.IsWorkerObject names them.
/// </summary>
internal enum EnumCharactor
{
    Worker1ID = 1,
    Worker2ID = 2,
    Worker3ID = 3
}
