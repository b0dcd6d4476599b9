/// <summary>
/// Depth milestones with ascending values, so a deeper milestone always compares greater.
/// </summary>
public enum AccomplishmentEnum
{
	NOTHING = 0,
	BROKEGROUND = 1,
	GOTDOWNABIT = 2,
	SAWHELL = 3,
	HALFWAYTOCHINA = 4,
	MADEITTOCHINA = 5,
}
