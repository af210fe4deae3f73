/// <summary>
/// Mob kinds (the template's m_bObjectKind). A rabbit mob may spawn on any line; other kinds fill
/// two a line in turn.
/// </summary>
internal enum BaseObjectKind
{
    RabbitMob = 1
}
