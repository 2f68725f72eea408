using UnityEngine;

/// <summary>
/// The level data, made by a plain rule: the map of each level-mode stage (six worlds of six
/// stages) and the challenge-mode level table.
/// </summary>
public class BaseData
{
	/// <summary>
	/// Map of stage level of world CubeConst.BigLevel as [row][col], row 0 at the bottom, 24
	/// columns. The cube rows hold 1-5 (a colour; 5 is ice), 6 (flame prop) or 7 (lightning prop);
	/// the top row holds the roles (0 none, 1-5 a role). Colours run diagonally, each cell one
	/// colour up from its left and lower neighbours, so no two neighbours match, except by each
	/// role: the column left of the role's takes the role column's colours from row 1 up (a pair
	/// in every row), and its bottom cell pairs with the cell on its left (in ice where three
	/// colours leave none free). Clearing the rows under the role lets it down; clearing that
	/// bottom pair first lowers the neighbour by one and parts the two columns for good, so
	/// careless play leaves singletons while roles remain: game over. Like
	/// GetInitColorCubeByLevel for challenge levels, it sets CubeConst.rows and cols to the map.
	/// World 1 stage 1 is the novice guide's stage: column 7 holds the pair of cells 79/103 that
	/// the guide taps first, under them the pair GetNoviceGuideRoleDownCubeList names, and a panda
	/// on top that the second pair lets down.
	/// </summary>
	public static int[][] GetInitArrayCube(int level)
	{
		int world = Mathf.Clamp(CubeConst.BigLevel, 1, 6);
		int stage = Mathf.Clamp(level, 1, 6);
		int cols = 24;
		int h = 5 + (stage - 1) / 2 + (world - 1) / 2;
		int colors = 3 + (world - 1) / 2;
		int[][] map = new int[h + 1][];
		for (int r = 0; r < h; r++) {
			map[r] = new int[cols];
			for (int c = 0; c < cols; c++) {
				map[r][c] = 1 + (r + c) % colors;
			}
		}
		int[] top = map[h] = new int[cols];
		int roles = 2 + stage / 2;
		for (int i = 0; i < roles; i++) {
			top[(i * cols / roles + world + stage) % cols] = 1 + (world + stage + i) % 5;
		}
		for (int c = 0; c < cols; c++) {
			if (top[c] == 0) {
				continue;
			}
			int left = (c + cols - 1) % cols, left2 = (c + cols - 2) % cols;
			for (int r = 1; r < h; r++) {
				map[r][left] = map[r][c];
			}
			map[0][left] = map[0][left2] = colors == 3 ? 5 : map[0][left2];
		}
		if (world == 1 && stage == 1) {
			for (int r = 1; r < 5; r++) {
				map[r][6] = r < 3 ? 5 : 4;
			}
			top[6] = 3;
		}
		// Stage 3 has a lightning prop and stage 6 a flame prop on top of a column with no role.
		if (stage % 3 == 0) {
			int c = 1;
			while (top[c] != 0) {
				c += 3;
			}
			map[h - 1][c] = stage == 3 ? 7 : 6;
		}
		CubeConst.cols = cols;
		CubeConst.rows = h + 1;
		return map;
	}

	/// <summary>
	/// Fills the challenge level table (levels 1 to 20; later levels reuse level 20) once, whatever
	/// level is asked. Boards grow a row every four levels; colours go 3, 4, 5 as
	/// GetMaterialRandomIndex does; props appear from level 6; the roles, 6 plus one every two
	/// levels, take the five kinds in turn. Colours and props fill the board below the top row
	/// exactly, as GetInitColorCubeByLevel requires.
	/// </summary>
	public void InitChallengeModeDataByLevel(int level)
	{
		CubeDB db = new CubeDB();
		if (db.checkChallengeDataIsExists()) {
			return;
		}
		for (int l = 1; l <= 20; l++) {
			int rows = 7 + (l - 1) / 4;
			int colors = l <= 4 ? 3 : (l <= 11 ? 4 : 5);
			int props = l <= 5 ? 0 : (l <= 10 ? 1 : 2);
			int cubes = 24 * (rows - 1) - 3 * props;
			int[] color = new int[5];
			for (int i = 0; i < colors; i++) {
				color[i] = cubes / colors + (i < cubes % colors ? 1 : 0);
			}
			int[] role = new int[5];
			int roleCount = 6 + l / 2;
			for (int i = 0; i < roleCount; i++) {
				role[(i + l) % 5]++;
			}
			// role kinds: 0 boy, 1 girl, 2 panda, 3 squirrel, 4 dragon (CubeConst.GAME_OBJ_ROLE_*)
			db.AddChallengeData(l, new LevelData(l, rows, 24, color[0], color[1], color[2], color[3], color[4],
				props, props, props, role[3], role[0], role[4], role[2], role[1]));
		}
	}
}
