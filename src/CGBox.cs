/*
 * Runs the gold and gem gacha boxes. Create sorts heroes from the hero table into four rarity
 * pools and builds each box's item list from the item table, skipping hero items whose pool is
 * empty. GoldBox or GemBox then puts the box's items in random order, draws one by weight from
 * each item's Rate, and passes its ID to GetItem. GetItem either grants a shield, gold or gem
 * count, or calls GetNormal, GetRare, GetEpic or GetLegend to add a hero. After a hero grant,
 * Create runs again so the pools follow the player's hero data. Each draw deducts the box price
 * and saves locally and to the cloud.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CGBox : MonoBehaviour
{
	/// <summary>
	/// Last shuffled copies of the four pools, rebuilt on each draw by GetNormal, GetRare, GetEpic
	/// and GetLegend.
	/// </summary>
	private List<string> NormalList;
    private List<string> RareList;
    private List<string> EpicList;
    private List<string> LegendList;
    /// <summary>
    /// Item IDs eligible in the gold box, filled by Create from items whose Boxtype is 1.
    /// </summary>
    private List<int> GoldBoxItem = new List<int>();

	/// <summary>
	/// Item IDs eligible in the gem box, filled by Create from items whose Boxtype is 0.
	/// </summary>
	private List<int> GemBoxItem = new List<int>();

	/// <summary>
	/// Hero IDs, as strings, of Type 0 heroes that are unowned or owned below level 5; Rare, Epic
	/// and Legend hold Types 1, 2 and 3 by the same rule.
	/// </summary>
	private List<string> Normal = new List<string>();

	private List<string> Rare = new List<string>();

	private List<string> Epic = new List<string>();

	private List<string> Legend = new List<string>();

	/// <summary>
	/// Weight sum of the current gold draw, with each Rate scaled by 1000; reset at the start of
	/// every GoldBox.
	/// </summary>
	private int mGoldTotalPercent;

	/// <summary>
	/// Weight sum of the current gem draw, with each Rate scaled by 10; reset at the start of every
	/// GemBox.
	/// </summary>
	private int mGemTotalPercent;
    public Dictionary<int, int> mDIcTest = new Dictionary<int,int>();
	public CMainScene mpMainScene;
	/// <summary>
	/// 1 during a gold draw and 0 during a gem draw; sent as the Box parameter in every Gacha
	/// analytics event.
	/// </summary>
	private int mType;

    /// <summary>
    /// Returns true when the player's gem balance (tType 0) or gold balance (tType 1) covers the
    /// Price of box row 2001 or 2002; any other tType returns false. GoldBox and GemBox do not call
    /// this, so callers check before drawing.
    /// </summary>
    public bool PriceChk(int tType)
    {
        switch(tType)
        {
            case 0://Gem Box
                if (CPlayerDataMgr.GetInst().mPlayerSaveData.mGem >= (int)CTable_LoadMgr.GetInst().mpBoxDic[2001]["Price"])
                {
                    return true;
                }
                break;
            case 1://Gold Box
                if(CPlayerDataMgr.GetInst().mPlayerSaveData.mGold >= (int)CTable_LoadMgr.GetInst().mpBoxDic[2002]["Price"])
                {
                    return true;
                }
                break;
        }
        return false;
    }

	/// <summary>
	/// Clears every list before refilling, so calling it again rebuilds from current data instead
	/// of appending duplicates. The hero pass must run before the item pass because FirstBoxChk and
	/// HeroBoxChk read the pool counts.
	/// </summary>
	public void Create()
	{
		this.GoldBoxItem.Clear();
		this.GemBoxItem.Clear();
		this.Normal.Clear();
		this.Rare.Clear();
		this.Epic.Clear();
		this.Legend.Clear();
		foreach (KeyValuePair<int, Dictionary<string, object>> keyValuePair in CTable_LoadMgr.GetInst().mpHeroDic)
		{
			int num = (int)keyValuePair.Value["Type"];
			// The nested checks send Type 0, 1, 2 and 3 to Normal, Rare, Epic and Legend, and any
			// other Type adds the hero to no pool. Example: an owned Type 2 hero at mLevel 5 is
			// skipped, while at mLevel 4 it goes into Epic.
			if (num != 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num == 3)
						{
							if (CPlayerDataMgr.GetInst().mpHeroDic.ContainsKey(keyValuePair.Key))
							{
								if (CPlayerDataMgr.GetInst().mpHeroDic[keyValuePair.Key].mLevel < 5)
								{
									this.Legend.Add(keyValuePair.Key.ToString());
								}
							}
							else
							{
								this.Legend.Add(keyValuePair.Key.ToString());
							}
						}
					}
					else if (CPlayerDataMgr.GetInst().mpHeroDic.ContainsKey(keyValuePair.Key))
					{
						if (CPlayerDataMgr.GetInst().mpHeroDic[keyValuePair.Key].mLevel < 5)
						{
							this.Epic.Add(keyValuePair.Key.ToString());
						}
					}
					else
					{
						this.Epic.Add(keyValuePair.Key.ToString());
					}
				}
				else if (CPlayerDataMgr.GetInst().mpHeroDic.ContainsKey(keyValuePair.Key))
				{
					if (CPlayerDataMgr.GetInst().mpHeroDic[keyValuePair.Key].mLevel < 5)
					{
						this.Rare.Add(keyValuePair.Key.ToString());
					}
				}
				else
				{
					this.Rare.Add(keyValuePair.Key.ToString());
				}
			}
			else if (CPlayerDataMgr.GetInst().mpHeroDic.ContainsKey(keyValuePair.Key))
			{
				if (CPlayerDataMgr.GetInst().mpHeroDic[keyValuePair.Key].mLevel < 5)
				{
					this.Normal.Add(keyValuePair.Key.ToString());
				}
			}
			else
			{
				this.Normal.Add(keyValuePair.Key.ToString());
			}
		}
		foreach (KeyValuePair<int, Dictionary<string, object>> keyValuePair2 in CTable_LoadMgr.GetInst().mpItemDic)
		{
			// Before the first gold draw, FirstBoxChk admits only the hero items 1022 to 1029
			// whose pool is non-empty; afterwards, HeroBoxChk also admits every non-hero item.
			if ((int)keyValuePair2.Value["Boxtype"] == 1)
			{
				if (CPlayerDataMgr.GetInst().mPlayerSaveData.mIsFirstGacha)
				{
					if (this.HeroBoxChk(keyValuePair2.Key))
					{
						this.GoldBoxItem.Add(keyValuePair2.Key);
					}
				}
				else if (this.FirstBoxChk(keyValuePair2.Key))
				{
					this.GoldBoxItem.Add(keyValuePair2.Key);
				}
			}
			else if ((int)keyValuePair2.Value["Boxtype"] == 0 && this.HeroBoxChk(keyValuePair2.Key))
			{
				this.GemBoxItem.Add(keyValuePair2.Key);
			}
		}
	}

	/// <summary>
	/// Maps each pair of hero item IDs to its pool and passes only if that pool holds a hero; every
	/// other ID fails, which limits the first gold box to hero items.
	/// </summary>
	public bool FirstBoxChk(int _ID)
	{
		switch (_ID)
		{
		case 1022:
		case 1023:
			if (this.Normal.Count != 0)
			{
				return true;
			}
			return false;
		case 1024:
		case 1025:
			if (this.Rare.Count != 0)
			{
				return true;
			}
			return false;
		case 1026:
		case 1027:
			if (this.Epic.Count != 0)
			{
				return true;
			}
			return false;
		case 1028:
		case 1029:
			if (this.Legend.Count != 0)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Applies the same pool checks as FirstBoxChk, but IDs outside 1022 to 1029 pass, so resource
	/// items are never filtered out.
	/// </summary>
	public bool HeroBoxChk(int _ID)
	{
		switch (_ID)
		{
		case 1022:
		case 1023:
			if (this.Normal.Count != 0)
			{
				return true;
			}
			return false;
		case 1024:
		case 1025:
			if (this.Rare.Count != 0)
			{
				return true;
			}
			return false;
		case 1026:
		case 1027:
			if (this.Epic.Count != 0)
			{
				return true;
			}
			return false;
		case 1028:
		case 1029:
			if (this.Legend.Count != 0)
			{
				return true;
			}
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Setting mIsFirstGacha here does not change this draw, since GoldBoxItem was built by the
	/// last Create. The flag takes effect when Create runs next, which GetItem does after a hero
	/// grant.
	/// </summary>
	public void GoldBox()
	{
		if (!CPlayerDataMgr.GetInst().mPlayerSaveData.mIsFirstGacha)
		{
			CPlayerDataMgr.GetInst().mPlayerSaveData.mIsFirstGacha = true;
		}
		this.mType = 1;
		this.mGoldTotalPercent = 0;

		CEffectMgr.GetInst().Play(6);
		mpMainScene.mpMainUI.mpPopup.mpGachaPopup.Type = 1;

        int tValue;
        List<int> GoldList = new List<int>();

        bool tbIsSame = false;
        // Builds GoldList as a random ordering of GoldBoxItem: a repeated pick decrements i and
        // retries, so the loop ends once every item is added. The entries come from dictionary
        // keys and are therefore distinct, which lets the loop finish.
        for (int i = 0; i < GoldBoxItem.Count; i++)
        {
            int randomNum = Random.Range(0, GoldBoxItem.Count);
            tbIsSame = false;
            for (int j = 0; j < GoldList.Count; j++)
            { 
                if(GoldList[j] == GoldBoxItem[randomNum])
                {
                    tbIsSame = true;
                    break;
                }
            }
            if(tbIsSame == true)
            {
                i--;
                continue;
            }

            GoldList.Add(GoldBoxItem[randomNum]);
            // GoldList[i] is the item just added, because the list grows by one per kept pass.
            // Whole Rates are scaled with integer math, and others are scaled as float and then
            // truncated: Rate 2 gives 2000, and Rate 0.5 gives 500.
            if (int.TryParse(CTable_LoadMgr.GetInst().mpItemDic[GoldList[i]]["Rate"].ToString(), out tValue) == true)
            {
                mGoldTotalPercent += (int)CTable_LoadMgr.GetInst().mpItemDic[GoldList[i]]["Rate"] * 1000;
            }
            else
            {
                float temp = (float)CTable_LoadMgr.GetInst().mpItemDic[GoldList[i]]["Rate"] * 1000;
                mGoldTotalPercent += (int)temp;
            }
        }

            // Rolls a number from 1 to the total inclusive and walks the cumulative sum until it
            // reaches the roll, so each item wins in proportion to its scaled Rate whatever the
            // order. Example: weights 1000 then 500 give a total of 1500, and a roll of 1200
            // passes the first (1000) and lands on the second (1500).
            int RandomPercent = UnityEngine.Random.Range(1, mGoldTotalPercent + 1);
            int tPercent = 0;
            for (int i = 0; i < GoldList.Count; i++)
            {
                // Must scale exactly as the summing loop above does, or the cumulative sum would
                // not end at the total and the last item could be missed.
                if (int.TryParse(CTable_LoadMgr.GetInst().mpItemDic[GoldList[i]]["Rate"].ToString(), out tValue) == true)
                {
                    tPercent += (int)CTable_LoadMgr.GetInst().mpItemDic[GoldList[i]]["Rate"] * 1000;
                }
                else
                {
                    float temp = (float)CTable_LoadMgr.GetInst().mpItemDic[GoldList[i]]["Rate"] * 1000;
                    tPercent += (int)temp;
                }
                if (RandomPercent <= tPercent)
                {
                    GetItem(GoldList[i]);
                    break;
                }
            }

        // The price is deducted after the draw whether or not an item was granted; with an empty
        // GoldBoxItem, the walk finds nothing.
        CPlayerDataMgr.GetInst().mPlayerSaveData.mGold -= (int)CTable_LoadMgr.GetInst().mpBoxDic[2002]["Price"];

        // Saves locally, then sends the same save data as JSON to CloudSave.
        CPlayerDataMgr.GetInst().Player_Save();

        CloudSave.Instance.SaveToCloud(JsonUtility.ToJson(CPlayerDataMgr.GetInst().mPlayerSaveData));
    }

	/// <summary>
	/// Mirrors GoldBox with Boxtype 0 items, price row 2001, effect 7 and a Rate scale of 10
	/// instead of 1000, and leaves mIsFirstGacha unchanged.
	/// </summary>
	public void GemBox()
	{
		this.mType = 0;
		this.mGemTotalPercent = 0;
		CEffectMgr.GetInst().Play(7);
		mpMainScene.mpMainUI.mpPopup.mpGachaPopup.Type = 0;

        int tValue;
        List<int> GemList = new List<int>();
        bool tbIsSame = false;
        for (int i = 0; i < GemBoxItem.Count; i++)
        {
            int randomNum = Random.Range(0, GemBoxItem.Count);
            tbIsSame = false;
            for (int j = 0; j < GemList.Count; j++)
            {
                if (GemList[j] == GemBoxItem[randomNum])
                {
                    tbIsSame = true;
                    break;
                }
            }
            if (tbIsSame == true)
            {
                i--;
                continue;
            }

            GemList.Add(GemBoxItem[randomNum]);
            if (int.TryParse(CTable_LoadMgr.GetInst().mpItemDic[GemList[i]]["Rate"].ToString(), out tValue) == true)
            {
                // Example: Rate 2 gives 20 and Rate 0.5 gives 5, while a Rate below 0.1 truncates
                // to 0 and that item is never drawn.
                mGemTotalPercent += (int)CTable_LoadMgr.GetInst().mpItemDic[GemList[i]]["Rate"] * 10;
            }
            else
            {
                float temp = (float)CTable_LoadMgr.GetInst().mpItemDic[GemList[i]]["Rate"] * 10;
                mGemTotalPercent += (int)temp;
            }
        }
        // Runs the same cumulative walk as GoldBox over the weights scaled by 10.
        int RandomPercent = UnityEngine.Random.Range(1, mGemTotalPercent + 1);
        int tPercent = 0;
        for (int i = 0; i < GemList.Count; i++)
        {
            if (int.TryParse(CTable_LoadMgr.GetInst().mpItemDic[GemList[i]]["Rate"].ToString(), out tValue) == true)
            {
                tPercent += (int)CTable_LoadMgr.GetInst().mpItemDic[GemList[i]]["Rate"] * 10;
            }
            else
            {
                float temp = (float)CTable_LoadMgr.GetInst().mpItemDic[GemList[i]]["Rate"] * 10;
                tPercent += (int)temp;
            }
            if (RandomPercent <= tPercent)
            {
                GetItem(GemList[i]);
                break;
            }
        }

        CPlayerDataMgr.GetInst().mPlayerSaveData.mGem -= (int)CTable_LoadMgr.GetInst().mpBoxDic[2001]["Price"];

        CPlayerDataMgr.GetInst().Player_Save();

        CloudSave.Instance.SaveToCloud(JsonUtility.ToJson(CPlayerDataMgr.GetInst().mPlayerSaveData));
    }

	/// <summary>
	/// IDs 1001 to 1008 add Count to mShield, 1009 to 1014 add it to mGold, and 1015 to 1021 add it
	/// to mGem; each of these logs a Gacha event and opens popup 2 with SetItem(false). Hero IDs
	/// 1022 to 1029 go to the matching pool method, which does its own logging and popup, and
	/// unknown IDs do nothing.
	/// </summary>
	public void GetItem(int tID)
	{
		switch (tID)
		{
		case 1001:
		case 1002:
		case 1003:
		case 1004:
		case 1005:
		case 1006:
		case 1007:
		case 1008:
			// Day and Time come from the local device clock, formatted as yyyy-MM-dd and HH:mm:ss.
			Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                            new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                            new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                            new Firebase.Analytics.Parameter("Box", mType),
                            new Firebase.Analytics.Parameter("Get", tID),
                            new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                            new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
			CPlayerDataMgr.GetInst().mPlayerSaveData.mItemData.mShield += (int)CTable_LoadMgr.GetInst().mpItemDic[tID]["Count"];
			mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
			mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(false, tID);
			return;
		case 1009:
		case 1010:
		case 1011:
		case 1012:
		case 1013:
		case 1014:
			Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                            new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                            new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                            new Firebase.Analytics.Parameter("Box", mType),
                            new Firebase.Analytics.Parameter("Get", tID),
                            new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                            new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
			CPlayerDataMgr.GetInst().mPlayerSaveData.mGold += (int)CTable_LoadMgr.GetInst().mpItemDic[tID]["Count"];
			mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
			mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(false, tID);
			return;
		case 1015:
		case 1016:
		case 1017:
		case 1018:
		case 1019:
		case 1020:
		case 1021:
			Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                            new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                            new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                            new Firebase.Analytics.Parameter("Box", mType),
                            new Firebase.Analytics.Parameter("Get", tID),
                            new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                            new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
			CPlayerDataMgr.GetInst().mPlayerSaveData.mGem += (int)CTable_LoadMgr.GetInst().mpItemDic[tID]["Count"];
			mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
			mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(false, tID);
			return;
		case 1022:
		case 1023:
			GetNormal();
			// Rebuilds the pools and box lists so the granted hero is reclassified against
			// CPlayerDataMgr's hero data before the next draw.
			Create();
			return;
		case 1024:
		case 1025:
			GetRare();
			Create();
			return;
		case 1026:
		case 1027:
			GetEpic();
			Create();
			return;
		case 1028:
		case 1029:
			GetLegend();
			Create();
			break;
		default:
			return;
		}
	}

    /// <summary>
    /// Returns a new list holding the source entries in random order and leaves the source as is.
    /// Each pass moves one random entry across, so a 3-entry list takes exactly 3 passes.
    /// </summary>
    public List<string> Shuffle(List<string> source)
    {
        List<string> Temp_list = new List<string>(source);
        List<string> result = new List<string>();

        int rand = 0;
        while (0 < Temp_list.Count)
        {
            rand = UnityEngine.Random.Range(0, Temp_list.Count);
            result.Add(Temp_list[rand]);
            // Remove drops the first equal string, which has the same value, so duplicates still
            // come out once each.
            Temp_list.Remove(Temp_list[rand]);
        }
        return result;
    }

	/// <summary>
	/// Picks one hero from Normal and grants it through AddHero. Rand indexes NormalList, so Normal
	/// must not be empty; Create's filtering only lets items 1022 and 1023 into a box while Normal
	/// has heroes.
	/// </summary>
	public void GetNormal()
	{
        NormalList = Shuffle(Normal);
        int Rand = UnityEngine.Random.Range(0, NormalList.Count);
        
		// When AddHero returns true, the character-select tab for the hero's Type is flagged and
		// refreshed and New_Hero(0) is shown. Otherwise New_Hero(1) is shown, and if the hero is
		// the selected character, the ball's character is re-initialized.
		if (CPlayerDataMgr.GetInst().AddHero(int.Parse(NormalList[Rand])))
		{
			mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.SetNotice(true, (int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(NormalList[Rand])]["Type"]);
			mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.mpTab[(int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(NormalList[Rand])]["Type"]].Change_info(int.Parse(NormalList[Rand]));
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(0);
		}
		else
		{
            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum == int.Parse(NormalList[Rand]))
			{
				mpMainScene.mpInGame.mpBall.Char_Init();
			}
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(1);
		}

		// Logs the hero ID string as Get, whereas GetItem logs the item ID.
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                            new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                            new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                            new Firebase.Analytics.Parameter("Box", mType),
                            new Firebase.Analytics.Parameter("Get", NormalList[Rand]),
                            new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                            new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
		mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
		mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
        // SetItem(true) marks the popup entry as a hero and passes the hero ID instead of an item
        // ID.
        mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(true, int.Parse(NormalList[Rand]));
	}

    /// <summary>
    /// Works like GetNormal but draws from Rare, so Rare must not be empty.
    /// </summary>
    public void GetRare()
    {
        RareList = Shuffle(Rare);
        int Rand = UnityEngine.Random.Range(0, RareList.Count);

        if (CPlayerDataMgr.GetInst().AddHero(int.Parse(RareList[Rand])))
        {
            mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.SetNotice(true, (int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(RareList[Rand])]["Type"]);
            mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.mpTab[(int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(RareList[Rand])]["Type"]].Change_info(int.Parse(RareList[Rand]));
            mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(0);
        }
        else
        {
            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum == int.Parse(RareList[Rand]))
            {
                mpMainScene.mpInGame.mpBall.Char_Init();
            }
            mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(1);
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                            new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                            new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                            new Firebase.Analytics.Parameter("Box", mType),
                            new Firebase.Analytics.Parameter("Get", RareList[Rand]),
                            new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                            new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
        mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
        mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
        mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(true, int.Parse(RareList[Rand]));
    }

    /// <summary>
    /// Works like GetNormal but draws from Epic, so Epic must not be empty.
    /// </summary>
    public void GetEpic()
    {
        EpicList = Shuffle(Epic);
        int Rand = UnityEngine.Random.Range(0, EpicList.Count);

        if (CPlayerDataMgr.GetInst().AddHero(int.Parse(EpicList[Rand])))
        {
            mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.SetNotice(true, (int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(EpicList[Rand])]["Type"]);
            mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.mpTab[(int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(EpicList[Rand])]["Type"]].Change_info(int.Parse(EpicList[Rand]));
            mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(0);
        }
        else
        {
            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum == int.Parse(EpicList[Rand]))
            {
                mpMainScene.mpInGame.mpBall.Char_Init();
            }
            mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(1);
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                            new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                            new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                            new Firebase.Analytics.Parameter("Box", mType),
                            new Firebase.Analytics.Parameter("Get", EpicList[Rand]),
                            new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                            new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
        mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
        mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
        mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(true, int.Parse(EpicList[Rand]));
    }

	/// <summary>
	/// Works like GetNormal but draws from Legend, so Legend must not be empty.
	/// </summary>
	public void GetLegend()
	{
        LegendList = Shuffle(Legend);
        int Rand = UnityEngine.Random.Range(0, LegendList.Count);
        
		if (CPlayerDataMgr.GetInst().AddHero(int.Parse(LegendList[Rand])))
		{
			mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.SetNotice(true, (int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(LegendList[Rand])]["Type"]);
			mpMainScene.mpMainUI.mpMiddleUI.mpCharSelect.mpTab[(int)CTable_LoadMgr.GetInst().mpHeroDic[int.Parse(LegendList[Rand])]["Type"]].Change_info(int.Parse(LegendList[Rand]));
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(0);
		}
		else
		{
            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum == int.Parse(LegendList[Rand]))
			{
				mpMainScene.mpInGame.mpBall.Char_Init();
			}
			mpMainScene.mpMainUI.mpPopup.mpGachaPopup.New_Hero(1);
		}
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Gacha",
                           new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                           new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                           new Firebase.Analytics.Parameter("Box", mType),
                           new Firebase.Analytics.Parameter("Get", LegendList[Rand]),
                           new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                           new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));
		mpMainScene.mpMainUI.mpPopup.Popup_Open(2);
		mpMainScene.mpMainUI.mpPopup.mpBackGround[1].SetActive(true);
        mpMainScene.mpMainUI.mpPopup.mpGachaPopup.SetItem(true, int.Parse(LegendList[Rand]));
	}
}
