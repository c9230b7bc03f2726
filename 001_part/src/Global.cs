/// <summary>Lane-battle constants: creature states, ability kinds, attack and touch types, sounds.</summary>
public class Global
{
	// Creature.state (Creature.setState: 0 move, 1 attack, 2 dead, 3 wait, 4 wall hit, 5 ready).
	public const int STATE_ATTACK = 1;
	public const int STATE_DEAD = 2;
	public const int STATE_WAIT = 3;
	public const int STATE_READY = 5;

	// Ability.castTime: 1 becomes a skill cast when the creature dies, 3 a lane aura while it lives.
	public const int CAST_TIME_IMMEDIATELY = 1;
	public const int CAST_TIME_SUMMON = 3;

	// Ability.type of the auras (castTime 3); SLOWZ and NONE apply at any castTime, so they take
	// numbers no other ability type uses.
	public const int ABILITY_ATTACKER = 0;
	public const int ABILITY_DEFENDER = 1;
	public const int ABILITY_TOWER_SHOOTER = 2;
	public const int ABILITY_FAST = 3;
	public const int ABILITY_FLY = 4;
	public const int ABILITY_SLOWZ = 9;
	public const int ABILITY_NONE = 10;

	public const int ATTACK_PHYSICS = 0;		// Creature.attackType (never set from data)
	public const int TARGET_MOB_ENERMIES = 0;	// castSkill target: the first enemy mob found
	public const int TOUCH_DOWN = 0;			// point() type: 0 press, 1 release

	// Sound ids for SoundManager.play.
	public const int VS_MOB_SUMMON = 15;
	public const int VS_MOB_ATTACK = 16;

	public const int SCENE_USERSKILL = 160;		// main-menu scene that opens the skill tree
}
