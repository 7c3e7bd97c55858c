/*
 * Serializable lock state and unlock criteria with two values for one hero.
 */
using System;

[Serializable]
public class UserHeroMetadata
{
	public bool isLocked;

	public HeroUnlockCriteria unlockCriteria;

	public int primaryUnlockValue;

	public int secondaryUnlockValue;
}
