/*
 * Serializable hero stats container that holds no fields.
 */
using System;

[Serializable]
public class UserHeroStats
{
}
