/*
 * Checks CSVReader and AES against the shipped data files. Cells come back as int, float or
 * string. Stage rows are grouped into 30-row stages in file order. AES output differs on each call
 * yet still decrypts back.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class DataTests
{
	[Fact]
	public void CsvValuesAreTypedIntThenFloatThenString()
	{
		Dictionary<int, Dictionary<string, object>> heroes = CSVReader.Dic_Read("Data/Hero/Hero");
		// Price is compared with a boxed int, so a whole-number cell must come back as int, not as
		// float or string.
		Assert.Equal(2000, heroes[3]["Price"]);
		Assert.Equal(10.5f, heroes[3]["JumpPower"]);
		Assert.Equal("icon_char_01", CSVReader.Dic_Read("Data/ImgAsset/ImgAsset")[6001]["FileName"]);
	}

	[Fact]
	public void StageRowsAreGroupedByStageInOrder()
	{
		List<Dictionary<string, object>> rows = CSVReader.Read("Data/Stage/level0");
		Dictionary<int, List<Dictionary<string, object>>> stages = CSVReader.Read3(rows);
		Assert.Equal(30, stages[1].Count);
		Assert.Same(rows[0], stages[1][0]);
		Assert.Same(rows[30], stages[2][0]);
		// Every stage holds exactly 30 rows, so the row count is the stage count times 30.
		Assert.Equal(rows.Count, stages.Count * 30);
	}

	[Fact]
	public void AesRoundTripsAndRefusesTextItDidNotMake()
	{
		string secret = AES.Encrypt("{\"mGold\":5}", "key");
		Assert.NotEqual(secret, AES.Encrypt("{\"mGold\":5}", "key"));
		Assert.Equal("{\"mGold\":5}", AES.Decrypt(secret, "key"));
		Assert.ThrowsAny<Exception>(() => AES.Decrypt("{\"mGold\":5}", "key"));
		Assert.ThrowsAny<Exception>(() => AES.Decrypt("", "key"));
	}
}
