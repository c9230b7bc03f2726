/// <summary>
/// Holds one entry of the skill table read from the "skill" script, along with the images and fonts
/// that show it as an icon, a shop entry or an info panel, and the cooldown and casting logic used
/// in a stage. setSkill reads a record by index, fills in costs, prices and level limits, and
/// builds the per-instance images. The panel images and fonts are static, so every instance shares
/// them, and they are rebuilt only when sDrawIndex no longer matches the skill being shown. In
/// play, IsCastSkill tests a target given by lane, offset or side, castSkill spawns creatures or
/// effects on the Stage, and setTimer starts the cooldown that drawIcon displays and that blocks
/// casts while the timer frame is 0. available and spendStone check and pay the stone cost, and
/// destroy releases everything, including the shared statics.
/// </summary>
public class Skill
{
	// type values of the skill table
	public const int ONE_LANE = 0;
	public const int STRUCTURE = 1;
	public const int ONLY_CASTLE = 2;
	public const int ALL_ENEMY = 3;
	public const int ONLY_ENEMY = 4;
	public const int RETURN = 6;
	public const int MAGIC = 7;
	public const int AUTO_GET = 10;

	/// <summary>
	/// Cost read from the skill record. Indexes 0 to 3 hold the four stone kinds and index 4 holds
	/// the elroro cost. A non-zero elroro cost moves every check, payment and badge in this class
	/// over to that pool.
	/// </summary>
	public byte[] stone = new byte[5];
	public bool m_bUse;

	/// <summary>
	/// Upgrade tier. Any value above 0 sets m_bUpgrade, and exactly 2 picks the alternate icon
	/// atlases in setSkill, drawShopIcon and the info panels.
	/// </summary>
	public int m_nUpgrade;

	public bool m_bShop;

	/// <summary>
	/// Shop slot that drawShopIcon passes to getUpgradeCash when it prints the price.
	/// </summary>
	public int m_nShopIndex;

	public bool m_bUpgrade;

	/// <summary>
	/// Cooldown timer. It stays null until the second setTimer call. While its frame is 0, casts
	/// fail and drawIcon shows the clipped cooldown icon.
	/// </summary>
	public Timer timer;

	public string name;

	public int level;

	public int index;

	public int type;

	/// <summary>
	/// Taken from the skill record. It is the creature id for types 0 and 1, the magic record index
	/// for magic types, and the first es.add argument for types 3 and 7.
	/// </summary>
	public int var1;

	/// <summary>
	/// setSkill does not fill var2 or var3. castSkill reads var2 as an effect value or a
	/// playerStone slot, and var3 as an amount or a side.
	/// </summary>
	public int var2;

	public int var3;

	/// <summary>
	/// Masked to 16 bits when read, so it is always 0 to 65535. setTimer builds or resets the
	/// cooldown with it.
	/// </summary>
	public int castingDelay;

	/// <summary>
	/// Set by InitCoolTimer so that the next setTimer restores the full castingDelay instead of
	/// calling reset.
	/// </summary>
	public bool m_bInitCoolTime;

	/// <summary>
	/// Price from the most recent setSkill call on any instance. It is static, so it is shared and
	/// overwritten by each load.
	/// </summary>
	public static int nSkillPrice;

	/// <summary>
	/// Loaded lazily by whichever static reader runs first. Every reader calls goOffset before
	/// reading, so calls in sequence do not disturb each other.
	/// </summary>
	public static LoadScript skillScript;

	public static LoadScript magicScript;

	public static MSFont iconNameText;

	public static MSFont iconNameText2;

	public static Image2D imgUpArrow;

	/// <summary>
	/// Reused for each composed label in drawInfo so that no new builder is made per frame.
	/// </summary>
	public System.Text.StringBuilder strSkillTextBuilder = new System.Text.StringBuilder(string.Empty);

	/// <summary>
	/// Static description text. It is overwritten by each setSkill and by drawInfo, and the shared
	/// iconNameText is first built from it.
	/// </summary>
	public static string text;

	public Motion mmr;

	/// <summary>
	/// Extra leftward shift for description text, set to 6 in the constructor for the Japanese
	/// locale and 0 otherwise.
	/// </summary>
	private int nAddJP;

	public MSFont stoneCount;

	public MSFont cashCount;

	public Image2D icon;

	public Image2D iconNew;

	public Image2D iconAlpha;

	public Image2D iconLock;

	public Image2D iconShop;

	public Image2D iconCash;

	public Image2D iconLv;

	public Image2D[] imgStone = new Image2D[4];

	/// <summary>
	/// Shared panel images. Slot 0 is the skill icon, and slots 4 to 12 hold the "a0" to "a8"
	/// pictures: 4 to 8 for stat rows and 9 to 12 for stone cost badges. In the shop view, slot 10
	/// is replaced by a second icon.
	/// </summary>
	public static Image2D[] imgInfo = new Image2D[13];

	/// <summary>
	/// Copies of "a0" to "a4" drawn next to the next-level values.
	/// </summary>
	public static Image2D[] imgNextInfo = new Image2D[5];

	public static MSFont[] stoneText = new MSFont[4];

	public static MSFont[] sStatText = new MSFont[5];

	public static MSFont[] sStatNexgtText = new MSFont[5];

	public static MSFont[] sLevelText = new MSFont[2];

	public static MSFont[] IconDescriptText = new MSFont[3];

	/// <summary>
	/// Level cap from the record. setSkill turns 0 into 99999, so IsMaxLevel and IncrementLevel
	/// treat it as practically unlimited.
	/// </summary>
	public int nMaxLevel;

	public int nFirstPrice;

	public int nIncrementPrice;

	public int nAddXpos;

	public int nAddYpos;

	public int nAniCount;

	public int nMyHP;

	public float fStoneShowTime;

	/// <summary>
	/// True right after construction or InitStart. The first setTimer call then only clears it, so
	/// that cast starts no cooldown.
	/// </summary>
	public bool m_bStart;

	/// <summary>
	/// Index of the skill whose data currently fills the shared panel statics. -1 forces the next
	/// draw*Info call to rebuild them.
	/// </summary>
	public static int sDrawIndex = -1;

	/// <summary>
	/// Upgrade skin last used by drawShopInfo. A change forces a rebuild even when the skill index
	/// is the same.
	/// </summary>
	public static int m_nUpgradeSkin = 0;

	/// <summary>
	/// Equip slot last passed to drawIconZpos. destroynoStatic uses it to free the numbers keyed 40
	/// plus this slot.
	/// </summary>
	public int nDrawIconZposIndex;

	public int nIconIndex;

	public int nIconDesriptIndex;

	/// <summary>
	/// Current-level stat values per row: 0 HP, 1 AP, 2 to 4 ability or magic values. Only rows
	/// above 0 are drawn.
	/// </summary>
	public static int[] sStat = new int[5];

	/// <summary>
	/// Description lines from splitting the item description on '/'. drawInfo shows the first two
	/// under the name.
	/// </summary>
	public static string[] temp = new string[3];

	/// <summary>
	/// Next-level values for the same five rows, shown beside sStat.
	/// </summary>
	public static int[] sNextState = new int[5];

	/// <summary>
	/// Empties the builder in place so the next Append starts from an empty string.
	/// </summary>
	public void strSkillTextClear()
	{
		int length = strSkillTextBuilder.Length;
		strSkillTextBuilder.Remove(0, length);
	}

	/// <summary>
	/// Frees only this instance's motion, icons and fonts, and nulls each reference, so calling it
	/// twice is harmless. setSkill calls it before building new images, which lets a Skill be
	/// reloaded in place.
	/// </summary>
	public void destroynoStatic()
	{
		removeMMR();
		// These numbers were created by drawIconZpos under 40 plus the equip slot, one set for
		// stone counts and one for the level.
		if (DataInfo.getInstance.getNumber(9, 40 + nDrawIconZposIndex) != null)
		{
			DataInfo.getInstance.destroyNumber(9, 40 + nDrawIconZposIndex);
		}
		if (DataInfo.getInstance.getNumber(8, 40 + nDrawIconZposIndex) != null)
		{
			DataInfo.getInstance.destroyNumber(8, 40 + nDrawIconZposIndex);
		}
		for (int i = 0; i < 4; i++)
		{
			if (imgStone[i] != null)
			{
				imgStone[i].destroy();
				imgStone[i] = null;
			}
		}
		if (iconLv != null)
		{
			iconLv.destroy();
			iconLv = null;
		}
		if (icon != null)
		{
			icon.destroy();
			icon = null;
		}
		if (iconNew != null)
		{
			iconNew.destroy();
			iconNew = null;
		}
		if (iconAlpha != null)
		{
			iconAlpha.destroy();
			iconAlpha = null;
		}
		if (iconShop != null)
		{
			iconShop.destroy();
			iconShop = null;
		}
		if (iconCash != null)
		{
			iconCash.destroy();
			iconCash = null;
		}
		if (iconLock != null)
		{
			iconLock.destroy();
			iconLock = null;
		}
		if (stoneCount != null)
		{
			stoneCount.destroy();
			stoneCount = null;
		}
		if (cashCount != null)
		{
			cashCount.destroy();
			cashCount = null;
		}
	}

	/// <summary>
	/// Frees the panel images and fonts shared by all instances. The code that needs them recreates
	/// each one when it finds null, so other skills can still draw afterwards.
	/// </summary>
	public static void destroystaic()
	{
		for (int i = 0; i < 13; i++)
		{
			if (imgInfo[i] != null)
			{
				imgInfo[i].destroy();
				imgInfo[i] = null;
			}
		}
		for (int j = 0; j < 4; j++)
		{
			if (stoneText[j] != null)
			{
				stoneText[j].destroy();
				stoneText[j] = null;
			}
		}
		for (int k = 0; k < 5; k++)
		{
			if (imgNextInfo[k] != null)
			{
				imgNextInfo[k].destroy();
				imgNextInfo[k] = null;
			}
			if (sStatText[k] != null)
			{
				sStatText[k].destroy();
				sStatText[k] = null;
			}
			if (sStatNexgtText[k] != null)
			{
				sStatNexgtText[k].destroy();
				sStatNexgtText[k] = null;
			}
		}
		for (int l = 0; l < 3; l++)
		{
			if (IconDescriptText[l] != null)
			{
				IconDescriptText[l].destroy();
				IconDescriptText[l] = null;
			}
		}
		for (int m = 0; m < 2; m++)
		{
			if (sLevelText[m] != null)
			{
				sLevelText[m].destroy();
				sLevelText[m] = null;
			}
		}
		if (iconNameText != null)
		{
			iconNameText.destroy();
			iconNameText = null;
		}
		if (iconNameText2 != null)
		{
			iconNameText2.destroy();
			iconNameText2 = null;
		}
		if (imgUpArrow != null)
		{
			imgUpArrow.destroy();
			imgUpArrow = null;
		}
	}

	/// <summary>
	/// Full teardown. The decrement pairs with the increment in setSkill. Destroying the statics
	/// affects every Skill instance, not only this one.
	/// </summary>
	public void destroy()
	{
		DataInfo.getInstance.nTestSkillNewCount--;
		DataInfo.getInstance.destroyNumber();
		destroynoStatic();
		destroystaic();
	}

	public Skill()
	{
	}

