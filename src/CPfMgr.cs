/*
 * Holds one shared set of prefabs and assets loaded from Unity's Resources folder, so other code
 * can read them through GetInst() and instantiate copies. GetInst creates the instance on first
 * use, and Create fills the public fields in one pass; until Create runs, those fields are null.
 * Create reads the effect table from CTable_LoadMgr, so that table's Create has to run first.
 * Resources.Load returns null for a path it cannot find, so a missing asset shows up later as a
 * null field rather than as an error here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000003 RID: 3
public class CPfMgr
{
	// Token: 0x06000018 RID: 24 RVA: 0x00002358 File Offset: 0x00000558
	private CPfMgr()
	{
		// Clears the static field during construction; GetInst assigns the new object right after,
		// so the instance it hands out is the one just built.
		CPfMgr.mpInstance = null;
	}

	// Token: 0x06000019 RID: 25 RVA: 0x00002366 File Offset: 0x00000566
	public static CPfMgr GetInst()
	{
		// Lazy creation: the first caller builds the instance and later calls return that same
		// object.
		if (CPfMgr.mpInstance == null)
		{
			CPfMgr.mpInstance = new CPfMgr();
		}
		return CPfMgr.mpInstance;
	}

	// Token: 0x0600001A RID: 26 RVA: 0x00002380 File Offset: 0x00000580
	public void Create()
	{
		// Paths are relative to a Resources folder and leave out the file extension; each Load<T>
		// returns the asset as T, or null if no asset of that type is at the path.
		this.PFMainUI = Resources.Load<CMainUI>("Prefabs/UISecne/instMainUI");
		this.mpInGame = Resources.Load<CInGame>("Prefabs/MainScene/instInGame");
		this.mpGBox = Resources.Load<CGBox>("Prefabs/MainScene/GBox");
		this.mpEffectBundle = Resources.Load<CAudioBundle>("Prefabs/MainScene/instEffectBundle");
		// Three number-popup effects, indexed 0 to 2 for fx_font_2, fx_font_4 and fx_font_8 in
		// that order.
		this.mpFont = new CFX[3];
		this.mpFont[0] = Resources.Load<CFX>("Prefabs/FX/fx_font_2");
		this.mpFont[1] = Resources.Load<CFX>("Prefabs/FX/fx_font_4");
		this.mpFont[2] = Resources.Load<CFX>("Prefabs/FX/fx_font_8");
		this.mpPFChar = Resources.Load<CBall>("Prefabs/Characters/Char");
		// Character prefabs are keyed 1 through 34, matching the two-digit file suffix; there is
		// no key 0, so a lookup with 0 or with anything above 34 throws KeyNotFoundException.
		this.mpCharatcters = new Dictionary<int, CCharacter_info>();
		this.mpCharatcters[1] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_01");
		this.mpCharatcters[2] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_02");
		this.mpCharatcters[3] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_03");
		this.mpCharatcters[4] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_04");
		this.mpCharatcters[5] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_05");
		this.mpCharatcters[6] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_06");
		this.mpCharatcters[7] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_07");
		this.mpCharatcters[8] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_08");
		this.mpCharatcters[9] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_09");
		this.mpCharatcters[10] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_10");
		this.mpCharatcters[11] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_11");
		this.mpCharatcters[12] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_12");
		this.mpCharatcters[13] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_13");
		this.mpCharatcters[14] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_14");
		this.mpCharatcters[15] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_15");
		this.mpCharatcters[16] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_16");
		this.mpCharatcters[17] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_17");
		this.mpCharatcters[18] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_18");
		this.mpCharatcters[19] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_19");
		this.mpCharatcters[20] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_20");
		this.mpCharatcters[21] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_21");
		this.mpCharatcters[22] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_22");
		this.mpCharatcters[23] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_23");
		this.mpCharatcters[24] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_24");
		this.mpCharatcters[25] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_25");
		this.mpCharatcters[26] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_26");
		this.mpCharatcters[27] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_27");
		this.mpCharatcters[28] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_28");
		this.mpCharatcters[29] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_29");
		this.mpCharatcters[30] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_30");
		this.mpCharatcters[31] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_31");
		this.mpCharatcters[32] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_32");
		this.mpCharatcters[33] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_33");
		this.mpCharatcters[34] = Resources.Load<CCharacter_info>("Prefabs/Characters/Character_34");
		// Seven block prefabs: index 0 holds circle_Last and indices 1 to 6 hold circle_01 to
		// circle_06, so a numbered block's index equals its file number.
		this.mpPFCircleObj = new CCircle[7];
		this.mpPFCircleObj[0] = Resources.Load<CCircle>("Prefabs/Block/circle_Last");
		this.mpPFCircleObj[1] = Resources.Load<CCircle>("Prefabs/Block/circle_01");
		this.mpPFCircleObj[2] = Resources.Load<CCircle>("Prefabs/Block/circle_02");
		this.mpPFCircleObj[3] = Resources.Load<CCircle>("Prefabs/Block/circle_03");
		this.mpPFCircleObj[4] = Resources.Load<CCircle>("Prefabs/Block/circle_04");
		this.mpPFCircleObj[5] = Resources.Load<CCircle>("Prefabs/Block/circle_05");
		this.mpPFCircleObj[6] = Resources.Load<CCircle>("Prefabs/Block/circle_06");
		// Two character effects: index 0 is fx_fever and index 1 is fx_mesh_touch.
		this.mpPFChar_Fx = new GameObject[2];
		this.mpPFChar_Fx[0] = Resources.Load<GameObject>("Prefabs/FX/fx_fever");
		this.mpPFChar_Fx[1] = Resources.Load<GameObject>("Prefabs/FX/fx_mesh_touch");
		// Two block effects: index 0 is fx_clear_cylinder_01 and index 1 is fx_firework.
		this.mpPFCircle_Fx = new GameObject[2];
		this.mpPFCircle_Fx[0] = Resources.Load<GameObject>("Prefabs/FX/fx_clear_cylinder_01");
		this.mpPFCircle_Fx[1] = Resources.Load<GameObject>("Prefabs/FX/fx_firework");
		this.Explosion = Resources.Load<CFX>("Prefabs/FX/block_explosion");
		this.mpChar_die_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_die");
		// Touch effects are keyed by the effect table's row ID and loaded from Prefabs/FX/ plus
		// that row's FileName value.
		this.mpTouch_Fx = new Dictionary<int, GameObject>();
		int i;
		// The outer loop repeats the full pass over the table once per row, and each pass writes
		// the same keys, so the final map equals a single pass; with 3 rows, for example,
		// Resources.Load runs 9 times for 3 keys. If CTable_LoadMgr.Create has not run,
		// mpEffectDic is null and this line throws.
		for (i = 0; i < CTable_LoadMgr.GetInst().mpEffectDic.Count; i++)
		{
			foreach (KeyValuePair<int, Dictionary<string, object>> keyValuePair in CTable_LoadMgr.GetInst().mpEffectDic)
			{
				// Rows whose FileName entry is null get no key; a row that has no FileName column
				// at all makes the indexer throw KeyNotFoundException.
				if (keyValuePair.Value["FileName"] != null)
				{
					// The concatenation calls ToString on the object value, so the path is
					// Prefabs/FX/ followed by the file name text.
					this.mpTouch_Fx[keyValuePair.Key] = Resources.Load<GameObject>("Prefabs/FX/" + keyValuePair.Value["FileName"]);
				}
			}
		}
		// Popup prefabs are loaded by their script component type, so callers can instantiate the
		// component directly and reach its fields.
		this.mpPFPopup = Resources.Load<CPopup>("Prefabs/Popup/Popup");
		this.mpPFShopPopup = Resources.Load<CShopPopup>("Prefabs/Popup/ShopPopup");
		this.mpSettingPopup = Resources.Load<CSettingPopup>("Prefabs/Popup/SettingPopup");
		this.mpGachaPopup = Resources.Load<CGachaPopup>("Prefabs/Popup/GachaPopup");
		this.mpNoticePopup = Resources.Load<CNoticePopup>("Prefabs/Popup/NoticePopup");
		this.mpExitPopup = Resources.Load<CExitPopup>("Prefabs/Popup/ExitPopup");
		this.mpExchangePopup = Resources.Load<CExchangePopup>("Prefabs/Popup/ExchangePopup");
		this.mpGetPopup = Resources.Load<CGetPopup>("Prefabs/Popup/GetPopup");
		this.mpGachaSelectPopup = Resources.Load<GachaSelectPopup>("Prefabs/Popup/GachaSelectPopup");
		// Loaded as a plain GameObject rather than a script component, so callers fetch any
		// component themselves after instantiating.
		this.mpBoosterItem = Resources.Load<GameObject>("Prefabs/Item/BoosterItem");
		this.mpPFShop_Character = Resources.Load<CCharacter_info>("Prefabs/Characters/Shop_Character");
		this.mpshield_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_shield");
		this.mpshield_end_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_shield_end");
		this.mpCombo_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_combo");
		this.mpfeverLevel_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_fever_level");
		this.mpfeverLevelUp_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_fever_level_up");
		this.mpBooster_Fx = Resources.Load<GameObject>("Prefabs/FX/fx_driller_booster");
		this.mpGachaBox_01_fx = Resources.Load<GameObject>("Prefabs/FX/fx_GachaBox_01");
		this.mpGachaBox_02_fx = Resources.Load<GameObject>("Prefabs/FX/fx_GachaBox_02");
		this.mpPFScore = Resources.Load<CPFScore>("Prefabs/PFScore");
		this.mpTutorial_fx = Resources.Load<GameObject>("Prefabs/FX/fx_tutorial");
		this.mpNew_Hero = Resources.Load<GameObject>("Prefabs/UISecne/New_Hero");
	}

	// Token: 0x0400001C RID: 28
	private static CPfMgr mpInstance = null;

	// Token: 0x0400001D RID: 29
	public CMainUI PFMainUI;

	// Token: 0x0400001E RID: 30
	public CCircle[] mpPFCircleObj;

	// Token: 0x0400001F RID: 31
	public GameObject[] mpPFChar_Fx;

	// Token: 0x04000020 RID: 32
	public GameObject[] mpPFCircle_Fx;

	// Token: 0x04000021 RID: 33
	public CBall mpPFChar;

	// Token: 0x04000022 RID: 34
	public CPopup mpPFPopup;

	// Token: 0x04000023 RID: 35
	public CShopPopup mpPFShopPopup;

	// Token: 0x04000024 RID: 36
	public CSettingPopup mpSettingPopup;

	// Token: 0x04000025 RID: 37
	public CGachaPopup mpGachaPopup;

	// Token: 0x04000026 RID: 38
	public CNoticePopup mpNoticePopup;

	// Token: 0x04000027 RID: 39
	public CExitPopup mpExitPopup;

	// Token: 0x04000028 RID: 40
	public CExchangePopup mpExchangePopup;

	// Token: 0x04000029 RID: 41
	public CGetPopup mpGetPopup;

	// Token: 0x0400002A RID: 42
	public GachaSelectPopup mpGachaSelectPopup;

	// Token: 0x0400002B RID: 43
	public CFX[] mpFont;

	// Token: 0x0400002C RID: 44
	public Dictionary<int, CCharacter_info> mpCharatcters;

	// Token: 0x0400002D RID: 45
	public GameObject mpChar_die_Fx;

	// Token: 0x0400002E RID: 46
	public Dictionary<int, GameObject> mpTouch_Fx;

	// Token: 0x0400002F RID: 47
	public GameObject mpBoosterItem;

	// Token: 0x04000030 RID: 48
	public CCharacter_info mpPFShop_Character;

	// Token: 0x04000031 RID: 49
	public GameObject mpshield_Fx;

	// Token: 0x04000032 RID: 50
	public GameObject mpshield_end_Fx;

	// Token: 0x04000033 RID: 51
	public GameObject mpCombo_Fx;

	// Token: 0x04000034 RID: 52
	public GameObject mpfeverLevel_Fx;

	// Token: 0x04000035 RID: 53
	public GameObject mpfeverLevelUp_Fx;

	// Token: 0x04000036 RID: 54
	public GameObject mpBooster_Fx;

	// Token: 0x04000037 RID: 55
	public GameObject mpGachaBox_01_fx;

	// Token: 0x04000038 RID: 56
	public GameObject mpGachaBox_02_fx;

	// Token: 0x04000039 RID: 57
	public CFX Explosion;

	// Token: 0x0400003A RID: 58
	public CPFScore mpPFScore;

	// Token: 0x0400003B RID: 59
	public GameObject mpTutorial_fx;

	// Token: 0x0400003C RID: 60
	public CInGame mpInGame;

	// Token: 0x0400003D RID: 61
	public CGBox mpGBox;

	// Token: 0x0400003E RID: 62
	public CAudioBundle mpEffectBundle;

	// Token: 0x0400003F RID: 63
	public GameObject mpNew_Hero;
}
