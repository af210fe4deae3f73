/// <summary>
/// Template types as a resource node puts them in m_bType; the values of ObjectType.
/// </summary>
internal enum TEMPLATETYPE
{
    TEMPLATE_RESOURCE = (int)ObjectType.Resource
}
