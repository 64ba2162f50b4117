/// <summary>
/// The native module handle that GetModuleFileNameA takes, declared as in windef.h:
/// struct HINSTANCE__ { int unused; }.
/// </summary>
public struct HINSTANCE__
{
    public int unused;
}
