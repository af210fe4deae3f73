/// <summary>
/// Empty class whose only member is a parameterless constructor that does nothing.
/// </summary>
internal class Placeholder
{
    public Placeholder()
    {
    }
}
