/// <summary>
/// The default key set and the alternative one.
/// </summary>
public enum KeyboardSettingsType
{
    Default,
    Alternative
}
