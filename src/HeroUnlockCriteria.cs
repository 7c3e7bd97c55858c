/// <summary>
/// How a hero is unlocked; its values are set in the editor and nothing reads them yet.
/// </summary>
public enum HeroUnlockCriteria
{
}
