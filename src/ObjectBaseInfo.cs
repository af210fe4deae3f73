/// <summary>
/// Unit grades (BaseInfo.m_bGrade, from the template's m_bGrade).
/// </summary>
public static class ObjectBaseInfo
{
    public const byte GRADE_LV1 = 1;
    public const byte GRADE_LV2 = 2;
    public const byte GRADE_LV3 = 3;
}
