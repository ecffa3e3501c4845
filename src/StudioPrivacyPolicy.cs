/// <summary>
/// The studio whose privacy policy page the consent screen opens.
/// </summary>
public enum StudioPrivacyPolicy
{
    ObroLix,
    DalbeBex,
    RaltaZo,
    ValmeFen
}
