/// <summary>
/// Selection marks numbered in order, with None at zero and All at six.
/// </summary>
internal enum SelectMark
{
    None = 0x0,
    DownArr = 0x1,
    UpArr = 0x2,
    Select = 0x3,
    SelectDownArr = 0x4,
    SelectUpArr = 0x5,
    All = 0x6
}
