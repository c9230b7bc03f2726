/// <summary>
/// Skill slot; index and level of -1 mean no skill.
/// </summary>
public class EquipSKill {
	public int nIndex;
	public int nLevel;
	public int nUpgrade;
		
	public EquipSKill() {
        nIndex = -1;
        nLevel = -1;
        nUpgrade = 0;
	}	
}
