/// <summary>
/// Native block of nine consecutive ints: count, four flags, four data values.
/// </summary>
public unsafe struct TPluginManual
{
    public int Count;
    public fixed int IsData[4];
    public fixed int Data[4];
}
