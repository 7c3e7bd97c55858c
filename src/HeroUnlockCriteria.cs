/// <summary>
/// What a hero's unlock values count; nothing reads it yet.
/// </summary>
public enum HeroUnlockCriteria
{
	Cash,
	Level
}
