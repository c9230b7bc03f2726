/// <summary>
/// Reads one ability record from the shared "ability" script: a cast-time byte, a type byte and two
/// two-byte values. In init, cast time 1 builds a Skill from type and var1, while cast time 2
/// applies type 2 (AP), 3 (HP) or 7 (flying) directly to the creature.
/// </summary>
public class Ability
{
	/// <summary>
	/// One reader is shared by all abilities, so each seek must be followed immediately by its four
	/// reads.
	/// </summary>
	private static LoadScript abilityScript=new LoadScript("ability");
	public Skill skill;
	public Timer timer;
	public int type;
	public int var1;
	public int var2;
	public int castTime;
	public Ability()
	{
	}
	public Ability(Creature cr, int i)
	{
		init(cr, i, null);
	}
	public Ability(int i, int level)
	{
		Ability.abilityScript.goOffset(i);
		castTime=Ability.abilityScript.getByte1();
		type=Ability.abilityScript.getByte1();
		var1=Ability.abilityScript.getByte2();
		var2=Ability.abilityScript.getByte2();
	}
	public void destroy()
	{
		if (skill!=null)
		{
			skill.destroy();
			skill=null;
		}
		if (timer!=null)
		{
			timer=null;
		}
	}
	public void init(Creature cr, int i, Motion ani)
	{
		Ability.abilityScript.goOffset(i);
		castTime=Ability.abilityScript.getByte1();
		type=Ability.abilityScript.getByte1();
		var1=Ability.abilityScript.getByte2();
		var2=Ability.abilityScript.getByte2();
		if (castTime==1)
		{
			skill=new Skill(type, var1, false, 0, 0, false);
		}
		else if (castTime==2)
		{
			if (type==2)
			{
				
				// AP and maxAP are clamped at 0 after adding var2; the HP change for type 3 has no
				// clamp.
				cr.maxAP+=var2;
				if (cr.maxAP<0)
				{
					cr.maxAP=0;
				}
				cr.AP+=var2;
				if (cr.AP<0)
				{
					cr.AP=0;
				}
			}
			else if (type==3)
			{
				cr.maxHP+=var2;
				cr.HP+=var2;
			}
			else if (type==7)
			{
				cr.flying=1;
			}
		}
	}
}
