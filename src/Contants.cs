/// <summary>
/// Constants shared by the hero, the monsters and the effect table.
/// </summary>
public class Contants
{
	// Hero animation states; also the actor states of the effect table.
	public enum eHeroAnimationState
	{
		IDLE = 1,
		ATTACK = 2,
		BEHIT = 3,
		SKILL = 4,
		DIE = 5,
		APPEAR = 6,
		SKILL_END = 7,
		MISS = 8,
	}

	// Actor states of the effect table that the hero plays.
	public enum eUnitState
	{
		IDLE = 1,
		ATTACK = 2,
		MISS = 8,
	}

	// Where an effect of the table is placed: World is relative to the actor.
	public enum eEffectType
	{
		World = 1,
	}
}
