/*
 * Handles prop firing and the end-of-move effects on a board of numbered cells. Rows step by cols
 * and each row wraps left to right. It picks the cells a fired prop clears, lays out a level's
 * starting colours and prop spots, and animates cubes flying outward, then dropping or vanishing.
 * PropIsCanRelease chooses a ready prop and calls SearchDestroyRangeOnProp, which fills the
 * same-colour dictionary that ShowPullCubeEffect reads. The pull steps share the timers
 * pullCubeStartTime and pullCubeVolatileTime. Each call measures time since the previous call, so
 * InitPullCubeData or InitPassLevelPullCube must run first, then PullCube or PassLevelPullCube
 * repeatedly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public partial class CubeService : CubeDB
{
	/// <summary>
	/// Searches the destroy range on prop.根据道具类型判断是否有需要消除的方块
	/// </summary>
	/// <returns><c>true</c>, if destroy range on prop was searched, <c>false</c> otherwise.</returns>
	/// <param name="cubeNameNum">Cube name number.</param>
	/// <param name="type">Type.</param>
	public bool SearchDestroyRangeOnProp(int cubeNameNum, int type)
	{
		// result becomes true once any cell is queued, and it alone decides whether the prop use
		// is recorded and saved.
		bool result = false;
		CubeInfo cubeinfo = null;
		switch (type)
		{

			// Type 1 queues only the given cell, without checking its type or destroyFlag.
			case 1:
			
				cubeinfo = GetCubeInfoFromAllCube(cubeNameNum);
			
				if (cubeinfo != null)
				{
					AddToSameOfColorCubeDic(cubeNameNum, cubeinfo);
				
					result = true;
				}
				break;
			
		// Type 2 clears the 3x3 block centred on the cell, the cell itself included as cube_5.
		case 2:						//九个方块

			int col = Tools.GetCol(cubeNameNum);

			// The nine numbers form three columns of three: cube_1..3 left, cube_4..6 centre,
			// cube_7..9 right, each running from n - cols through n + cols.
			int cube_1 = -1;
			int cube_2 = -1;
			int cube_3 = -1;


			int cube_4 = -1;
			int cube_5 = -1;
			int cube_6 = -1;


			int cube_7 = -1;
			int cube_8 = -1;
			int cube_9 = -1;

			// The row wraps here. On the last column the right neighbour is n + 1 - cols. With
			// cols 8 and n 24, cube_7..9 become 9, 17 and 25.
			if (col == CubeConst.cols)
			{
				cube_1 = cubeNameNum -1 - CubeConst.cols;
				cube_2 = cube_1 + CubeConst.cols;
				cube_3 = cube_2 + CubeConst.cols;

				cube_4 = cubeNameNum - CubeConst.cols;
				cube_5 = cube_4 + CubeConst.cols;
				cube_6 = cube_5 + CubeConst.cols;

				cube_7 = cubeNameNum - CubeConst.cols + 1 - CubeConst.cols;
				cube_8 = cube_7 + CubeConst.cols;
				cube_9 = cube_8 + CubeConst.cols;
			}
			else if (col == 1)
			{
				// On column 1 the left neighbour wraps to n + cols - 1. With cols 8 and n 17,
				// cube_1..3 become 16, 24 and 32.
				cube_1 = cubeNameNum + CubeConst.cols - 1 - CubeConst.cols;
				cube_2 = cube_1 + CubeConst.cols;
				cube_3 = cube_2 + CubeConst.cols;
				
				cube_4 = cubeNameNum - CubeConst.cols;
				cube_5 = cube_4 + CubeConst.cols;
				cube_6 = cube_5 + CubeConst.cols;

				cube_7 = cubeNameNum + 1 - CubeConst.cols;
				cube_8 = cube_7 + CubeConst.cols;
				cube_9 = cube_8 + CubeConst.cols;

			}
			else
			{
				cube_1 = cubeNameNum - 1 - CubeConst.cols;
				cube_2 = cube_1 + CubeConst.cols;
				cube_3 = cube_2 + CubeConst.cols;
				
				cube_4 = cubeNameNum - CubeConst.cols;
				cube_5 = cube_4 + CubeConst.cols;
				cube_6 = cube_5 + CubeConst.cols;
				
				cube_7 = cubeNameNum + 1 - CubeConst.cols;
				cube_8 = cube_7 + CubeConst.cols;
				cube_9 = cube_8 + CubeConst.cols;
			}

			// A cell is queued only if its lookup is not null, its type is not 2 and it is not
			// already flagged for destruction. A null lookup simply skips that cell.
			CubeInfo cube_1_Info = GetCubeInfoFromAllCube(cube_1);
			if (cube_1_Info != null && cube_1_Info.type != 2 &&!cube_1_Info.destroyFlag)
			{
				result = true;
				AddToSameOfColorCubeDic(cube_1, cube_1_Info);
			}
			
			
			CubeInfo cube_2_Info = GetCubeInfoFromAllCube(cube_2);
			if (cube_2_Info != null && cube_2_Info.type != 2 &&!cube_2_Info.destroyFlag)
			{
				result = true;
				AddToSameOfColorCubeDic(cube_2, cube_2_Info);
			}

			
			CubeInfo cube_3_Info = GetCubeInfoFromAllCube(cube_3);
			if (cube_3_Info != null && cube_3_Info.type != 2 &&!cube_3_Info.destroyFlag)
			{
				result = true;
				AddToSameOfColorCubeDic(cube_3, cube_3_Info);
			}

			
			CubeInfo cube_4_Info = GetCubeInfoFromAllCube(cube_4);
			if (cube_4_Info != null && cube_4_Info.type != 2 &&!cube_4_Info.destroyFlag)
			{
				result = true;
				AddToSameOfColorCubeDic(cube_4, cube_4_Info);
			}
			
			CubeInfo cube_5_Info = GetCubeInfoFromAllCube(cube_5);
			if (cube_5_Info != null && cube_5_Info.type != 2 &&!cube_5_Info.destroyFlag)
			{
				AddToSameOfColorCubeDic(cube_5, cube_5_Info);
				result = true;
			}

			CubeInfo cube_6_Info = GetCubeInfoFromAllCube(cube_6);
			if (cube_6_Info != null && cube_6_Info.type != 2 &&!cube_6_Info.destroyFlag)
			{
				AddToSameOfColorCubeDic(cube_6, cube_6_Info);
				result = true;
			}

			CubeInfo cube_7_Info = GetCubeInfoFromAllCube(cube_7);
			if (cube_7_Info != null && cube_7_Info.type != 2 &&!cube_7_Info.destroyFlag)
			{
				AddToSameOfColorCubeDic(cube_7, cube_7_Info);
				result = true;
			}
			CubeInfo cube_8_Info = GetCubeInfoFromAllCube(cube_8);
			if (cube_8_Info != null && cube_8_Info.type != 2 &&!cube_8_Info.destroyFlag)
			{
				AddToSameOfColorCubeDic(cube_8, cube_8_Info);
				result = true;
			}
			CubeInfo cube_9_Info = GetCubeInfoFromAllCube(cube_9);
			if (cube_9_Info != null && cube_9_Info.type != 2 &&!cube_9_Info.destroyFlag)
			{
				AddToSameOfColorCubeDic(cube_9, cube_9_Info);
				result = true;
			}
				break;
			// Type 4 clears the cell's whole row. It walks right from the cell itself until GetRow
			// changes, then left. Unlike type 2, destroyFlag is not checked here.
			case 4:						//一行
				
			int row = Tools.GetRow(cubeNameNum);

			int hor_cubeNameNum = cubeNameNum;
			while (true)
			{
				int nextRow = Tools.GetRow(hor_cubeNameNum);
				
				if (row == nextRow)
				{
					cubeinfo = GetCubeInfoFromAllCube(hor_cubeNameNum);
					
					if (cubeinfo != null && cubeinfo.type != 2)
					{
						result = true;
						AddToSameOfColorCubeDic(hor_cubeNameNum, cubeinfo);
					}
				}
				else
				{
					break;
				}
				
				hor_cubeNameNum ++;
			}
			
			// The left walk decrements before its first lookup because the cell itself was already
			// visited by the right walk.
			hor_cubeNameNum = cubeNameNum;
			while (true)
			{
				hor_cubeNameNum --;
				
				int preRow = Tools.GetRow(hor_cubeNameNum);
				
				if (row == preRow)
				{
					cubeinfo = GetCubeInfoFromAllCube(hor_cubeNameNum);
					
					if (cubeinfo != null  && cubeinfo.type != 2)
					{
						result = true;
						AddToSameOfColorCubeDic(hor_cubeNameNum, cubeinfo);
					}
				}
				else
				{
					break;
				}
			}
				
				break;

			// Type 3 clears the column. It starts at cell number ver_col and steps by cols: with
			// cols 8 and column 3 that is 3, 11, 19 and so on. It stops once GetRow of the next
			// number exceeds CubeConst.rows, so the last row is included.
			case 3:						//一列
				
			int ver_col = Tools.GetCol(cubeNameNum);
			
			int ver_cubeNameNum = ver_col;
			
			while (true)
			{
				cubeinfo = GetCubeInfoFromAllCube(ver_cubeNameNum);
				
				if (cubeinfo != null && cubeinfo.type != 2)
				{

					result = true;
					AddToSameOfColorCubeDic(ver_cubeNameNum, cubeinfo);
				}
				
				ver_cubeNameNum += CubeConst.cols;
				
				if (Tools.GetRow(ver_cubeNameNum) > CubeConst.rows)
				{
					break;
				}
			}

				break;
		}


		// A prop that queued at least one cell marks the player as having used a prop and writes
		// player data at once. An unknown type leaves result false and saves nothing.
		if (result)
		{
			CubeDB.playerDB.isUsedProp = true;
			new XmlManager().SavePlayerData(playerDB);
		}


		return result;
	}


	/// <summary>
	/// 普通关默认道具数
	/// </summary>
	/// <returns>The prop count.</returns>
	private int GetPropCount()
	{
		// Reads the level from CubeConst.level. Levels 1–40 give 5, 6, 7 or 8 by tens; any other
		// level, including 0 or above 40, gives 5.
		int level = CubeConst.level;

		if (level >= 1 && level <= 10)
		{
			return 5;
		}
		else if (level >= 11 && level <= 20)
		{
			return 6;	
		}
		else if (level >= 21 && level <= 30)
		{
			return 7;
		}
		else if (level >= 31 && level <= 40)
		{
			return 8;
		}

		return 5;

	}	

	/// <summary>
	/// Gets the init prop cube count.获取可用的道具
	/// </summary>
	/// <returns>The init prop cube count.</returns>
	public Dictionary<int, PropCube> GetInitPropCubeCount(int propCount)
	{
		if (propCount > 0)
		{
			propCount ++;
		}
		// Builds one PropCube per prop kind, keyed by the type SearchDestroyRangeOnProp uses: 3
		// column, 4 row, 2 nine-cell block. A kind with a count of zero gets no entry, so callers
		// cannot assume all three keys exist.
		Dictionary<int, PropCube> resul = new Dictionary<int, PropCube> ();

		LevelData ldata = GetChallengeDataByLevel(CubeConst.level);

		// With no level data for CubeConst.level, each kind defaults to two props.
		if (ldata == null)
		{
			ldata = new LevelData();
			ldata.colPropCount = 2;
			ldata.rowPropCount = 2;
			ldata.ninePropCount = 2;
		}
		if (ldata != null)
		{
			if (ldata.colPropCount > 0)
			{
				int type = 3; 
				PropCube pcube = new PropCube(type, ldata.colPropCount);
				resul.Add(type, pcube);
			}
			if (ldata.rowPropCount > 0)
			{
				int type = 4; 
				PropCube pcube = new PropCube(type, ldata.rowPropCount);
				resul.Add(type, pcube);
			}
			if (ldata.ninePropCount > 0)
			{
				int type = 2; 
				PropCube pcube = new PropCube(type, ldata.ninePropCount);
				resul.Add(type, pcube);
			}
		}
		
		return resul;




	}


	/// <summary>
	/// Gets the prop cube name number.
	/// </summary>
	/// <returns>The prop cube name number.</returns>
	/// <param name="level">Level.</param>
	public Dictionary<int, int> GetPropCubeNameNum(int level)
	{
		
		int count = 0;
		switch(level)
		{
		case 1:
			count = 0;
			break;
		case 2:
			count = 2;
			break;
		case 3:
			count = 3;
			break;
		case 4:
			count = 4;
			break;
		case 5:
			count = 5;
			break;
			
		}

		// This assignment replaces whatever the switch chose, so every level gets three positions.
		count = 3;
		
		Dictionary<int, int> result = new Dictionary<int, int> ();
		
		if (count == 0)
		{
			
			return result;
		}
		
		// Positions run from cols*4 + 1 up to cols*(CubeConst.rows - 3) - 1, because Random.Range
		// with ints excludes its upper bound. With cols 8 and rows 10 that is 33 to 55.
		int cols = CubeConst.cols;
		
		int rows = CubeConst.rows - 1;
		
		int minValue = cols *  4 + 1;
		int maxValue = cols * (rows - 2);
		
		for (int i = 0; i < count; i++)
		{
			int localnum = UnityEngine.Random.Range(minValue, maxValue);
			
			// A draw is rejected if it or any of its four neighbours is already chosen, so no two
			// chosen cells touch. Left and right wrap around the row as in
			// SearchDestroyRangeOnProp. The loop ends only on an accepted draw, so the range must
			// have room for every pick.
			while (true)
			{
				localnum = UnityEngine.Random.Range(minValue, maxValue);
				
				int up = localnum + cols;
				int down = localnum - cols;
				int left = localnum - 1;
				int right = localnum + 1;
				
				int col = Tools.GetCol(localnum);
				if (col == CubeConst.cols)
				{
					right = localnum + 1 - cols;
				}
				else if (col == 1)
				{
					left = localnum + cols - 1;
				}
				
				if (result.ContainsKey(localnum) || result.ContainsKey(up) || result.ContainsKey(down) ||
				    result.ContainsKey(left) || result.ContainsKey(right))
				{
					continue;
				}
				else
				{
					// Key and value are both the cell number.
					result.Add(localnum, localnum);
					break;
				}
			}
			
		}
		
		return result;
	}

	/// <summary>
	/// Gets the init color cube.获取关卡初始化的数据
	/// </summary>
	/// <returns>The init color cube.</returns>
	public Dictionary<int, int> GetInitColorCubeByLevel(int level)
	{



		int blue = -1;
		int yellow = -1;
		int purple = -1;
		int red = -1;
		int green = -1;
		int propCount = 0;
		
		// When the level has no data, a layout is built from level 20's data. The character counts
		// are set by level band.
		LevelData ldata = GetChallengeDataByLevel(level);
		if (ldata == null)
		{
			// The three lists hold level 20's five colour counts. suiji's five entries index into
			// them, dealing those counts to the colours in a shuffled order.
			List<int> color1s = new List<int>();
			List<int> color2s = new List<int>();
			List<int> color3s = new List<int>();

			LevelData d1 = GetChallengeDataByLevel(20);
			color1s.Add(d1.color1);
			color1s.Add(d1.color2);
			color1s.Add(d1.color3);
			color1s.Add(d1.color4);
			color1s.Add(d1.color5);
			
			LevelData d2 = GetChallengeDataByLevel(20);
			color2s.Add(d2.color1);
			color2s.Add(d2.color2);
			color2s.Add(d2.color3);
			color2s.Add(d2.color4);
			color2s.Add(d2.color5);
			
			LevelData d3 = GetChallengeDataByLevel(20);
			color3s.Add(d3.color1);
			color3s.Add(d3.color2);
			color3s.Add(d3.color3);
			color3s.Add(d3.color4);
			color3s.Add(d3.color5);

			List<int> suiji = Tools.GetNoRepeatRandom(5);

			ldata = new LevelData();
			ldata.level = level;
			
			ldata.colPropCount = 2;
			ldata.rowPropCount = 2;
			ldata.ninePropCount = 2;


			// TEMP_PASS_LEVEL_NUM is shared static state that cycles 0, 1, 2, 0 with each built
			// level to pick d1, d2 or d3. All three are read from level 20 here.
			switch(CubeConst.TEMP_PASS_LEVEL_NUM)
			{
				case 0:
				ldata.color1 = color1s[suiji[0]];
				ldata.color2 = color1s[suiji[1]];
				ldata.color3 = color1s[suiji[2]];
				ldata.color4 = color1s[suiji[3]];
				ldata.color5 = color1s[suiji[4]];
				ldata.cols = d1.cols;
				ldata.rows = d1.rows;

					CubeConst.TEMP_PASS_LEVEL_NUM = 1;

					break;
				case 1:
				ldata.color1 = color2s[suiji[0]];
				ldata.color2 = color2s[suiji[1]];
				ldata.color3 = color2s[suiji[2]];
				ldata.color4 = color2s[suiji[3]];
				ldata.color5 = color2s[suiji[4]];
				ldata.cols = d2.cols;
				ldata.rows = d2.rows;

					CubeConst.TEMP_PASS_LEVEL_NUM = 2;
					break;
				case 2:
				ldata.color1 = color3s[suiji[0]];
				ldata.color2 = color3s[suiji[1]];
				ldata.color3 = color3s[suiji[2]];
				ldata.color4 = color3s[suiji[3]];
				ldata.color5 = color3s[suiji[4]];
				ldata.cols = d3.cols;
				ldata.rows = d3.rows;

					CubeConst.TEMP_PASS_LEVEL_NUM = 0;
					break;
			}
			

			// Character counts change every three levels. Each band totals 24, e.g. 0+2+12+5+5,
			// shifting from dragons to pandas and girls up to level 69. Levels below 21 keep
			// whatever LevelData starts with.
			if (level >= 21 && level <= 23)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 2;
				ldata.dragonCount = 12;
				ldata.pandaCount = 5;
				ldata.girlCount = 5;
			}
			else if (level >= 24 && level <= 26)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 1;
				ldata.dragonCount = 13;
				ldata.pandaCount = 5;
				ldata.girlCount = 5;
			}
			else if (level >= 27 && level <= 29)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 1;
				ldata.dragonCount = 12;
				ldata.pandaCount = 6;
				ldata.girlCount =5;
			}
			else if (level >= 30 && level <= 32)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount =0;
				ldata.dragonCount = 13;
				ldata.pandaCount = 5;
				ldata.girlCount = 6;
			}
			else if (level >= 33 && level <= 35)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 12;
				ldata.pandaCount = 6;
				ldata.girlCount = 6;
			}
			else if (level >= 36 && level <= 38)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 11;
				ldata.pandaCount = 6;
				ldata.girlCount = 7;
			}
			else if (level >= 39 && level <= 41)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 10;
				ldata.pandaCount = 7;
				ldata.girlCount = 7;
			}
			else if (level >= 42 && level <= 44)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 9;
				ldata.pandaCount = 7;
				ldata.girlCount = 8;
			}
			else if (level >= 45 && level <= 47)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 8;
				ldata.pandaCount = 8;
				ldata.girlCount = 8;
			}
			else if (level >= 48 && level <= 50)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 7;
				ldata.pandaCount = 8;
				ldata.girlCount = 9;
			}	
			else if (level >= 51 && level <= 53)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 6;
				ldata.pandaCount = 9;
				ldata.girlCount = 9;
			}
			else if (level >= 54 && level <= 56)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 5;
				ldata.pandaCount = 9;
				ldata.girlCount = 10;
			}
			else if (level >= 57 && level <= 59)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 4;
				ldata.pandaCount = 10;
				ldata.girlCount = 10;
			}
			else if (level >= 60 && level <= 62)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 3;
				ldata.pandaCount = 10;
				ldata.girlCount = 11;
			}
			else if (level >= 63 && level <= 65)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 2;
				ldata.pandaCount = 11;
				ldata.girlCount = 11;
			}
			else if (level >= 66 && level <= 68)
			{
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 1;
				ldata.pandaCount = 11;
				ldata.girlCount = 12;
			}
			else if (level >= 69)
			{
				
				ldata.squirrelCount = 0;
				ldata.boyCount = 0;
				ldata.dragonCount = 0;
				ldata.pandaCount = 12;
				ldata.girlCount = 12;
			}
		}
		
		if (ldata != null)
		{

			// Board size and character counts go into CubeConst statics. The rest of this method,
			// and later readers of CubeConst.cols and rows, use this level's values.
			CubeConst.cols = ldata.cols;
			CubeConst.rows = ldata.rows;

			CubeConst.BoyCount = ldata.boyCount;
			CubeConst.GirlCount = ldata.girlCount;
			CubeConst.PandaCount = ldata.pandaCount;
			CubeConst.SquirrelCount = ldata.squirrelCount;
			CubeConst.DragonCount = ldata.dragonCount;

			blue = ldata.color1;
			yellow = ldata.color2;
			purple = ldata.color3;
			red = ldata.color4;
			green = ldata.color5;
			propCount = ldata.colPropCount + ldata.rowPropCount + ldata.ninePropCount;
		}
		
		
		// propCount is the sum of the three prop-kind counts, e.g. 2 + 2 + 2 = 6 for a built
		// level.
		CubeConst.LEVEL_IN_CUBE_PROP_COUNT = propCount;
		
		// Only cols * (rows - 1) cells are laid out, leaving the last row out. Colours plus props
		// must fill them exactly, or an empty layout is returned; cols 8 and rows 10 need a total
		// of 72.
		int allCubecount = CubeConst.cols * (CubeConst.rows - 1);
		
		int totalcount = blue + yellow + purple + red + green + propCount;
		if (allCubecount != totalcount)
		{
			return new Dictionary<int, int>();
		}
		
		Dictionary<int, int> localResult = new Dictionary<int, int> ();
		Dictionary<int, int> localBlue = new Dictionary<int, int> ();
		Dictionary<int, int> localYellow = new Dictionary<int, int> ();
		Dictionary<int, int> localPurple = new Dictionary<int, int> ();
		Dictionary<int, int> localRed = new Dictionary<int, int> ();
		Dictionary<int, int> localGreen = new Dictionary<int, int> ();
		
		// Colours may land anywhere from 1 to cols*(rows - 1) inclusive, hence rightRange + 1 in
		// the draws.
		int leftRange = 1;
		int rightRange = CubeConst.cols * (CubeConst.rows - 1);
		//道具
		if (propCount > 0)
		{
			// Prop cells use the same non-touching draw as GetPropCubeNameNum, up to
			// cols*(CubeConst.rows - 3) - 1. They are stored with value -1 to tell them apart from
			// colours 0–4.
			int cols = CubeConst.cols;
			
			int rows = CubeConst.rows - 1;
			
			int minValue = cols *  4 + 1;
			int maxValue = CubeConst.cols * (CubeConst.rows - 3);
			
			for (int i = 0; i < propCount; i++)
			{
				int localnum = UnityEngine.Random.Range(minValue, maxValue);
				
				while (true)
				{
					localnum = UnityEngine.Random.Range(minValue, maxValue);
					
					int up = localnum + cols;
					int down = localnum - cols;
					int left = localnum - 1;
					int right = localnum + 1;
					
					int col = Tools.GetCol(localnum);
					if (col == CubeConst.cols)
					{
						right = localnum + 1 - cols;
					}
					else if (col == 1)
					{
						left = localnum + cols - 1;
					}
					
					if (localResult.ContainsKey(localnum) || localResult.ContainsKey(up) || localResult.ContainsKey(down) ||
					    localResult.ContainsKey(left) || localResult.ContainsKey(right))
					{
						continue;
					}
					else
					{
						localResult.Add(localnum, -1);
						break;
					}
				}
				
				
				
			}
			
		}
		
		// Each colour is placed one cell at a time by redrawing until the cell is free of props
		// and of every colour placed so far. Blue checks only props and itself because the later
		// colours are still empty. Since the counts exactly fill the range, the last colour keeps
		// redrawing until it hits the few cells left.
		if (blue > 0)
		{
			
			for (int i = 0; i < blue; i++)
			{
				
				while (true)
				{
					int localnum = UnityEngine.Random.Range(leftRange, rightRange + 1);
					if (!localResult.ContainsKey(localnum) && !localBlue.ContainsKey(localnum))
					{
						
						localBlue.Add(localnum, 0); 
						break;
					}
				}
			}
			
		}
		
		if (yellow > 0)
		{
			
			for (int i = 0; i < yellow; i++)
			{
				while (true)
				{
					int localnum = UnityEngine.Random.Range(leftRange, rightRange + 1);
					if (!localResult.ContainsKey(localnum) && !localBlue.ContainsKey(localnum) && !localYellow.ContainsKey(localnum))
					{
						localYellow.Add(localnum, 1);
						break;
					}
					else
					{
						continue;
					}
				}
				
			}
			
		}
		
		if (purple > 0)
		{
			
			for (int i = 0; i < purple; i++)
			{
				while (true)
				{
					int localnum = UnityEngine.Random.Range(leftRange, rightRange + 1);
					if (!localResult.ContainsKey(localnum) && !localBlue.ContainsKey(localnum) && !localYellow.ContainsKey(localnum) && !localPurple.ContainsKey(localnum))
					{
						localPurple.Add(localnum, 2);
						break;
					}
					else
					{
						continue;
					}
				}
				
			}
			
		}
		
		if (red > 0)
		{
			
			for (int i = 0; i < red; i++)
			{
				while (true)
				{
					int localnum = UnityEngine.Random.Range(leftRange, rightRange + 1);
					
					if (!localResult.ContainsKey(localnum) && !localBlue.ContainsKey(localnum) && !localYellow.ContainsKey(localnum) && !localPurple.ContainsKey(localnum) && !localRed.ContainsKey(localnum))
					{
						localRed.Add(localnum, 3);
						break;
					}
					else
					{
						continue;
					}
				}
				
				
			}
			
		}
		
		if (green > 0)
		{
			
			for (int i = 0; i < green; i++)
			{
				while (true)
				{
					int localnum = UnityEngine.Random.Range(leftRange, rightRange + 1);
					
					if (!localResult.ContainsKey(localnum) && !localBlue.ContainsKey(localnum) && !localYellow.ContainsKey(localnum) && !localPurple.ContainsKey(localnum) && !localRed.ContainsKey(localnum) && !localGreen.ContainsKey(localnum))
					{
						localGreen.Add(localnum, 4);
						break;
					}
					else
					{
						continue;
					}
				}
				
			}
			
		}
		
		// The six dictionaries hold disjoint keys, so merging with Add cannot collide. The result
		// maps each cell number to -1 for a prop or 0–4 for blue, yellow, purple, red, green.
		Dictionary<int, int> finalResult = new Dictionary<int, int>();
		foreach (KeyValuePair<int, int> item in localResult)
		{
			finalResult.Add(item.Key, item.Value);
		}
		
		foreach (KeyValuePair<int, int> item in localBlue)
		{
			finalResult.Add(item.Key, item.Value);
		}
		
		foreach (KeyValuePair<int, int> item in localYellow)
		{
			finalResult.Add(item.Key, item.Value);
		}
		
		foreach (KeyValuePair<int, int> item in localPurple)
		{
			finalResult.Add(item.Key, item.Value);
		}
		
		foreach (KeyValuePair<int, int> item in localRed)
		{
			finalResult.Add(item.Key, item.Value);
		}


		foreach (KeyValuePair<int, int> item in localGreen)
		{
			finalResult.Add(item.Key, item.Value);
		}
		return finalResult;
	}
	
	/// <summary>
	/// Actives the property cube count.检查是否存在活动的道具
	/// </summary>
	/// <returns><c>true</c>, if prop is activated was activesed, <c>false</c> otherwise.</returns>
	public bool PropIsActivated()
	{
		// The armed props still on the board (the queued list is only emptied with the stage).
		if (GetPropCubeFromAllCubeDic().Count > 0)
		{

			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Props the is can release.检查道具是否可以释放
	/// </summary>
	/// <returns><c>1</c> is on, <c>0</c>  is off.</returns>
	public Dictionary<int, int> PropIsCanRelease()
	{
		// Result keys: 1 is the on flag (1 or 0), 2 is the prop type, 3 is the cube number (-1
		// when none fires).
		Dictionary<int, int> result = new Dictionary<int, int>();
		bool propIsOn = false;
		int propType = -1;
		int cubeNameNum = -1;
		
		//没有道具存在的时候
		if (GetPropCubeFromAllCubeDic().Count == 0)
		{
			result.Add(1, 0);
			result.Add(2, 0);
			result.Add(3, -1);

			return result;
		}
		
		// Per call, only the first prop in enumeration order fires: one that is not moving and
		// whose bombTime is more than 0.9 s old. Its cells are queued by SearchDestroyRangeOnProp,
		// whose result is not checked, so the on flag is reported even if nothing was queued.
		foreach (KeyValuePair<int, CubeInfo> item in GetPropCubeFromAllCubeDic())
		{
			if (!item.Value.isMoveing && Time.time - item.Value.bombTime > 0.9f)
			{
				SearchDestroyRangeOnProp(item.Key, item.Value.propType);
				propType = item.Value.propType;
				cubeNameNum = item.Key;
				propIsOn = true;
				break;
			}
		}
		
		if (propIsOn)
		{
			result.Add(1, 1);
			result.Add(2, propType);
			result.Add(3, cubeNameNum);
		}
		else
		{
			result.Add(1, 0);
			result.Add(2, 0);
			result.Add(3, -1);
		}
		
		
		return result;
	}
	
	
	/// <summary>
	/// Checks the index of the is has activate of cube down over.
	/// </summary>
	public void CheckPropIsHasActivateOfCubeDownOver()
	{
		// Runs only while downOverIsCheckProp is set. A pass that finds no type 3 cell clears the
		// flag, so later calls return at once until something sets it again.
		if (!CubeConst.downOverIsCheckProp)
		{
			return;
		}
		bool exist = false;
		
		List<int> emptySpace = new List<int>();
		
		// The scan covers every row, the last one included. Null cells and type 2 cells are
		// collected; any type 3 cell sets exist.
		int count = CubeConst.cols * CubeConst.rows;
		
		for (int i = 1; i <= count; i++)
		{
			CubeInfo cubeInfo = GetCubeInfoFromAllCube(i);
			
			if (cubeInfo == null)
			{
				emptySpace.Add(i);
			}
			else if (cubeInfo.type == 2)
			{
				emptySpace.Add(i);
			}
			else if (cubeInfo.type == 3)
			{
				exist = true;
			}
		}
		
		// GetPropCube runs only after the scan, so the scan sees the board as it was before any of
		// these calls.
		foreach (int item in emptySpace)
		{
			GetPropCube(item, false);
		}
		
		
		if (!exist)
		{
			
			CubeConst.downOverIsCheckProp = false;
		}

	}

	public void ShowPullCubeEffect()
	{
		// For each queued cube, an effect is spawned one unit outward from the cube along its
		// horizontal direction from the vertical axis. It is then handed to the effect list
		// stamped with the current time.
		Dictionary<int, CubeInfo> tempSameDic = GetSameOfColorCubeDic();
		foreach (KeyValuePair<int, CubeInfo> item in tempSameDic)
		{
			Vector3 pos = GetFrontPosition(item.Value.gameObj.transform.position, 1);			
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(pullCubeEffectObj, pos, pullCubeEffectObj.transform.rotation);
			go.name = "pulleffect";
			EffectObject temp = new EffectObject(go, Time.time, 0);
			AddToEffectManageList(temp);				
		}	
	}
	
	public void InitPullCubeData()
	{

				// Resets both pull timers. pullCubeStartTime measures total travel in PullCube and
				// pullCubeVolatileTime the step since the last call, so this must run right before
				// the first PullCube.
				audioSource.PlayOneShot(destroyCubeSound);
				pullCubeStartTime = Time.time;
				pullCubeVolatileTime = Time.time;
	}	
	public bool PullCube()
	{
		// result stays true only if every cube has reached its distance. An empty pulled
		// dictionary returns false.
		bool result = true;		
		Dictionary<int, CubeInfo> localPulledCubeDic = GetPulledCubeDic();
		if (localPulledCubeDic.Count <= 0)
		{
			
			return false;
		}
		foreach (KeyValuePair<int, CubeInfo> item in localPulledCubeDic)
		{
			
			// Cubes that already arrived are skipped and do not clear result.
			if (item.Value.startAddRigidBody)
			{	
				continue;
			}
			float moveDistance = 50;
			float SCENE_SPEED = 1.0f;
			// Speed is 50 units per second. front is this call's step, about 0.83 units at 60
			// calls per second. currentDistance is the total since InitPullCubeData, so a cube
			// with pullCubeDistance 3 arrives after 0.06 s.
			float tempMoveDistace = moveDistance / SCENE_SPEED;
			
			float front = (Time.time - pullCubeVolatileTime) * tempMoveDistace;
			
			Vector3 frontPos = GetFrontPosition(item.Value.gameObj.transform.position, front);
			
			Vector3 finalPos = GetFrontPosition(item.Value.pullPos, item.Value.pullCubeDistance);
						
			float currentDistance = (Time.time - pullCubeStartTime) * tempMoveDistace;

			// Once the total reaches the cube's distance, the cube is snapped to pullPos pushed
			// outward by that distance. It is then flagged so AddRigidBody gives it a body.
			if (currentDistance >= item.Value.pullCubeDistance)
			{
				if (!item.Value.startAddRigidBody)
				{
					item.Value.gameObj.transform.position = finalPos;
					item.Value.startAddRigidBody = true;
				}
				
				
			}
			else
			{				
				result = false;
				switch (item.Value.pulledCubePositionDirection)
				{
				case 1:
					
					item.Value.gameObj.transform.position = new Vector3(frontPos.x, item.Value.gameObj.transform.position.y + 0.25f, frontPos.z);
					break;
				case 2:
					item.Value.gameObj.transform.position = new Vector3(frontPos.x, item.Value.gameObj.transform.position.y - 0.2f, frontPos.z);
					break;
				case 3:
					item.Value.gameObj.transform.position = frontPos;
					break;
				default:
					item.Value.gameObj.transform.position = frontPos;
					break;
					
				}
				item.Value.gameObj.transform.position = frontPos;

			}


		}
		// When every cube has arrived, pullCubeSpeed is zeroed.
		if (result)
		{
			CubeConst.pullCubeSpeed = 0;
		}
		// Updated on every call so the next step counts only the time since this one.
		pullCubeVolatileTime = Time.time;		
		return result;
	}

	public void InitPassLevelPullCube()
	{
		// Prepares every cube for the level-clear sweep. Directions are set to -1 (none yet), the
		// travel distance to a random 2 to 5 units, the start to the current position, and the
		// finished flag to false. Timers are reset and the selection dictionary emptied, so this
		// must precede PassLevelPullCube.
		foreach (KeyValuePair<int, CubeInfo> item in GetAllCube())
		{

			item.Value.pulledCubeRotationDirection = -1;
			item.Value.pulledCubePositionDirection = -1;
			item.Value.pullCubeDistance = UnityEngine.Random.Range(2f, 5f);
			item.Value.pullPos = item.Value.gameObj.transform.position;
			item.Value.startAddRigidBody = false;
		}
		
		pullCubeVolatileTime = Time.time;
		pullingCubeStartTime = Time.time;
		pullCubeTempDic.Clear();
	}

	private List<int> GetPullCubeUnAddRigidBodyCube(Dictionary <int, CubeInfo> pullCube)
	{
		// Collects, in enumeration order, the keys of cubes not yet flagged as finished.
		List<int> result = new List<int>();
		foreach (KeyValuePair<int, CubeInfo> item in pullCube)
		{
			if (!item.Value.startAddRigidBody)
			{
				result.Add(item.Key);
			}
		}
		return result;
	}
	public bool PassLevelPullCube()
	{
		Dictionary<int, CubeInfo> localPulledCubeDic = GetAllCube();
		
		List<int> unAddRigidBodyCube = GetPullCubeUnAddRigidBodyCube(localPulledCubeDic);

		// The sweep reports true once every cube on the board is flagged, false until then.
		if (unAddRigidBodyCube.Count <= 0)
		{
			return true;
			
		}
		// At most every 0.01 s, 2 or 3 entries are picked, since the int Random.Range excludes 4.
		// Entries not already picked join pullCubeTempDic with a random rotation direction from 1
		// to 6 and a burst effect.
		if (Time.time - pullingCubeStartTime >= 0.01f)
		{
			pullingCubeStartTime = Time.time;
			
			int suijiCount = UnityEngine.Random.Range(2, 4);
			// The returned numbers are used as indices into unAddRigidBodyCube, not as cube
			// numbers.
			List<int> suijiList = Tools.GetNoRepeatRandom(suijiCount, unAddRigidBodyCube.Count);
			foreach (int item in suijiList)
			{
				
				int suijinum = unAddRigidBodyCube[item];

				if (!pullCubeTempDic.ContainsKey(suijinum))
				{
					
					CubeInfo tempCubeInfo = null;
					localPulledCubeDic.TryGetValue(suijinum, out tempCubeInfo);
					if (tempCubeInfo != null)
					{
						pullCubeTempDic.Add(suijinum, tempCubeInfo);
						tempCubeInfo.pulledCubeRotationDirection = UnityEngine.Random.Range(1, 7);
						Vector3 pos = GetFrontPosition(tempCubeInfo.gameObj.transform.position, 1);
						
						GameObject go = (GameObject)UnityEngine.Object.Instantiate(pullCubeEffectObj, pos, pullCubeEffectObj.transform.rotation);
						go.name = "pulleffect";
						EffectObject temp = new EffectObject(go, Time.time, 0);
						AddToEffectManageList(temp);
					}
					
				}
			}
			
		}
		
		
		foreach (KeyValuePair<int, CubeInfo> item in pullCubeTempDic)
		{
			
			// A finished cube's object is destroyed. Unity's overloaded null check treats a
			// destroyed object as null, so later passes stop calling DestroyObject for it.
			if (item.Value.startAddRigidBody)
			{
				if (item.Value.gameObj != null)
				{
					UnityEngine.Object.DestroyObject(item.Value.gameObj);
				}

				continue;
			}
			float moveDistance = 75;
			float SCENE_SPEED = 1.0f;
			// Speed here is 75 units per second, faster than in PullCube.
			float tempMoveDistace = moveDistance / SCENE_SPEED;
			
			float front = (Time.time - pullCubeVolatileTime) * tempMoveDistace;
			
			Vector3 frontPos = GetFrontPosition(item.Value.gameObj.transform.position, front);
			
			Vector3 finalPos = GetFrontPosition(item.Value.pullPos, item.Value.pullCubeDistance);

			// Arrival is judged by pullCubeTempDistance, the sum of this cube's own steps, because
			// cubes join at different times. On arrival the cube is flagged and its object
			// destroyed right away.
			if (item.Value.pullCubeTempDistance >= item.Value.pullCubeDistance)
			{

				
				if (!item.Value.startAddRigidBody)

				{
					item.Value.startAddRigidBody = true;
				}

				UnityEngine.Object.DestroyObject(item.Value.gameObj);
			}
			else
			{
				 
				switch (item.Value.pulledCubePositionDirection)
				{
				case 1:
					item.Value.gameObj.transform.position = new Vector3(frontPos.x, item.Value.gameObj.transform.position.y + 0.25f, frontPos.z);
					break;
				case 2:
					item.Value.gameObj.transform.position = new Vector3(frontPos.x, item.Value.gameObj.transform.position.y - 0.2f, frontPos.z);
					break;
				case 3:
					item.Value.gameObj.transform.position = frontPos;
					break;
				default:
					item.Value.gameObj.transform.position = frontPos;
					break;
					
				}
				item.Value.gameObj.transform.position = frontPos;
				
			}
			// The step is added after the move, so arrival is seen one call late. From a total of
			// 0 with distance 3 and steps of 1.25 (75 at 60 calls a second), the cube moves three
			// times and is destroyed on the fourth call.
			item.Value.pullCubeTempDistance += front;
		}
		
		pullCubeVolatileTime = Time.time;		
		return false;

	}
	/// <summary>
	/// Gets the front position.获取方块位置前进(或者后退)
	/// </summary>
	/// <returns>The front position.</returns>
	/// <param name="startPos">原始位置.</param>
	/// <param name="frontParam">当前已经移动的距离.</param>
	public static Vector3 GetFrontPosition(Vector3 startPos, float frontParam)
	{
		// The centre is taken at startPos's own height, so the move is horizontal, straight out
		// from the vertical axis, and y never changes. Example: (3, 1, 4) with 2 gives (4.2, 1,
		// 5.6); a negative value moves inward. A point on the axis has a zero direction and stays
		// put.
		Vector3 sceneCenter = new Vector3 (0, startPos.y, 0);
		Vector3 currentPos = startPos;
		
		return currentPos + (currentPos - sceneCenter).normalized * frontParam;
	}

	/// <summary>
	/// Gets the camera front position.获取方块位置weixiang摄像机方向移动
	/// </summary>
	/// <returns>The camera front position.</returns>
	/// <param name="startPos">Start position.</param>
	/// <param name="frontParam">Front parameter.</param>
	public Vector3 GetCameraFrontPosition(Vector3 startPos, float frontParam)
	{
		// Only startPos.y is used. The result starts at the main camera and moves frontParam along
		// the direction from (0, startPos.y, 0) to the camera, which tilts up or down when the
		// camera sits at another height.
		Vector3 sceneCenter = new Vector3 (0, startPos.y, 0);
		Vector3 currentPos = Camera.mainCamera.transform.position;
		
		return currentPos + (currentPos - sceneCenter).normalized * frontParam;
	}
	/// <summary>
	/// Adds the rigid body.
	/// </summary>
	public void AddRigidBody()
	{
		Dictionary<int, CubeInfo> localPulledCubeDic = GetPulledCubeDic();
		
		foreach (KeyValuePair<int, CubeInfo> item in localPulledCubeDic)
		{
			if (item.Value == null || item.Value.gameObj == null)
			{
				continue;
			}
			// A finished cube gets a Rigidbody only once, since objects that already have one are
			// skipped. A downward force of 500 then sends it falling.
			if (item.Value.startAddRigidBody == true && item.Value.gameObj.rigidbody == null && item.Value.startAddRigidBody)
			{
				item.Value.gameObj.AddComponent<Rigidbody>();
				
				item.Value.gameObj.transform.rigidbody.AddForce(Vector3.down * 500);
				
			}
		}
		
	}
	/// <summary>
	/// Gets the cube of destroy.
	/// </summary>
	public void DestroyInWaterOfCube()
	{
		List<int> needDestroy = new List<int>();
		// Cubes with a Rigidbody are removed once they fall to y -4.2 or below.
		float target = -4.2f;
		Dictionary<int, CubeInfo> localPulledCubeDic = GetPulledCubeDic();
		// An empty pulled dictionary also resets increase_value to 0.
		if (localPulledCubeDic.Count <= 0)
		{
			CubeConst.increase_value = 0;
			return;
		}
		foreach (KeyValuePair<int, CubeInfo> item in localPulledCubeDic)
		{
			if (item.Value == null || item.Value.gameObj == null)
			{
				continue;
			}
			if (item.Value.gameObj.rigidbody != null)
			{
				
				if (item.Value.gameObj.transform.position.y <= target)
				{
					
					UnityEngine.Object.DestroyObject(item.Value.gameObj);
					needDestroy.Add(item.Key);
					
					continue;
				}
			}
			
			
			// Every other cube turns a little on each call about one of six axes chosen by
			// pulledCubeRotationDirection. A value of -1, as set by InitPassLevelPullCube, or any
			// other value leaves it unrotated.
			switch (item.Value.pulledCubeRotationDirection)
			{
			case 1:
				item.Value.gameObj.transform.Rotate(Vector3.left * 3f);
				break;
			case 2:
				item.Value.gameObj.transform.Rotate(Vector3.right * 3.2f);
				break;
			case 3:
				item.Value.gameObj.transform.Rotate(Vector3.forward * 2.5f);
				break;
			case 4:
				item.Value.gameObj.transform.Rotate(Vector3.back * 0.1f);
				break;
			case 5:
				item.Value.gameObj.transform.Rotate(Vector3.up * 3f);
				break;
			case 6:
				item.Value.gameObj.transform.Rotate(Vector3.down * 3.2f);
				break;
			}
		}
		
		// Removal from the pulled dictionary waits until after the loop, since changing a
		// Dictionary while enumerating it throws InvalidOperationException.
		foreach (int item in needDestroy)
		{
			RemoveFromPulledCubeDic(item);
		}
		
	}
}
