using System;
using System.Collections.Generic;

// Token: 0x0200000F RID: 15
public class CTable_LoadMgr
{
	// Token: 0x0600006A RID: 106 RVA: 0x000039F7 File Offset: 0x00001BF7
	public void Create()
	{
		this.mpHeroDic = CSVReader.Dic_Read("Data/Hero/Hero");
		this.mpBoxDic = CSVReader.Dic_Read("Data/Box/Box");
		this.mpItemDic = CSVReader.Dic_Read("Data/Item/Item");
		this.mpImgAssetDic = CSVReader.Dic_Read("Data/ImgAsset/ImgAsset");
		this.mpModelingDic = CSVReader.Dic_Read("Data/modeling/modeling");
		this.mpStoreDic = CSVReader.Dic_Read("Data/Store/Store");
		this.mpStringDic = CSVReader.Dic_Read("Data/String/String");
		this.mpEffectDic = CSVReader.Dic_Read("Data/Effect/Effect");
	}

	// Token: 0x0600006B RID: 107 RVA: 0x00003A89 File Offset: 0x00001C89
	public static CTable_LoadMgr GetInst()
	{
		if (CTable_LoadMgr.mpInstance == null)
		{
			CTable_LoadMgr.mpInstance = new CTable_LoadMgr();
		}
		return CTable_LoadMgr.mpInstance;
	}

	// Token: 0x04000054 RID: 84
	private static CTable_LoadMgr mpInstance = null;

	// Token: 0x04000055 RID: 85
	public Dictionary<int, Dictionary<string, object>> mpHeroDic;

	// Token: 0x04000056 RID: 86
	public Dictionary<int, Dictionary<string, object>> mpBoxDic;

	// Token: 0x04000057 RID: 87
	public Dictionary<int, Dictionary<string, object>> mpItemDic;

	// Token: 0x04000058 RID: 88
	public Dictionary<int, Dictionary<string, object>> mpImgAssetDic;

	// Token: 0x04000059 RID: 89
	public Dictionary<int, Dictionary<string, object>> mpModelingDic;

	// Token: 0x0400005A RID: 90
	public Dictionary<int, Dictionary<string, object>> mpStoreDic;

	// Token: 0x0400005B RID: 91
	public Dictionary<int, Dictionary<string, object>> mpStringDic;

	// Token: 0x0400005C RID: 92
	public Dictionary<int, Dictionary<string, object>> mpEffectDic;

	public enum E_Type
	{
		Move = 2,
		Jump = 3,
		MoveJump = 4,
		Ufo = 5
	}

	public enum E_Language
	{
		EN,
		KOR
	}
}
