/// <summary>
/// iOS SDK variants, parsed by name from the SDK/IOSType config setting.
/// </summary>
public enum IOSType
{
    none,
    pp
}
