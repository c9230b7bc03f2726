// File named Def_.cs: MSBuild drops one of two sources whose paths differ only in case, so Def.cs beside def.cs would not compile.
/// <summary>Skill and equip-item indexes CtrlSingleGame counts for quests and uses as items.</summary>
public class Def
{
	// Skill indexes (defText.txtItemName* order): Kobold Militia, Soldier, Knight (quest 3),
	// Wall, Blade Wall, Hammer Tower (quest 4).
	public const int SKIL00 = 0;
	public const int SKIL01 = 1;
	public const int SKIL02 = 2;
	public const int SKIL03 = 3;
	public const int SKIL04 = 4;
	public const int SKIL06 = 6;

	// Equip items (defText.txtSkillItemName* order): grey, red, green, blue stones, cool-down reset.
	public const int EQUIP0 = 0;
	public const int EQUIP1 = 1;
	public const int EQUIP2 = 2;
	public const int EQUIP3 = 3;
	public const int EQUIP4 = 4;
}