	/// <summary>
	/// Records the upgrade and shop settings before setSkill runs, because setSkill reads m_bShop
	/// and m_nUpgrade to choose which images to build.
	/// </summary>
	public Skill(int i, int l, bool bEquikskill = false, int nUpgrade = 0, int nIndex = 0, bool bShop = false)
	{
		m_nUpgrade = nUpgrade;
		m_nShopIndex = nIndex;
		if (Locale.isJapan())
		{
			nAddJP = 6;
		}
		else
		{
			nAddJP = 0;
		}
		m_bShop = bShop;
		m_bStart = true;
		// Invalidates the shared panel so that the next info draw rebuilds it for whichever skill
		// it shows.
		sDrawIndex = -1;
		if (m_nUpgrade > 0)
		{
			m_bUpgrade = true;
		}
		else
		{
			m_bUpgrade = false;
		}
		setSkill(i, l, bEquikskill);
	}

	/// <summary>
	/// Only types 0 and 1, which place creatures, load a creature motion for the current upgrade.
	/// For any other type, mmr stays null and castSkill passes null to the effects.
	/// </summary>
	public void setMMR()
	{
		mmr = null;
		switch (type)
		{
		case 0:
		case 1:
			mmr = Creature.getCreatureMMR(var1, m_nUpgrade);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Checks the four per-kind stone costs against the has counts. A non-zero stone[4] means the
	/// cost is paid from the shared elroro pool instead, so this always returns true for it. has
	/// needs at least 4 entries.
	/// </summary>
	public bool available(int[] has)
	{
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (has[i] < stone[i])
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Reads the name string that begins each skill record.
	/// </summary>
	public static string getName(int idx)
	{
		if (skillScript == null)
		{
			skillScript = new LoadScript("skill");
		}
		skillScript.goOffset(idx);
		string vString = skillScript.getVString();
		return vString;
	}

	/// <summary>
	/// Reads the first 2-byte field of a magic record. Values above 99 are split into hundreds and
	/// remainder and packed as hundreds shifted left 16 bits plus the remainder; for example, 312
	/// becomes (3 &lt;&lt; 16) + 12 = 196620. Values up to 99 are returned unchanged.
	/// </summary>
	public static int getMagicMMRIndex(int idx)
	{
		if (magicScript == null)
		{
			magicScript = new LoadScript("magic");
		}
		magicScript.goOffset(idx);
		int mmrIndex = magicScript.getByte2();
		if (mmrIndex > 99)
		{
			mmrIndex = (mmrIndex / 100 << 16) + mmrIndex % 100;
		}
		return mmrIndex;
	}

	/// <summary>
	/// The magic type is the 1-byte field after the 2-byte motion index, which is read and
	/// discarded to reach it.
	/// </summary>
	public static int getMagicType(int idx)
	{
		if (magicScript == null)
		{
			magicScript = new LoadScript("magic");
		}
		magicScript.goOffset(idx);
		magicScript.getByte2();
		return magicScript.getByte1();
	}

	/// <summary>
	/// Linear growth: the first value plus the increment times the level. For example, a first
	/// value of 10 with an increment of 5 gives 10 at level 0 and 25 at level 3.
	/// </summary>
	public static int getMagicValue(int idx, int level)
	{
		int value = getMagicFirstValue(idx);
		if (level == 0)
		{
			return value;
		}
		value += getMagicIncrementValue(idx) * level;
		return value;
	}

	/// <summary>
	/// Skips the motion index, type and first value to reach the 2-byte increment.
	/// </summary>
	public static int getMagicIncrementValue(int idx)
	{
		if (magicScript == null)
		{
			magicScript = new LoadScript("magic");
		}
		magicScript.goOffset(idx);
		magicScript.getByte2();
		magicScript.getByte1();
		magicScript.getByte2();
		return magicScript.getByte2();
	}

	public static int getMagicFirstValue(int idx)
	{
		if (magicScript == null)
		{
			magicScript = new LoadScript("magic");
		}
		magicScript.goOffset(idx);
		magicScript.getByte2();
		magicScript.getByte1();
		return magicScript.getByte2();
	}

	/// <summary>
	/// Skips name, icon index, description index, casting delay and type, then copies the five cost
	/// bytes. temp_stone needs at least 5 entries.
	/// </summary>
	public static void getStone(int idx, byte[] temp_stone)
	{
		if (skillScript == null)
		{
			skillScript = new LoadScript("skill");
		}
		skillScript.goOffset(idx);
		skillScript.getVString();
		skillScript.getByte1();
		skillScript.getByte1();
		skillScript.getByte2();
		skillScript.getByte1();
		for (int i = 0; i < 5; i++)
		{
			temp_stone[i] = skillScript.getByte1();
		}
	}

	/// <summary>
	/// Returns the second 1-byte field, the description icon index that drawDeckInfo uses for the
	/// panel image.
	/// </summary>
	public static int getInfoIamge(int idx)
	{
		if (skillScript == null)
		{
			skillScript = new LoadScript("skill");
		}
		skillScript.goOffset(idx);
		skillScript.getVString();
		skillScript.getByte1();
		return skillScript.getByte1();
	}

	public void removeMMR()
	{
		if (mmr != null)
		{
			mmr.destroy();
			mmr = null;
		}
	}

	public bool IsMaxLevel()
	{
		bool result = false;
		if (level >= nMaxLevel)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Never moves level past nMaxLevel, so IsMaxLevel stays consistent.
	/// </summary>
	public void IncrementLevel()
	{
		if (level < nMaxLevel)
		{
			level++;
		}
	}

	/// <summary>
	/// When IsAbleNewSkill holds, the price is for the current level, and otherwise for the next
	/// one. For example, first 100, increment 50 and level 2 give 200 or 250.
	/// </summary>
	public int getPrice()
	{
		int result = 0;
		if (DataInfo.getInstance.IsAbleNewSkill(nIconIndex))
		{
			result = nFirstPrice + nIncrementPrice * level;
		}
		else
		{
			result = nFirstPrice + nIncrementPrice * (level + 1);
		}
		return result;
	}

	/// <summary>
	/// Only hides shared and per-instance graphics. Nothing is freed, so a later draw or show call
	/// brings them back.
	/// </summary>
	public void hideAll()
	{
		for (int i = 0; i < 4; i++)
		{
			if (imgStone[i] != null)
			{
				imgStone[i].hide();
			}
			if (stoneText[i] != null)
			{
				stoneText[i].hide();
			}
		}
		for (int j = 0; j < 13; j++)
		{
			if (imgInfo[j] != null)
			{
				imgInfo[j].hide();
			}
		}
		for (int k = 0; k < 5; k++)
		{
			if (imgNextInfo[k] != null)
			{
				imgNextInfo[k].hide();
			}
			if (sStatText[k] != null)
			{
				sStatText[k].hide();
			}
			if (sStatNexgtText[k] != null)
			{
				sStatNexgtText[k].hide();
			}
		}
		for (int l = 0; l < 3; l++)
		{
			if (IconDescriptText[l] != null)
			{
				IconDescriptText[l].hide();
			}
		}
		for (int m = 0; m < 2; m++)
		{
			if (sLevelText[m] != null)
			{
				sLevelText[m].hide();
			}
		}
		if (iconNameText != null)
		{
			iconNameText.hide();
		}
		if (iconNameText2 != null)
		{
			iconNameText2.hide();
		}
		if (stoneCount != null)
		{
			stoneCount.hide();
		}
		if (cashCount != null)
		{
			cashCount.hide();
		}
		if (icon != null)
		{
			icon.hide();
		}
		if (iconNew != null)
		{
			iconNew.hide();
		}
		if (iconShop != null)
		{
			iconShop.hide();
		}
		if (iconCash != null)
		{
			iconCash.hide();
		}
		if (iconAlpha != null)
		{
			iconAlpha.hide();
		}
		if (iconLock != null)
		{
			iconLock.hide();
		}
		if (imgUpArrow != null)
		{
			imgUpArrow.hide();
		}
	}

	/// <summary>
	/// Sums the four per-kind stone costs only. The elroro cost is not included, so a skill paid
	/// only in elroro counts as 0.
	/// </summary>
	public static int getAllStoneCount(int i)
	{
		int result = 0;
		int idx = 0;
		if (i >= 0)
		{
			if (skillScript == null)
			{
				skillScript = new LoadScript("skill");
			}
			// Only the low 8 bits select the record, the same masking setSkill uses. For example,
			// 0x105 reads record 5.
			idx = i & 0xFF;
			skillScript.goOffset(idx);
			skillScript.getVString();
			skillScript.getByte1();
			skillScript.getByte1();
			skillScript.getByte2();
			skillScript.getByte1();
			result = skillScript.getByte1();
			result += skillScript.getByte1();
			result += skillScript.getByte1();
			result += skillScript.getByte1();
		}
		return result;
	}

	/// <summary>
	/// Returns one cost kind, 0 to 3. A negative skill index or any other nStoneIndex returns 0.
	/// </summary>
	public static int getStoneCount(int i, int nStoneIndex)
	{
		int result = 0;
		int idx = 0;
		if (i >= 0)
		{
			if (skillScript == null)
			{
				skillScript = new LoadScript("skill");
			}
			idx = i & 0xFF;
			skillScript.goOffset(idx);
			skillScript.getVString();
			skillScript.getByte1();
			skillScript.getByte1();
			skillScript.getByte2();
			skillScript.getByte1();
			switch (nStoneIndex)
			{
			case 0:
				result = skillScript.getByte1();
				break;
			case 1:
				skillScript.getByte1();
				result = skillScript.getByte1();
				break;
			case 2:
				skillScript.getByte1();
				skillScript.getByte1();
				result = skillScript.getByte1();
				break;
			case 3:
				skillScript.getByte1();
				skillScript.getByte1();
				skillScript.getByte1();
				result = skillScript.getByte1();
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Usable when the skill has no per-kind cost or has any kind-3 cost. Otherwise the first
	/// non-zero kind among 0 to 2 decides, each through its own equip item check. For example,
	/// costs {0,2,0,0} depend only on getHaveEquipItem(23).
	/// </summary>
	public static bool IsAbleIcon(int i)
	{
		bool result = false;
		if (getAllStoneCount(i) == 0 || getStoneCount(i, 3) > 0)
		{
			result = true;
		}
		else if (getStoneCount(i, 0) > 0)
		{
			if (DataInfo.getInstance.getHaveEquipItem(13))
			{
				result = true;
			}
		}
		else if (getStoneCount(i, 1) > 0)
		{
			if (DataInfo.getInstance.getHaveEquipItem(23))
			{
				result = true;
			}
		}
		else if (getStoneCount(i, 2) > 0 && DataInfo.getInstance.getHaveEquipItem(33))
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Loads record i and builds this instance's images. Fields are read in record order, so the
	/// reads below must not be reordered. A negative i only sets index to -1 and builds nothing.
	/// </summary>
	public void setSkill(int i, int l, bool bEquikskill = false)
	{
		// Incremented on every call, including reloads, and decremented once in destroy.
		DataInfo.getInstance.nTestSkillNewCount++;
		m_bUse = false;
		m_bInitCoolTime = false;
		if (i >= 0)
		{
			if (skillScript == null)
			{
				skillScript = new LoadScript("skill");
			}
			index = i & 0xFF;
			// Negative levels are clamped to 0.
			if (l < 0)
			{
				l = 0;
			}
			level = l;
			skillScript.goOffset(index);
			name = skillScript.getVString();
			int skillIndex = skillScript.getByte1();
			nIconIndex = skillIndex;
			nIconDesriptIndex = skillScript.getByte1();
			castingDelay = 0xFFFF & skillScript.getByte2();
			type = skillScript.getByte1();
			nSkillPrice = 0;
			// Releases the previous record's icons before new ones replace them. The cost fields
			// are read after this, so stone still holds the old costs at this point.
			destroynoStatic();
			if (m_bShop)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(skillIndex);
				iconShop = new Image2D(34, DataInfo.strImageNameBuilder.ToString());
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(skillIndex).Append("_1");
			}
			// When the skill list position is 2, only equipped skills get the level badge, the
			// lock and the stone images. The name, stat and level fonts are not created in that
			// case.
			if (DataInfo.getInstance.getMySkillListPos() != 2)
			{
				iconLv = new Image2D(38, "lv");
			}
			else if (bEquikskill)
			{
				iconLv = new Image2D(38, "lv");
			}
			// Equipped icons come from another atlas, and tier 2 again uses its own. iconAlpha is
			// a second copy that drawIcon dims behind the cooldown clip.
			if (bEquikskill)
			{
				if (m_nUpgrade == 2)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillIndex);
					icon = new Image2D(35, DataInfo.strImageNameBuilder.ToString());
					iconAlpha = new Image2D(35, DataInfo.strImageNameBuilder.ToString());
				}
				else
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillIndex);
					icon = new Image2D(28, DataInfo.strImageNameBuilder.ToString());
					iconAlpha = new Image2D(28, DataInfo.strImageNameBuilder.ToString());
				}
			}
			else if (DataInfo.getInstance.getMySkillListPos() != 2)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(skillIndex);
				if (m_nUpgrade == 2)
				{
					icon = new Image2D(34, DataInfo.strImageNameBuilder.ToString());
				}
				else
				{
					icon = new Image2D(24, DataInfo.strImageNameBuilder.ToString());
				}
				iconNew = new Image2D(39, "new2");
			}
			if (bEquikskill)
			{
				iconLock = new Image2D(38, "lock");
			}
			else if (DataInfo.getInstance.getMySkillListPos() != 2)
			{
				if (m_bShop)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillIndex).Append("_1");
					iconLock = new Image2D(24, DataInfo.strImageNameBuilder.ToString());
				}
				else if (m_nUpgrade == 2)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillIndex).Append("_1");
					iconLock = new Image2D(34, DataInfo.strImageNameBuilder.ToString());
				}
				else if (skillIndex < 40)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillIndex).Append("_1");
					iconLock = new Image2D(24, DataInfo.strImageNameBuilder.ToString());
				}
			}
			// The up arrow is shared, so it is created once by the first skill loaded outside
			// position 2.
			if (DataInfo.getInstance.getMySkillListPos() != 2 && imgUpArrow == null)
			{
				imgUpArrow = new Image2D(38, "pictogram");
			}
			// The five cost bytes follow the type byte, in the same layout that getStone and
			// getStoneCount skip to.
			stone[0] = skillScript.getByte1();
			stone[1] = skillScript.getByte1();
			stone[2] = skillScript.getByte1();
			stone[3] = skillScript.getByte1();
			stone[4] = skillScript.getByte1();
			var1 = skillScript.getByte1();
			text = skillScript.getVString();
			if (DataInfo.getInstance.getMySkillListPos() != 2)
			{
				// The shared name fonts keep the text of whichever skill created them first. The
				// draw methods pass the name explicitly each time.
				if (iconNameText == null)
				{
					iconNameText = new MSFont(text);
					iconNameText.setScale(new UnityEngine.Vector2(1.3f, 1.3f));
					iconNameText.setColor(uint.MaxValue);
				}
				if (iconNameText2 == null)
				{
					iconNameText2 = new MSFont(text);
					iconNameText2.setScale(new UnityEngine.Vector2(1.3f, 1.3f));
					iconNameText2.setColor(uint.MaxValue);
				}
			}
			nFirstPrice = skillScript.getByte2();
			nIncrementPrice = skillScript.getByte2();
			nMaxLevel = skillScript.getByte2();
			// Computed before the zero cap is replaced. getPrice does not read nMaxLevel, so the
			// order does not change the result.
			nSkillPrice = getPrice();
			if (nMaxLevel == 0)
			{
				nMaxLevel = 99999;
			}
			if (DataInfo.getInstance.getMySkillListPos() != 2)
			{
				for (int j = 0; j < 2; j++)
				{
					if (sLevelText[j] == null)
					{
						sLevelText[j] = new MSFont(string.Empty);
						sLevelText[j].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
						sLevelText[j].setColor(uint.MaxValue);
					}
				}
				if (cashCount == null)
				{
					cashCount = new MSFont(string.Empty);
					cashCount.setScale(new UnityEngine.Vector2(1.2f, 1.2f));
					cashCount.setColor(uint.MaxValue);
				}
				for (int k = 0; k < 5; k++)
				{
					// stoneText has only four slots, so the elroro cost at index 4 is skipped.
					// Each label starts with that kind's cost from this record.
					if (k != 4 && stoneText[k] == null)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append(stone[k]);
						stoneText[k] = new MSFont(DataInfo.strImageNameBuilder.ToString());
						stoneText[k].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
						stoneText[k].setColor(uint.MaxValue);
					}
					if (sStatText[k] == null)
					{
						sStatText[k] = new MSFont(string.Empty);
						sStatText[k].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
						sStatText[k].setColor(uint.MaxValue);
					}
					if (sStatNexgtText[k] == null)
					{
						sStatNexgtText[k] = new MSFont(string.Empty);
						sStatNexgtText[k].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
						sStatNexgtText[k].setColor(uint.MaxValue);
					}
				}
				for (int d = 0; d < 3; d++)
				{
					if (IconDescriptText[d] == null)
					{
						IconDescriptText[d] = new MSFont(string.Empty);
						IconDescriptText[d].setScale(new UnityEngine.Vector2(1.1f, 1.1f));
						IconDescriptText[d].setColor(uint.MaxValue);
					}
				}
				if (stoneCount == null)
				{
					stoneCount = new MSFont(string.Empty);
					stoneCount.setScale(new UnityEngine.Vector2(0.8f, 0.8f));
					stoneCount.setColor(uint.MaxValue);
				}
				// The stone badge images are named "ui1" to "ui4" and stored one slot lower, at
				// indexes 0 to 3.
				for (int m = 1; m < 5; m++)
				{
					if (imgStone[m - 1] == null)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append("ui").Append(m);
						imgStone[m - 1] = new Image2D(24, DataInfo.strImageNameBuilder.ToString());
					}
				}
			}
			else if (bEquikskill)
			{
				for (int n = 1; n < 5; n++)
				{
					if (imgStone[n - 1] == null)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append("ui").Append(n);
						imgStone[n - 1] = new Image2D(24, DataInfo.strImageNameBuilder.ToString());
					}
				}
			}
		}
		else
		{
			index = -1;
		}
	}

	/// <summary>
	/// Changing the tier frees the non-shop icon and the "new" badge, so icon stays null until
	/// setSkill runs again. Draw methods that call icon without a null check would fail before
	/// that.
	/// </summary>
	public void SetUpgrade(int nUpgrade)
	{
		m_nUpgrade = nUpgrade;
		if (m_nUpgrade > 0)
		{
			m_bUpgrade = true;
		}
		else
		{
			m_bUpgrade = false;
		}
		if (!m_bShop && icon != null)
		{
			icon.destroy();
			icon = null;
		}
		if (iconNew != null)
		{
			iconNew.destroy();
			iconNew = null;
		}
	}

	/// <summary>
	/// Re-arms the first-cast rule, so the next setTimer call starts no cooldown.
	/// </summary>
	public void InitStart()
	{
		m_bStart = true;
	}

	/// <summary>
	/// Rebuilds the shared panel only when another skill or skin is shown. It then draws the icon
	/// twice, at x+8 and x+338, and puts each positive stat beside its next-level value 330 pixels
	/// to the right.
	/// </summary>
	public void drawShopInfo(int x, int y, int nUpgradeSkin)
	{
		if (sDrawIndex != index || m_nUpgradeSkin != nUpgradeSkin)
		{
			for (int i = 0; i < 13; i++)
			{
				if (imgInfo[i] != null)
				{
					imgInfo[i].destroy();
					imgInfo[i] = null;
				}
			}
			for (int j = 0; j < 5; j++)
			{
				if (imgNextInfo[j] != null)
				{
					imgNextInfo[j].destroy();
					imgNextInfo[j] = null;
				}
			}
			// The loop above has just cleared every slot, so this branch always runs here.
			if (imgInfo[1] == null)
			{
				for (int k = 0; k < 9; k++)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append("a").Append(k);
					imgInfo[k + 4] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
					if (k < 5)
					{
						imgNextInfo[k] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
					}
				}
			}
			// Slot 10 was just filled with "a6" by the loop. It is freed and reused for the second
			// icon, and the two atlases swap sides depending on the tier.
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(nIconIndex);
			if (m_nUpgrade == 2)
			{
				if (imgInfo[0] != null)
				{
					imgInfo[0].destroy();
					imgInfo[0] = null;
				}
				if (imgInfo[10] != null)
				{
					imgInfo[10].destroy();
					imgInfo[10] = null;
				}
				imgInfo[0] = new Image2D(36, DataInfo.strImageNameBuilder.ToString());
				imgInfo[10] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
			}
			else
			{
				if (imgInfo[0] != null)
				{
					imgInfo[0].destroy();
					imgInfo[0] = null;
				}
				if (imgInfo[10] != null)
				{
					imgInfo[10].destroy();
					imgInfo[10] = null;
				}
				imgInfo[0] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
				imgInfo[10] = new Image2D(36, DataInfo.strImageNameBuilder.ToString());
			}
			for (int l = 0; l < 5; l++)
			{
				sStat[l] = 0;
			}
			for (int m = 0; m < 5; m++)
			{
				sNextState[m] = 0;
			}
			// Types below 2 place creatures and take their HP and AP from Creature. An ability
			// with castTime 3 adds one more row, and types 2 and 3 are negated into row 4.
			if (type < 2)
			{
				if (m_nUpgrade >= 1)
				{
					sStat[0] = Creature.getCreatureHP(var1, level, true);
					sStat[1] = Creature.getCreatureAP(var1, level, true);
					sNextState[0] = Creature.getCreatureHP(var1, level, true);
					sNextState[1] = Creature.getCreatureAP(var1, level, true);
				}
				else
				{
					sStat[0] = Creature.getCreatureHP(var1, level, false);
					sStat[1] = Creature.getCreatureAP(var1, level, false);
					sNextState[0] = Creature.getCreatureHP(var1, level, true);
					sNextState[1] = Creature.getCreatureAP(var1, level, true);
				}
				int abilityIndex = Creature.getCreatureAbility(var1, level);
				if (abilityIndex > 0)
				{
					Ability ability = new Ability(abilityIndex - 1, level);
					if (ability != null && ability.castTime == 3)
					{
						switch (ability.type)
						{
						case 0:
							sStat[2] = ability.var2;
							break;
						case 1:
							sStat[3] = ability.var2;
							break;
						case 2:
							sStat[4] = -ability.var2;
							break;
						case 3:
							sStat[4] = -ability.var2;
							break;
						}
					}
				}
			}
			else if (type < 9)
			{
				int magicValue = getMagicValue(var1, level);
				if (magicValue < 0)
				{
					sStat[4] = -magicValue;
				}
				else
				{
					sStat[3] = magicValue;
				}
				int nextMagicValue = getMagicValue(var1, level + 1);
				if (nextMagicValue < 0)
				{
					sNextState[4] = -nextMagicValue;
				}
				else
				{
					sNextState[3] = nextMagicValue;
				}
			}
		}
		// Recorded even when nothing was rebuilt, so repeated calls for the same skill and skin
		// only redraw.
		sDrawIndex = index;
		m_nUpgradeSkin = nUpgradeSkin;
		if (imgInfo[0] != null)
		{
			imgInfo[0].draw(x + 8, y).setZ(Image2D.depth - 0.1f);
			imgInfo[10].draw(x + 338, y).setZ(Image2D.depth - 0.1f);
			name = def.getItemName(index);
			iconNameText.drawString(name, x + 62, y + 14 + 88);
			iconNameText2.drawString(name, x + 62 + 330, y + 14 + 88);
			int yOffset = 0;
			// Skills 7, 8 and 9 show no stat rows here. Each label is redrawn empty 9000 pixels
			// left, which hides the previous skill's numbers.
			if (index == 7 || index == 8 || index == 9)
			{
				for (int i = 0; i < 5; i++)
				{
					sStatText[i].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20);
					sStatNexgtText[i].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20);
				}
			}
			else
			{
				for (int j = 0; j < 5; j++)
				{
					if (sStat[j] > 0)
					{
						imgInfo[j + 4].draw(x + 164, y + yOffset + 14).setZ(Image2D.depth - 0.1f);
						sStatText[j].drawString(sStat[j].ToString(), x + 230, y + yOffset + 30);
						imgNextInfo[j].draw(x + 164 + 330, y + yOffset + 14).setZ(Image2D.depth - 0.1f);
						sStatNexgtText[j].drawString(sNextState[j].ToString(), x + 560, y + yOffset + 30);
						// This only marks that at least one row was shown. The up arrow is hidden
						// when no row was shown.
						yOffset = 50;
					}
					else
					{
						sStatText[j].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20);
						sStatNexgtText[j].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20);
					}
				}
			}
			if (yOffset == 0)
			{
				imgUpArrow.hide();
			}
		}
	}

	/// <summary>
	/// Compact deck panel with the icon, the name and current-level stat rows only. The next-level
	/// values are computed but not drawn here.
	/// </summary>
	public void drawDeckInfo(int x, int y, bool isdrawLevelUp, bool isSkillPanelDifferent, bool bLock = false)
	{
		// Shifts the whole panel 68 pixels left and 10 pixels up before the offsets below are
		// applied.
		x -= 68;
		y -= 10;
		if (sDrawIndex != index || isSkillPanelDifferent)
		{
			for (int i = 0; i < 13; i++)
			{
				if (imgInfo[i] != null)
				{
					imgInfo[i].destroy();
					imgInfo[i] = null;
				}
			}
			for (int j = 0; j < 5; j++)
			{
				if (imgNextInfo[j] != null)
				{
					imgNextInfo[j].destroy();
					imgNextInfo[j] = null;
				}
			}
			for (int k = 0; k < 4; k++)
			{
				if (stoneText[k] != null)
				{
					stoneText[k].destroy();
					stoneText[k] = null;
				}
			}
			if (imgInfo[1] == null)
			{
				for (int l = 0; l < 9; l++)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append("a").Append(l);
					imgInfo[l + 4] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
					if (l < 5)
					{
						imgNextInfo[l] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
					}
					if (l < 4)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append(stone[l]);
						stoneText[l] = new MSFont(DataInfo.strImageNameBuilder.ToString());
						stoneText[l].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
						stoneText[l].setColor(uint.MaxValue);
					}
				}
			}
			// Outside tier 2, the panel uses the description image chosen by nIconDesriptIndex
			// rather than the icon image.
			if (m_nUpgrade == 2)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(nIconIndex);
				imgInfo[0] = new Image2D(36, DataInfo.strImageNameBuilder.ToString());
			}
			else
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(nIconDesriptIndex);
				imgInfo[0] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
			}
			for (int m = 0; m < 5; m++)
			{
				sStat[m] = 0;
			}
			for (int n = 0; n < 5; n++)
			{
				sNextState[n] = 0;
			}
			if (type < 2)
			{
				// The next-level values use level + 1 with the same upgrade flag.
				sStat[0] = Creature.getCreatureHP(var1, level, m_bUpgrade);
				sStat[1] = Creature.getCreatureAP(var1, level, m_bUpgrade);
				sNextState[0] = Creature.getCreatureHP(var1, level + 1, m_bUpgrade);
				sNextState[1] = Creature.getCreatureAP(var1, level + 1, m_bUpgrade);
				int abilityIndex = Creature.getCreatureAbility(var1, level);
				if (abilityIndex > 0)
				{
					Ability ability = new Ability(abilityIndex - 1, level);
					if (ability != null && ability.castTime == 3)
					{
						switch (ability.type)
						{
						case 0:
							sStat[2] = ability.var2;
							break;
						case 1:
							sStat[3] = ability.var2;
							break;
						case 2:
							sStat[4] = -ability.var2;
							break;
						case 3:
							sStat[4] = -ability.var2;
							break;
						}
					}
				}
			}
			else if (type < 9)
			{
				int magicValue = getMagicValue(var1, level);
				if (magicValue < 0)
				{
					sStat[4] = -magicValue;
				}
				else
				{
					sStat[3] = magicValue;
				}
				int nextMagicValue = getMagicValue(var1, level + 1);
				if (nextMagicValue < 0)
				{
					sNextState[4] = -nextMagicValue;
				}
				else
				{
					sNextState[3] = nextMagicValue;
				}
			}
			for (int textIndex = 0; textIndex < 5; textIndex++)
			{
				if (sStatText[textIndex] == null)
				{
					sStatText[textIndex] = new MSFont(string.Empty);
					sStatText[textIndex].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
					sStatText[textIndex].setColor(uint.MaxValue);
				}
				if (sStatNexgtText[textIndex] == null)
				{
					sStatNexgtText[textIndex] = new MSFont(string.Empty);
					sStatNexgtText[textIndex].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
					sStatNexgtText[textIndex].setColor(uint.MaxValue);
				}
			}
			// Stone images are created only if missing. They are not redrawn in this method.
			for (int stoneIndex = 1; stoneIndex < 5; stoneIndex++)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append("ui").Append(stoneIndex);
				if (imgStone[stoneIndex - 1] == null)
				{
					imgStone[stoneIndex - 1] = new Image2D(24, DataInfo.strImageNameBuilder.ToString());
				}
			}
			// Marked only after a rebuild, which stops the next frame for the same skill from
			// rebuilding again.
			sDrawIndex = index;
		}
		if (imgInfo[0] != null)
		{
			imgInfo[0].draw(x - 10, y - 14);
			name = def.getItemName(index);
			// The shared name font may have been freed by destroystaic, so it is rebuilt here from
			// the static text.
			if (iconNameText == null)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(text);
				iconNameText = new MSFont(DataInfo.strImageNameBuilder.ToString());
				iconNameText.setScale(new UnityEngine.Vector2(1.3f, 1.3f));
				iconNameText.setColor(uint.MaxValue);
			}
			iconNameText.drawString(name, x + 52 + 130, y - 14);
			int yOffset = 0;
			if (index == 7 || index == 8 || index == 9)
			{
				for (int statIndex = 0; statIndex < 5; statIndex++)
				{
					sStatText[statIndex].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20);
					sStatNexgtText[statIndex].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20);
				}
			}
			else
			{
				for (int statIndex = 0; statIndex < 5; statIndex++)
				{
					if (sStat[statIndex] > 0)
					{
						// Every shown row is placed at yOffset 0 or 48, starting 130 pixels right
						// of the shifted x.
						imgInfo[statIndex + 4].draw(x + 130 + 4, y + 2 + yOffset + 4);
						sStatText[statIndex].drawString(sStat[statIndex].ToString(), x + 200, y + 22 + yOffset);
						yOffset = 48;
					}
					else
					{
						sStatText[statIndex].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20);
						sStatNexgtText[statIndex].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20);
					}
				}
			}
		}
	}

	/// <summary>
	/// Full info panel: the icon, a header, up to three description lines, current and next stats
	/// with level labels, an up arrow and the cost badges. The lines shown depend on ownership, the
	/// stage cap and nPrevIndex. The shared statics are rebuilt only for a new skill or a changed
	/// panel.
	/// </summary>
	public void drawInfo(int x, int y, bool isdrawLevelUp, bool isSkillPanelDifferent, bool bLock = false, int nPrevIndex = 0)
	{
		if (sDrawIndex != index || isSkillPanelDifferent)
		{
			for (int i = 0; i < 13; i++)
			{
				if (imgInfo[i] != null)
				{
					imgInfo[i].destroy();
					imgInfo[i] = null;
				}
			}
			for (int j = 0; j < 5; j++)
			{
				if (imgNextInfo[j] != null)
				{
					imgNextInfo[j].destroy();
					imgNextInfo[j] = null;
				}
			}
			for (int k = 0; k < 4; k++)
			{
				if (stoneText[k] != null)
				{
					stoneText[k].destroy();
					stoneText[k] = null;
				}
			}
			if (imgInfo[1] == null)
			{
				for (int l = 0; l < 9; l++)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append("a").Append(l);
					imgInfo[l + 4] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
					if (l < 5)
					{
						imgNextInfo[l] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
					}
					if (l < 4)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append(stone[l]);
						stoneText[l] = new MSFont(DataInfo.strImageNameBuilder.ToString());
						stoneText[l].setScale(new UnityEngine.Vector2(1.4f, 1.4f));
						stoneText[l].setColor(uint.MaxValue);
					}
				}
			}
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(nIconIndex);
			if (m_nUpgrade == 2)
			{
				imgInfo[0] = new Image2D(36, DataInfo.strImageNameBuilder.ToString());
			}
			else
			{
				imgInfo[0] = new Image2D(31, DataInfo.strImageNameBuilder.ToString());
			}
			for (int m = 0; m < 5; m++)
			{
				sStat[m] = 0;
			}
			for (int n = 0; n < 5; n++)
			{
				sNextState[n] = 0;
			}
			if (type < 2)
			{
				sStat[0] = Creature.getCreatureHP(var1, level, m_bUpgrade);
				sNextState[0] = Creature.getCreatureHP(var1, level + 1, m_bUpgrade);
				// For skill 22, AP is taken without the upgrade bonus and shown in row 3, or in
				// row 4 when it is negative, instead of the AP row.
				if (index == 22)
				{
					int attack = Creature.getCreatureAP(var1, level, false);
					if (attack < 0)
					{
						sStat[4] = -attack;
					}
					else
					{
						sStat[3] = attack;
					}
					int nextAttack = Creature.getCreatureAP(var1, level + 1, false);
					if (nextAttack < 0)
					{
						sNextState[4] = -nextAttack;
					}
					else
					{
						sNextState[3] = nextAttack;
					}
				}
				else
				{
					sStat[1] = Creature.getCreatureAP(var1, level, m_bUpgrade);
					sNextState[1] = Creature.getCreatureAP(var1, level + 1, m_bUpgrade);
				}
				int abilityIndex = Creature.getCreatureAbility(var1, level);
				if (abilityIndex > 0)
				{
					Ability ability = new Ability(abilityIndex - 1, level);
					if (ability != null && ability.castTime == 3)
					{
						switch (ability.type)
						{
						case 0:
							sStat[2] = ability.var2;
							break;
						case 1:
							sStat[3] = ability.var2;
							break;
						case 2:
							sStat[4] = -ability.var2;
							break;
						case 3:
							sStat[4] = -ability.var2;
							break;
						}
					}
				}
			}
			else if (type < 9)
			{
				int magicValue = getMagicValue(var1, level);
				if (magicValue < 0)
				{
					sStat[4] = -magicValue;
				}
				else
				{
					sStat[3] = magicValue;
				}
				int nextMagicValue = getMagicValue(var1, level + 1);
				if (nextMagicValue < 0)
				{
					sNextState[4] = -nextMagicValue;
				}
				else
				{
					sNextState[3] = nextMagicValue;
				}
			}
			sDrawIndex = index;
		}
		if (imgInfo[0] != null)
		{
			imgInfo[0].draw(x - 10, y + 34 - 10);
			name = def.getItemName(index);
			iconNameText.drawString(def.getString(defText.Type.SKILL_DRAG_INFO), x + 280, y - 14);
			// Overwrites the static text with this skill's description. Each '/' starts a new
			// line, so "a/b/c" gives three parts, of which only "a" and "b" are shown.
			text = def.getItemDescription(index);
			temp = text.Split(new char[1] { '/' });
			// Clears all three description rows before one of the branches below writes them.
			for (int row = 0; row < 3; row++)
			{
				IconDescriptText[row].drawString(string.Empty, x + 410 - 20, y - 10 + row * 28 + 20, exPlane.Anchor.TopLeft);
			}
			// A negative owned level means the skill is not yet owned, so unlock hints replace the
			// description.
			if (DataInfo.getInstance.getHaveSKill(index) < 0)
			{
				// With a previous index of 35, the hint names items 32 and 34 with a separate
				// exception text.
				if (nPrevIndex == 35)
				{
					strSkillTextClear();
					strSkillTextBuilder.Append(name).Append("  ").Append(def.getItemName(32))
						.Append(def.getString(defText.Type.LOCK_RELEASE_TEXT_EXCEPTION));
					IconDescriptText[0].drawString(strSkillTextBuilder.ToString(), x + 410 - 26, y - 10 + 20, exPlane.Anchor.TopLeft);
					strSkillTextClear();
					strSkillTextBuilder.Append(def.getItemName(34)).Append(def.getString(defText.Type.LOCK_RELEASE_TEXT_1));
					IconDescriptText[1].drawString(strSkillTextBuilder.ToString(), x + 410 - 26, y - 10 + 28 + 20, exPlane.Anchor.TopLeft);
					IconDescriptText[2].drawString(def.getString(defText.Type.LOCK_RELEASE_TEXT_2), x + 410 - 26, y - 10 + 56 + 20, exPlane.Anchor.TopLeft);
				}
				else
				{
					IconDescriptText[0].drawString(name, x + 410 - 20 - nAddJP, y - 10 + 20, exPlane.Anchor.TopLeft);
					strSkillTextClear();
					// These skills end the second hint line with a different text. The named
					// prerequisite comes from getPreSkillUpgrade(nPrevIndex).
					if (index == 10 || index == 12 || index == 20 || index == 22 || index == 30 || index == 32 || index == 39)
					{
						strSkillTextBuilder.Append(def.getItemName(DataInfo.getInstance.getPreSkillUpgrade(nPrevIndex))).Append(def.getString(defText.Type.LOCK_RELEASE_INIT_TEXT2));
					}
					else
					{
						strSkillTextBuilder.Append(def.getItemName(DataInfo.getInstance.getPreSkillUpgrade(nPrevIndex))).Append(def.getString(defText.Type.LOCK_RELEASE_TEXT_1));
					}
					IconDescriptText[1].drawString(strSkillTextBuilder.ToString(), x + 410 - 20 - nAddJP, y - 10 + 28 + 20, exPlane.Anchor.TopLeft);
					IconDescriptText[2].drawString(def.getString(defText.Type.LOCK_RELEASE_TEXT_2), x + 410 - 20 - nAddJP, y - 10 + 56 + 20, exPlane.Anchor.TopLeft);
				}
			}
			else if (DataInfo.getInstance.IsStageSkillMax(level + 1))
			{
				IconDescriptText[0].drawString(name, x + 410 - 20 - nAddJP, y - 10 + 20, exPlane.Anchor.TopLeft);
				strSkillTextClear();
				// In Korea and Japan, the stage name goes in parentheses before the limit text.
				// Elsewhere it sits between two limit texts.
				if (Locale.isKorea() || Locale.isJapan())
				{
					strSkillTextBuilder.Append("(").Append(def.getStageName(DataInfo.getInstance.getMaxSkillStage())).Append(")")
						.Append(def.getString(defText.Type.SKILL_STAGE_LIMIT1));
				}
				else
				{
					strSkillTextBuilder.Append(def.getString(defText.Type.SKILL_STAGE_LIMIT1)).Append(def.getStageName(DataInfo.getInstance.getMaxSkillStage())).Append(def.getString(defText.Type.SKILL_STAGE_LIMIT2));
				}
				IconDescriptText[1].drawString(strSkillTextBuilder.ToString(), x + 410 - 20 - nAddJP, y - 10 + 28 + 20, exPlane.Anchor.TopLeft);
				IconDescriptText[2].drawString(def.getString(defText.Type.SKILL_STAGE_LAST), x + 410 - 20 - nAddJP, y - 10 + 56 + 20, exPlane.Anchor.TopLeft);
			}
			else
			{
				for (int line = 0; line < 3; line++)
				{
					if (line == 0)
					{
						IconDescriptText[line].drawString(name, x + 410 - 20 - nAddJP, y - 10 + line * 26 + 24, exPlane.Anchor.TopLeft);
					}
					else if (line - 1 < temp.Length)
					{
						IconDescriptText[line].drawString(temp[line - 1], x + 410 - 20 - nAddJP, y - 10 + line * 26 + 24, exPlane.Anchor.TopLeft);
					}
				}
			}
			int yOffset = 0;
			if (index == 7 || index == 8 || index == 9)
			{
				// Skills 7 to 9 compare the cap with the owned level rather than sStat, and skills
				// 7 and 8 draw their own single row.
				if (nMaxLevel <= DataInfo.getInstance.getHaveSKill(nIconIndex))
				{
					sLevelText[0].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20);
					sLevelText[1].drawString(string.Empty, x + 152 + 28 + 140, y + 118);
					for (int statIndex = 0; statIndex < 5; statIndex++)
					{
						sStatText[statIndex].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20 + 10);
						sStatNexgtText[statIndex].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20 + 10);
					}
					strSkillTextClear();
					strSkillTextBuilder.Append("Max Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
					sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 70, y + 118);
				}
				else
				{
					for (int l = 0; l < 5; l++)
					{
						sStatText[l].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20 + 10);
						sStatNexgtText[l].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20 + 10);
					}
					// The level labels show the owned level and the one after it. When bLock holds
					// or IsAbleNewSkill fails, they show one level higher, except for skills 7 and
					// 8 without bLock.
					if (DataInfo.getInstance.IsAbleNewSkill(nIconIndex))
					{
						if (bLock)
						{
							strSkillTextClear();
							strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
							sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
							strSkillTextClear();
							strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
							sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
						}
						else
						{
							strSkillTextClear();
							strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
							sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
							strSkillTextClear();
							strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
							sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
						}
					}
					else if (bLock)
					{
						strSkillTextClear();
						strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
						sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
						strSkillTextClear();
						strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 2);
						sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
					}
					else if (index == 7 || index == 8)
					{
						strSkillTextClear();
						strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
						sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
						strSkillTextClear();
						strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
						sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
					}
					else
					{
						strSkillTextClear();
						strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
						sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
						strSkillTextClear();
						strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 2);
						sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
					}
					if (index == 7)
					{
						imgInfo[4].draw(x + 104 + 26 + 4, y + yOffset + 10 + 4);
						if (DataInfo.getInstance.getHaveSKill(7) > 0)
						{
							// HP is the structure's base HP plus 100 per owned level, and the next
							// level adds 100 more. For example, base 1000 at owned level 3 gives
							// 1300, then 1400.
							nMyHP = def.nCharacterHP[DataInfo.getInstance.getStructureType()] + 100 * DataInfo.getInstance.getHaveSKill(7);
						}
						else
						{
							nMyHP = def.nCharacterHP[DataInfo.getInstance.getStructureType()];
						}
						if (DataInfo.getInstance.IsAbleNewSkill(nIconIndex))
						{
							sStatText[0].drawString(nMyHP.ToString(), x + 152 + 48, y + yOffset + 20 + 10);
							imgNextInfo[0].draw(x + 104 + 26 + 140 + 4, y + yOffset + 10 + 4);
							sStatNexgtText[0].drawString((nMyHP + 100).ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
						}
						else
						{
							sStatText[0].drawString(nMyHP.ToString(), x + 152 + 48, y + yOffset + 20 + 10);
							imgNextInfo[0].draw(x + 104 + 26 + 140 + 4, y + yOffset + 10 + 4);
							sStatNexgtText[0].drawString((nMyHP + 100).ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
						}
						yOffset = 50;
					}
					else if (index == 8)
					{
						// The interval falls by a fixed step per owned level and is scaled by
						// 0.001 for display. For example, 6000 minus 600 times 2 gives 4800, shown
						// as 4.80s.
						fStoneShowTime = Stage.INTERVAL_POPSTONE_IN_GROUND - Stage.INTERVAL_POPSTONE_LEVEL * DataInfo.getInstance.getHaveSKill(8);
						fStoneShowTime *= 0.001f;
						if (DataInfo.getInstance.IsAbleNewSkill(nIconIndex))
						{
							imgInfo[7].draw(x + 104 + 26 + 4, y + yOffset + 10 + 4);
							strSkillTextClear();
							strSkillTextBuilder.Append(fStoneShowTime.ToString("N2")).Append("s");
							sStatText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 48, y + yOffset + 20 + 10);
							imgNextInfo[3].draw(x + 104 + 26 + 140 + 4, y + yOffset + 10 + 4);
							strSkillTextClear();
							// The next-level figure is shown a fixed 0.6 lower, so 4.80s is
							// followed by 4.20s.
							fStoneShowTime -= 0.6f;
							strSkillTextBuilder.Append(fStoneShowTime.ToString("N2")).Append("s");
							sStatNexgtText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
						}
						else
						{
							imgInfo[7].draw(x + 104 + 26 + 4, y + yOffset + 10 + 4);
							strSkillTextClear();
							strSkillTextBuilder.Append(fStoneShowTime.ToString("N2")).Append("s");
							sStatText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 48, y + yOffset + 20 + 10);
							imgNextInfo[3].draw(x + 104 + 26 + 140 + 4, y + yOffset + 10 + 4);
							strSkillTextClear();
							fStoneShowTime -= 0.6f;
							strSkillTextBuilder.Append(fStoneShowTime.ToString("N2")).Append("s");
							sStatNexgtText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
						}
						yOffset = 50;
					}
				}
			}
			else if (nMaxLevel <= DataInfo.getInstance.getHaveSKill(nIconIndex))
			{
				sLevelText[0].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20);
				sLevelText[1].drawString(string.Empty, x + 152 + 28 + 140, y + 118);
				for (int statIndex = 0; statIndex < 5; statIndex++)
				{
					sStatText[statIndex].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20 + 10);
					sStatNexgtText[statIndex].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20 + 10);
				}
				strSkillTextClear();
				strSkillTextBuilder.Append("Max Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
				sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 70, y + 118);
			}
			else
			{
				for (int statIndex = 0; statIndex < 5; statIndex++)
				{
					if (sStat[statIndex] > 0)
					{
						// When IsAbleNewSkill holds, each row reads 0 now and the sStat value
						// next. The level labels are written only once, while yOffset is still 0.
						if (DataInfo.getInstance.IsAbleNewSkill(nIconIndex))
						{
							imgInfo[statIndex + 4].draw(x + 104 + 26 + 4, y + yOffset + 10 + 4);
							sStatText[statIndex].drawString("0", x + 152 + 48, y + yOffset + 20 + 10);
							imgNextInfo[statIndex].draw(x + 104 + 26 + 140 + 4, y + yOffset + 10 + 4);
							sStatNexgtText[statIndex].drawString(sStat[statIndex].ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
							if (bLock)
							{
								if (yOffset == 0)
								{
									strSkillTextClear();
									strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
									sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
									strSkillTextClear();
									strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
									sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
								}
							}
							else if (yOffset == 0)
							{
								strSkillTextClear();
								strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex));
								sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
								strSkillTextClear();
								strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
								sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
							}
						}
						else
						{
							// When IsAbleKikoSKill holds, rows show current and next values.
							// Otherwise they show 0 and the current value, and the level labels
							// move up by one.
							if (DataInfo.getInstance.IsAbleKikoSKill(nIconIndex))
							{
								sStatText[statIndex].drawString(sStat[statIndex].ToString(), x + 152 + 48, y + yOffset + 20 + 10);
								sStatNexgtText[statIndex].drawString(sNextState[statIndex].ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
							}
							else
							{
								sStatText[statIndex].drawString("0", x + 152 + 48, y + yOffset + 20 + 10);
								sStatNexgtText[statIndex].drawString(sStat[statIndex].ToString(), x + 152 + 48 + 140, y + yOffset + 20 + 10);
							}
							imgInfo[statIndex + 4].draw(x + 104 + 26 + 4, y + yOffset + 10 + 4);
							imgNextInfo[statIndex].draw(x + 104 + 26 + 140 + 4, y + yOffset + 10 + 4);
							if (bLock)
							{
								if (yOffset == 0)
								{
									strSkillTextClear();
									strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
									sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
									strSkillTextClear();
									strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 2);
									sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
								}
							}
							else if (yOffset == 0)
							{
								strSkillTextClear();
								strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 1);
								sLevelText[0].drawString(strSkillTextBuilder.ToString(), x + 152 + 28, y + 118);
								strSkillTextClear();
								strSkillTextBuilder.Append("Level ").Append(DataInfo.getInstance.getHaveSKill(nIconIndex) + 2);
								sLevelText[1].drawString(strSkillTextBuilder.ToString(), x + 152 + 28 + 140, y + 118);
							}
						}
						yOffset = 50;
					}
					else
					{
						sStatText[statIndex].drawString(string.Empty, x + 152 + 48 - 9000, y + yOffset + 20 + 10);
						sStatNexgtText[statIndex].drawString(string.Empty, x + 152 + 48 + 140 - 9000, y + yOffset + 20 + 10);
					}
				}
			}
			// The arrow appears only when at least one stat row was drawn.
			if (yOffset != 0)
			{
				imgUpArrow.show();
				imgUpArrow.draw(x + 130 + 100 + 8, y + 35 + 5);
			}
			else
			{
				imgUpArrow.hide();
			}
			// Cost badges are drawn only for non-zero kinds, packed 60 pixels apart. For example,
			// costs {0,3,0,2} put kind 1 at x+463 and kind 3 at x+523.
			int stoneSlot = 0;
			for (int stoneIndex = 0; stoneIndex < 4; stoneIndex++)
			{
				if (stone[stoneIndex] > 0)
				{
					imgInfo[stoneIndex + 9].draw(x + stoneSlot * 60 + 143 + 320, y + 100 - 10);
					stoneText[stoneIndex].drawString(stone[stoneIndex].ToString(), x + stoneSlot * 60 + 176 + 16 + 320, y + 114);
					stoneSlot++;
				}
			}
		}
	}

	/// <summary>
	/// Draws the lock overlay only when setSkill created one. deleteLock removes it for good.
	/// </summary>
	public void drawLock(int x, int y)
	{
		if (m_bShop)
		{
			if (iconLock != null)
			{
				iconLock.draw(x, y);
			}
		}
		else if (iconLock != null)
		{
			iconLock.draw(x, y);
		}
	}

	public void deleteLock()
	{
		if (iconLock != null)
		{
			iconLock.destroy();
			iconLock = null;
		}
	}

	/// <summary>
	/// Needs icon and iconLv to exist, and numbers 9 and 8 keyed by nIconIndex to exist. A null
	/// here throws.
	/// </summary>
	public void setZ_prev()
	{
		icon.setZ_prev();
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0 && imgStone[i] != null)
				{
					imgStone[i].setZ_prev();
				}
			}
		}
		DataInfo.getInstance.getNumber(9, nIconIndex).setZ_prev();
		iconLv.setZ_prev();
		DataInfo.getInstance.getNumber(8, nIconIndex).setZ_prev();
	}

	/// <summary>
	/// Layers the icon at stoneCount's depth and the badges 0.1 in front. stoneCount, icon, iconLv
	/// and both number sets must exist.
	/// </summary>
	public void setIconZ(float depth)
	{
		depth = stoneCount.getZ();
		icon.setZ(depth);
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0 && imgStone[i] != null)
				{
					imgStone[i].setZ(depth - 0.1f);
				}
			}
		}
		DataInfo.getInstance.getNumber(9, nIconIndex).setZ(depth - 0.1f);
		iconLv.setZ(depth - 0.1f);
		DataInfo.getInstance.getNumber(8, nIconIndex).setZ(depth - 0.1f);
	}

	/// <summary>
	/// At tier 0, the plain icon is shown with a cash badge and the upgrade price for m_nShopIndex.
	/// At tiers 1 and 2, the icon for that tier is drawn and the other copy is moved 3000 pixels
	/// right, out of view. The cash widgets are freed once the skill is upgraded.
	/// </summary>
	public void drawShopIcon(int x, int y)
	{
		if (m_nUpgrade == 0)
		{
			if (icon != null)
			{
				icon.drawImageAlpha(x, y, 255f);
			}
			if (iconCash == null)
			{
				iconCash = new Image2D(26, "cash_shop");
			}
			iconCash.draw(x + 4 + 12, y + 74);
			if (cashCount == null)
			{
				cashCount = new MSFont(string.Empty);
				cashCount.setScale(new UnityEngine.Vector2(1.2f, 1.2f));
				cashCount.setColor(uint.MaxValue);
			}
			cashCount.drawStringZ(DataInfo.getInstance.getUpgradeCash(m_nShopIndex).ToString(), x + 28 + 12, y + 74, exPlane.Anchor.TopLeft);
		}
		else
		{
			if (m_nUpgrade == 2)
			{
				if (icon != null)
				{
					icon.drawImageAlpha(x + 3000, y, 255f);
				}
				if (iconShop != null)
				{
					iconShop.drawImageAlpha(x, y, 255f);
				}
			}
			else if (m_nUpgrade == 1)
			{
				if (iconShop != null)
				{
					iconShop.drawImageAlpha(x + 3000, y, 255f);
				}
				if (icon != null)
				{
					icon.drawImageAlpha(x, y, 255f);
				}
			}
			if (iconCash != null)
			{
				iconCash.destroy();
				iconCash = null;
			}
			if (cashCount != null)
			{
				cashCount.destroy();
				cashCount = null;
			}
		}
	}

	/// <summary>
	/// Enemy icons use numbers keyed 50 plus nCount, so they do not overwrite the player's icon
	/// numbers. The stored level starts at 0, so it is shown plus 1.
	/// </summary>
	public void drawEnemyIcon(int x, int y, int nCount)
	{
		icon.drawImageAlpha(x, y, 255f);
		int slot = 0;
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0)
				{
					imgStone[i].draw(x + slot * 26 + 50, y + 42);
					DataInfo.getInstance.getNumber(9, 50 + nCount).draw(stone[i], x + slot * 26 + 10 + 38, y + 50, exPlane.Anchor.TopRight);
					slot++;
				}
			}
		}
		iconLv.draw(x + 8, y + 4);
		DataInfo.getInstance.getNumber(8, 50 + nCount).draw(level + 1, x + 28, y + 5, exPlane.Anchor.TopLeft);
	}

	/// <summary>
	/// Skills the player can use are drawn opaque with their level. Others are drawn dimmed to
	/// alpha 70, with the "new" badge while level is 0.
	/// </summary>
	public void drawTreeIcon(int x, int y, bool bNew)
	{
		bool bAble = false;
		if (DataInfo.getInstance.IsAbleSkill(nIconIndex))
		{
			icon.drawImageAlpha(x, y, 255f);
			bAble = true;
		}
		else
		{
			icon.drawImageAlpha(x, y, 70f);
			if (level == 0 && iconNew != null)
			{
				iconNew.draw(x, y);
			}
		}
		int slot = 0;
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0)
				{
					imgStone[i].draw(x + slot * 26 + 50, y + 42);
					DataInfo.getInstance.getNumber(9, nIconIndex).draw(stone[i], x + slot * 26 + 10 + 38, y + 50, exPlane.Anchor.TopRight);
					slot++;
				}
			}
		}
		if (bAble)
		{
			if (iconNew != null)
			{
				iconNew.hide();
			}
			iconLv.draw(x + 8, y + 4);
			// Skills 7 and 8 show the stored level as is, and the others show level + 1.
			if (index == 7 || index == 8)
			{
				DataInfo.getInstance.getNumber(8, nIconIndex).draw(level, x + 28, y + 5, exPlane.Anchor.TopLeft);
			}
			else
			{
				DataInfo.getInstance.getNumber(8, nIconIndex).draw(level + 1, x + 28, y + 5, exPlane.Anchor.TopLeft);
			}
		}
	}

	/// <summary>
	/// Equip-bar icon at an explicit depth. The numbers are keyed 40 plus nEquip, the same keys
	/// that destroynoStatic frees through nDrawIconZposIndex.
	/// </summary>
	public void drawIconZpos(int x, int y, float z, int nEquip)
	{
		nDrawIconZposIndex = nEquip;
		if (iconAlpha != null)
		{
			iconAlpha.hide();
		}
		icon.draw(x, y).setZ(z);
		int slot = 0;
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0)
				{
					imgStone[i].draw(x + slot * 26 + 50 + 12, y + 42).setZ(z - 0.1f);
					DataInfo.getInstance.getNumber(9, 40 + nEquip).draw(stone[i], x + slot * 26 + 10 + 38 + 12, y + 50, z - 0.1f, exPlane.Anchor.TopRight);
					slot++;
				}
			}
		}
		iconLv.draw(x + 4, y + 2).setZ(z - 0.1f);
		DataInfo.getInstance.getNumber(8, 40 + nEquip).draw(level + 1, x + 24, y + 3, z - 0.1f, exPlane.Anchor.TopLeft);
	}

	/// <summary>
	/// Same as the float overload. The integer depth becomes float at each minus-0.1 step.
	/// </summary>
	public void drawIconZpos(int x, int y, int z, int nEquip)
	{
		nDrawIconZposIndex = nEquip;
		if (iconAlpha != null)
		{
			iconAlpha.hide();
		}
		icon.draw(x, y).setZ(z);
		int slot = 0;
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0)
				{
					imgStone[i].draw(x + slot * 26 + 50 + 12, y + 42).setZ(z - 0.1f);
					DataInfo.getInstance.getNumber(9, 40 + nEquip).draw(stone[i], x + slot * 26 + 10 + 38 + 12, y + 50, z - 0.1f, exPlane.Anchor.TopRight);
					slot++;
				}
			}
		}
		iconLv.draw(x + 4, y + 2).setZ(z - 0.1f);
		DataInfo.getInstance.getNumber(8, 40 + nEquip).draw(level + 1, x + 24, y + 3, z - 0.1f, exPlane.Anchor.TopLeft);
	}

	/// <summary>
	/// A null has means no cost check, so the icon is drawn plain. An affordable skill that is
	/// cooling down shows the dimmed copy, with the bright icon clipped to show progress. An
	/// unaffordable skill is drawn dimmed.
	/// </summary>
	public void drawIcon(int x, int y, int[] has)
	{
		if (has != null)
		{
			if (available(has))
			{
				// Frame 0 is the same state that makes IsCastSkill and castSkill refuse.
				if (timer != null && timer.getFrame() == 0)
				{
					if (iconAlpha != null)
					{
						iconAlpha.show();
						iconAlpha.drawImageAlpha(x, y, 70f);
					}
					// The bright part's height is 66 times interval over delay, in integers. For
					// example, interval 30 and delay 120 give 1980 / 120 = 16 pixels.
					icon.setClipping(0, 0, 84, 66 * timer.getInterval() / timer.getDelay());
					icon.draw(x, y);
				}
				else
				{
					if (iconAlpha != null)
					{
						iconAlpha.hide();
					}
					icon.setAlpha255(255f);
					icon.setClipping(0, 0, 84, 66);
					icon.draw(x, y);
				}
			}
			else
			{
				if (iconAlpha != null)
				{
					iconAlpha.hide();
				}
				icon.setAlpha255(70f);
				icon.setClipping(0, 0, 84, 66);
				icon.draw(x, y);
			}
		}
		else
		{
			if (iconAlpha != null)
			{
				iconAlpha.hide();
			}
			icon.setAlpha255(255f);
			icon.setClipping(0, 0, 84, 66);
			icon.draw(x, y);
		}
		int slot = 0;
		// Stone badges are drawn only for per-kind costs, packed left 26 pixels apart.
		// Elroro-priced skills show none.
		if (stone[4] == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stone[i] > 0)
				{
					imgStone[i].draw(x + slot * 26 + 50 + 12, y + 42);
					DataInfo.getInstance.getNumber(9, nIconIndex).draw(stone[i], x + slot * 26 + 10 + 38 + 12, y + 50, exPlane.Anchor.TopRight);
					slot++;
				}
			}
		}
		iconLv.draw(x + 4, y + 2);
		DataInfo.getInstance.getNumber(8, nIconIndex).draw(level + 1, x + 24, y + 3, exPlane.Anchor.TopLeft);
	}

	/// <summary>
	/// Returns the first of kinds 0 to 2 with a non-zero cost. Kind 3 and elroro are never
	/// reported, and -1 means none.
	/// </summary>
	public int getStoneKind()
	{
		for (int i = 0; i < 3; i++)
		{
			if (stone[i] > 0)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Pays the cost the same way available checks it: elroro when stone[4] &gt; 0, otherwise
	/// each of the four kinds from has. Call it only after available has passed, since nothing here
	/// stops counts going negative.
	/// </summary>
	public void spendStone(int[] has)
	{
		if (stone[4] > 0)
		{
			DataInfo.getInstance.addElroro(-stone[4]);
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				has[i] -= stone[i];
			}
		}
	}

	/// <summary>
	/// Shortens the current timer to 1 and flags setTimer to restore the full delay on the next
	/// cast. It does nothing when no timer exists yet.
	/// </summary>
	public void InitCoolTimer()
	{
		if (timer != null)
		{
			timer.resetTimer(1);
			m_bInitCoolTime = true;
		}
	}

	/// <summary>
	/// Called after each successful cast. The first call after a reset only clears m_bStart, the
	/// second creates the timer, and later calls reset it. When InitCoolTimer's flag is set, the
	/// delay is restored first.
	/// </summary>
	public void setTimer()
	{
		if (m_bStart)
		{
			m_bStart = false;
			return;
		}
		if (timer == null)
		{
			timer = new Timer(castingDelay);
			return;
		}
		if (m_bInitCoolTime)
		{
			m_bInitCoolTime = false;
			timer.resetTimer(castingDelay);
			return;
		}
		timer.reset();
	}

	/// <summary>
	/// Checks the same target rules as castSkill but spawns nothing. For enemy casts of types 3 and
	/// 4 it still calls initRandLane and getRandLane on the stage.
	/// </summary>
	public bool IsCastSkill(Stage stage, int side, int sLane, int sOffset, int sSide)
	{
		if (timer != null && timer.getFrame() == 0)
		{
			return false;
		}
		switch (type)
		{
		case 7:
			if (sLane >= 0 && sOffset >= 0)
			{
				return true;
			}
			return false;
		case 0:
			if (sLane >= 0 && sLane < stage.laneNum)
			{
				return true;
			}
			return false;
		case 1:
			// Structures need an offset below 220. The player may build only at 120 or more, and
			// the enemy only at 100 or less. Skill 47 may build anywhere in range.
			if (sLane >= 0 && sOffset >= 0 && sOffset < 220)
			{
				if (index != 47)
				{
					if (side == Creature.PLAYER && sOffset < 120)
					{
						return false;
					}
					if (side == Creature.ENEMY && sOffset > 100)
					{
						return false;
					}
				}
				// Snaps the offset to the middle of its 20-pixel cell. For example, 137 becomes 6
				// times 20 plus 10, which is 130.
				sOffset /= 20;
				sOffset = sOffset * 20 + 10;
				for (int i = 0; i < stage.mobList.getMobNum(); i++)
				{
					Creature mob = stage.mobList.getMob(i);
					if (mob != null && mob.type != 0 && mob.posInLane == sOffset && mob.lane == sLane)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		// Magic types 3, 4 and 5 only need a valid lane. Type 0 needs a first opposing mob in the
		// lane, and types 1 and 2 need a first mob of the caster's own side. Type 2 also needs
		// that mob to have no buff.
		case 2:
			if (sLane >= 0 && sLane < stage.laneNum)
			{
				int magicType = getMagicType(var1);
				if (magicType == 4)
				{
					if (sLane >= 0 && sLane < stage.laneNum)
					{
						return true;
					}
				}
				else if (magicType == 5)
				{
					if (sLane >= 0 && sLane < stage.laneNum)
					{
						return true;
					}
				}
				else if (magicType == 3)
				{
					if (sLane >= 0 && sLane < stage.laneNum)
					{
						return true;
					}
				}
				else
				{
					int mobIndex;
					if (magicType == 0)
					{
						mobIndex = stage.mobList.checkFirstMob(sLane, 1 - side, false);
					}
					else if (magicType == 1 || magicType == 2)
					{
						mobIndex = stage.mobList.checkFirstMob(sLane, side, true);
					}
					else
					{
						mobIndex = -1;
					}
					if (mobIndex >= 0)
					{
						Creature mob = stage.mobList.getMobID(mobIndex);
						if (magicType == 2)
						{
							if (mob.buff != null)
							{
								return false;
							}
						}
						return true;
					}
				}
			}
			return false;
		// A negative sSide targets a base and always passes. A positive sSide is a 1-based mob ID.
		case 3:
			if (sSide < 0)
			{
				return true;
			}
			// Enemy casts ignore the given target. They try up to laneNum random lanes for a first
			// mob of side 1 - var3, and adding 1 turns a miss of -1 into 0.
			if (sSide > 0 || (side == Creature.ENEMY && sSide == 0))
			{
				if (side == Creature.ENEMY)
				{
					stage.initRandLane();
					sSide = 0;
					for (int k = 0; k < stage.laneNum; k++)
					{
						sSide = stage.mobList.checkFirstMob(stage.getRandLane(), 1 - var3, true) + 1;
						if (sSide > 0)
						{
							break;
						}
					}
				}
				Creature mob = stage.mobList.getMobID(sSide - 1);
				if (mob != null)
				{
					return true;
				}
			}
			return false;
		// Needs a found mob with no buff whose ability is not type 5.
		case 4:
			if (sSide > 0 || side == Creature.ENEMY)
			{
				if (side == Creature.ENEMY)
				{
					stage.initRandLane();
					sSide = 0;
					for (int j = 0; j < stage.laneNum; j++)
					{
						sSide = stage.mobList.checkFirstMob(stage.getRandLane(), 1 - var3, true) + 1;
						if (sSide > 0)
						{
							break;
						}
					}
				}
				Creature mob = stage.mobList.getMobID(sSide - 1);
				if (mob != null && mob.buff == null)
				{
					if (mob.ability != null && mob.ability.type == 5)
					{
						return false;
					}
					return true;
				}
			}
			return false;
		case 5:
		case 6:
			if (sLane >= 0 && sLane < stage.laneNum)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Performs the cast for this skill's type and returns true when it went through. Most branches
	/// call setTimer only when the effect or creature was created, but still return true without
	/// it.
	/// </summary>
	public bool castSkill(Stage stage, int side, int sLane, int sOffset, int sSide)
	{
		if (timer != null && timer.getFrame() == 0)
		{
			return false;
		}
		switch (type)
		{
		case 7:
			if (sLane >= 0 && sOffset >= 0)
			{
				sOffset /= 20;
				sOffset = sOffset * 20 + 10;
				POS pos = stage.getPosInScreen(sLane, sOffset);
				Effect effect = stage.es.add(var1, pos.x + 18, pos.y, var2, mmr);
				if (effect != null)
				{
					// Encodes lane and cell into one target. For example, lane 2 at offset 130
					// gives (2 << 8) + 6 = 518.
					effect.target = (sLane << 8) + sOffset / 20;
					setTimer();
				}
				return true;
			}
			return false;
		case 0:
			if (sLane >= 0 && sLane < stage.laneNum)
			{
				Creature creature = stage.mobList.addMob(mmr, var1, sLane, side, level, m_nUpgrade);
				if (creature != null)
				{
					POS pos = stage.mobList.getPosInScreen(creature);
					stage.es.add(2, pos.x, pos.y, -1, null);
				}
				// The cooldown and the player's cast count advance even if addMob returned null.
				setTimer();
				if (side == Creature.PLAYER)
				{
					stage.castMobNum++;
				}
				return true;
			}
			return false;
		case 1:
			if (sLane >= 0 && sOffset >= 0 && sOffset < 220)
			{
				if (index != 47)
				{
					if (side == Creature.PLAYER && sOffset < 120)
					{
						return false;
					}
					if (side == Creature.ENEMY && sOffset > 100)
					{
						return false;
					}
				}
				sOffset /= 20;
				sOffset = sOffset * 20 + 10;
				for (int i = 0; i < stage.mobList.getMobNum(); i++)
				{
					Creature mob = stage.mobList.getMob(i);
					if (mob != null && mob.type != 0 && mob.posInLane == sOffset && mob.lane == sLane)
					{
						return false;
					}
				}
				Creature creature = stage.mobList.addMob(mmr, var1, sLane, side, level, m_nUpgrade);
				if (creature != null)
				{
					// addMob gives no position, so the snapped cell is set afterwards, before the
					// spawn effect is positioned from it.
					creature.posInLane = sOffset;
					POS pos = stage.mobList.getPosInScreen(creature);
					stage.es.add(2, pos.x, pos.y, -1, null);
					if (index == 47)
					{
						creature.side = 2;
					}
				}
				setTimer();
				return true;
			}
			return false;
		case 2:
		{
			Effect effect = null;
			if (sLane >= 0 && sLane < stage.laneNum)
			{
				int magicType = getMagicType(var1);
				if (magicType == 4)
				{
					if (sLane >= 0 && sLane < stage.laneNum)
					{
						effect = stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 150, stage.lane[sLane].pos.y + 100, getMagicValue(var1, level), mmr);
						if (effect != null)
						{
							// Each magic type stores a different target value: side - 1 for type
							// 4, side for type 5, the lane for type 3, and mob ID + 1 for
							// single-mob spells.
							effect.target = side - 1;
							setTimer();
						}
						return true;
					}
				}
				else if (magicType == 5)
				{
					if (sLane >= 0 && sLane < stage.laneNum)
					{
						effect = stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 150, stage.lane[sLane].pos.y + 100, getMagicValue(var1, level), mmr);
						if (effect != null)
						{
							effect.target = side;
							setTimer();
						}
						return true;
					}
				}
				else if (magicType == 3)
				{
					if (sLane >= 0 && sLane < stage.laneNum)
					{
						effect = stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x, stage.lane[sLane].pos.y, getMagicValue(var1, level), mmr);
						if (effect != null)
						{
							effect.target = sLane;
							setTimer();
						}
						return true;
					}
				}
				else
				{
					int mobIndex;
					if (magicType == 0)
					{
						mobIndex = stage.mobList.checkFirstMob(sLane, 1 - side, false);
					}
					else if (magicType == 1 || magicType == 2)
					{
						mobIndex = stage.mobList.checkFirstMob(sLane, side, true);
					}
					else
					{
						mobIndex = -1;
					}
					if (mobIndex >= 0)
					{
						Creature mob = stage.mobList.getMobID(mobIndex);
						if (magicType == 2)
						{
							if (mob.buff != null)
							{
								return false;
							}
							POS pos = stage.mobList.getPosInScreen(mob);
							// Type 2 acts directly on the mob. HP and MV are halved and the magic
							// value is added to maxAP; for example, HP 400 becomes 200.
							mob.HP /= 2;
							mob.maxAP += getMagicValue(var1, level);
							mob.MV /= 2;
							// A mob in state 0 gets a new timer at the halved MV. The frame is set
							// from its lane position, mirrored for the player as 220 - posInLane,
							// so movement resumes from where it stands.
							if (mob.state == 0)
							{
								mob.timer = new Timer(mob.MV);
								if (side == Creature.PLAYER)
								{
									mob.timer.setFrame(220 - mob.posInLane);
								}
								else
								{
									mob.timer.setFrame(mob.posInLane);
								}
							}
							// The looping buff motion also marks the mob, so IsCastSkill and
							// castSkill refuse to buff it again.
							mob.buff = new Motion("eff/6", false);
							mob.buff.setLoop(true);
							setTimer();
						}
						else
						{
							POS pos = stage.mobList.getPosInScreen(mob);
							effect = stage.es.add(getMagicMMRIndex(var1), pos.x, pos.y, getMagicValue(var1, level), mmr);
							if (effect != null)
							{
								effect.target = mob.ID + 1;
								setTimer();
							}
						}
						return true;
					}
				}
			}
			return false;
		}
		case 3:
		{
			Effect effect;
			// sSide -1 hits at the enemy base and any other negative value at the player base. The
			// effect target keeps the negative value.
			if (sSide < 0)
			{
				if (sSide == -1)
				{
					effect = stage.es.add(var1, stage.enemyPos.x, stage.enemyPos.y, var2, null);
				}
				else
				{
					effect = stage.es.add(var1, stage.playerPos.x, stage.playerPos.y, var2, null);
				}
				if (effect != null)
				{
					effect.target = sSide;
					setTimer();
				}
				return true;
			}
			if (sSide > 0 || (side == Creature.ENEMY && sSide == 0))
			{
				if (side == Creature.ENEMY)
				{
					stage.initRandLane();
					sSide = 0;
					for (int j = 0; j < stage.laneNum; j++)
					{
						sSide = stage.mobList.checkFirstMob(stage.getRandLane(), 1 - var3, true) + 1;
						if (sSide > 0)
						{
							break;
						}
					}
				}
				Creature mob = stage.mobList.getMobID(sSide - 1);
				if (mob != null)
				{
					POS pos = stage.mobList.getPosInScreen(mob);
					effect = stage.es.add(var1, pos.x, pos.y, var2, mmr);
					if (effect != null)
					{
						effect.target = sSide;
						// Skill 31 adds a second effect, 5, at the caster's own base with the
						// value negated and the target set to -side - 1.
						if (index == 31)
						{
							if (side == Creature.ENEMY)
							{
								effect = stage.es.add(5, stage.enemyPos.x, stage.enemyPos.y, -var2, null);
							}
							else
							{
								effect = stage.es.add(5, stage.playerPos.x, stage.playerPos.y, -var2, null);
							}
							if (effect != null)
							{
								effect.target = -side - 1;
							}
						}
						setTimer();
					}
					return true;
				}
			}
			return false;
		}
		case 4:
			if (sSide > 0 || side == Creature.ENEMY)
			{
				if (side == Creature.ENEMY)
				{
					stage.initRandLane();
					sSide = 0;
					for (int i = 0; i < stage.laneNum; i++)
					{
						sSide = stage.mobList.checkFirstMob(stage.getRandLane(), 1 - var3, true) + 1;
						if (sSide > 0)
						{
							break;
						}
					}
				}
				Creature mob = stage.mobList.getMobID(sSide - 1);
				if (mob != null && mob.buff == null)
				{
					if (mob.ability != null && mob.ability.type == 5)
					{
						return false;
					}
					// Once the checks pass, this type only starts the cooldown. Nothing is spawned
					// here.
					setTimer();
					return true;
				}
			}
			return false;
		case 5:
		case 6:
			if (sLane >= 0 && sLane < stage.laneNum)
			{
				// Skill 19 scatters one valued effect and nine zero-valued ones over a 540 by 180
				// area around the midpoint between the two bases.
				if (index == 19)
				{
					nAddXpos = 60;
					nAddYpos = 20;
					nAniCount = 0;
					Effect effect = stage.es.add(getMagicMMRIndex(var1), stage.playerPos.x + ((stage.enemyPos.x - stage.playerPos.x) >> 1) - 200 + MathEx.rand(0, 540), stage.playerPos.y + ((stage.enemyPos.y - stage.playerPos.y) >> 1) - 140 + MathEx.rand(0, 180), getMagicValue(var1, level), mmr);
					if (effect != null)
					{
						effect.target = side;
					}
					for (int k = 1; k < 10; k++)
					{
						if (effect == null)
						{
							continue;
						}
						// es.add may return null, which would throw when target is set. The
						// exception is swallowed, so only that extra effect is lost.
						try
						{
							stage.es.add(getMagicMMRIndex(var1), stage.playerPos.x + ((stage.enemyPos.x - stage.playerPos.x) >> 1) - 200 + MathEx.rand(0, 540), stage.playerPos.y + ((stage.enemyPos.y - stage.playerPos.y) >> 1) - 140 + MathEx.rand(0, 180), 0, mmr).target = side;
						}
						catch (System.NullReferenceException)
						{
						}
					}
				}
				else if (index == 18)
				{
					// Six copies step down the lane 80 or so pixels at a time with random vertical
					// jitter. Only the first gets the target, lane plus side shifted left 16 bits;
					// for example, lane 2, side 1 gives 65538.
					Effect effect = stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x + 40, stage.lane[sLane].pos.y + 40 + MathEx.rand(0, 50), getMagicValue(var1, level), mmr);
					if (effect != null)
					{
						stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 40, stage.lane[sLane].pos.y + 80 + MathEx.rand(0, 50), getMagicValue(var1, level), mmr);
						stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 120, stage.lane[sLane].pos.y + 120 + MathEx.rand(0, 50), getMagicValue(var1, level), mmr);
						stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 200, stage.lane[sLane].pos.y + 160 + MathEx.rand(0, 50), getMagicValue(var1, level), mmr);
						stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 280, stage.lane[sLane].pos.y + 200 + MathEx.rand(0, 50), getMagicValue(var1, level), mmr);
						stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 340, stage.lane[sLane].pos.y + 240 + MathEx.rand(0, 50), getMagicValue(var1, level), mmr);
						effect.target = sLane + (side << 16);
					}
				}
				else if (index == 17)
				{
					Effect effect = stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 176, stage.lane[sLane].pos.y + 90, getMagicValue(var1, level), mmr);
					if (effect != null)
					{
						effect.target = sLane + (side << 16);
					}
				}
				else if (index == 38)
				{
					Effect effect = stage.es.add(getMagicMMRIndex(var1), stage.playerPos.x + ((stage.enemyPos.x - stage.playerPos.x) >> 1) + 80, stage.playerPos.y + ((stage.enemyPos.y - stage.playerPos.y) >> 1) + 20, getMagicValue(var1, level), mmr);
					if (effect != null)
					{
						effect.target = side;
					}
				}
				else if (index == 42 || index == 48 || index == 49 || index == 60 || index == 40 || index == 41 || index == 43 || index == 44 || index == 45 || index == 46)
				{
					Ctrl.theSoundMgr.play(6);
					stage.playerStone[var2] += var3;
					stage.es.add(65545, 13 + var2 * 37, 15, -1, null);
				}
				else
				{
					Effect effect = stage.es.add(getMagicMMRIndex(var1), stage.lane[sLane].pos.x - 80, stage.lane[sLane].pos.y + 50, getMagicValue(var1, level), mmr);
					if (effect != null)
					{
						effect.target = sLane + (side << 16);
					}
				}
				// In this type, the cooldown starts whenever the lane is valid, even if es.add
				// returned null.
				setTimer();
				return true;
			}
			return false;
		default:
			return false;
		}
	}
}
