/*
 * Runs the board logic for a ring of cube columns, keyed by 1-based names where adding
 * CubeConst.cols moves one row up and left/right neighbours wrap across the column ends. Removal
 * effects, the same-colour flood search, bomb triggering and the left shift that closes empty
 * columns all read and rewrite the shared cube dictionary through the CubeDB helpers. The
 * per-frame methods return true once done and keep their progress in fields set beforehand:
 * SmoothLeftMove after ResetCounter and ProcessEmptyCos, RotationCamera after
 * ResetWipeLeftOrRightData, RockCamera after ResetInitRockCamera, and SmoothJump after
 * JudgeRoleIsCanEscape fills the jumping set. Camera methods orbit the main camera around the
 * vertical axis using an angle-like length field and a shared look-at point.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CubeService : CubeDB {

    #region 移除方块动作之前的特效
    //消除时的特效
    private void HasRadiateEffect(Dictionary<int, CubeInfo> cubeDic)
    {
        // Rebuilds the radiate position list from scratch. It is cleared first so positions from
        // an earlier removal are not drawn again, then each cube's current world position is
        // added.
        ClearRadiateEffectPosList();
        foreach (KeyValuePair<int, CubeInfo> item in cubeDic)
        {
            AddToRadiateEffectPosList(item.Value.gameObj.transform.position);
        }
        //添加放射光效
        GameObject effectTemp = Resources.Load("publicPrefabs/radiateEffectObj") as GameObject;
        // The prefab is loaded on every call and activated only after the position list is
        // complete, so the effect covers every removed cube.
        ActivateRadiateEffect(effectTemp);
    }
    //处理移除方块的特效
    private void ProcessDestroyCubeEffect(Dictionary<int, CubeInfo> destroyCube,int destroyCubeType,int cubeNameKey)
    {
        // The dust list is cleared for every type, including 3 and unknown values, so those types
        // end with no dust positions. Type 0 is the only one that also gets the radiate effect; 1,
        // 2 and 4 only compute dust positions.
        ClearDustEffectPosList();
        switch (destroyCubeType)
        {
            case 0:
                HasRadiateEffect(destroyCube);
                ManualDriveDestroyCube(destroyCube);
                break;
            case 1:
                ManualDriveDestroyCube(destroyCube);
                break;
            case 2:
                ManualDriveDestroyCube(destroyCube);
                break;
            case 4:
                //第四种情况走马灯的时候，不会调用这里
                ManualDriveDestroyCube(destroyCube);
                break;
            case 3:
                break;
            default:
                break;
        }

    }
    //模拟重力因素，移除方块
    private void ManualDriveDestroyCube(Dictionary<int, CubeInfo> destroyCube)
    {
        // For each removed cube, climbs its column through the removed set and records the first
        // name above it that is not being removed, which is the cell just above the removed stack.
        // Example: if 5 and 5+cols are removed, both climbs stop at 5+2*cols, which is recorded
        // once because of the Contains check. Whether a cube actually sits there is not checked
        // here.
        ClearDustEffectPosCubeName();
        // Works on a copy, so the passed dictionary is only read.
        Dictionary<int, CubeInfo> destroyingCube = new Dictionary<int, CubeInfo>();
        foreach (KeyValuePair<int, CubeInfo> item in destroyCube)
        {
            destroyingCube.Add(item.Key, item.Value);
        }
        List<int> movingCubeName = new List<int>();
        foreach (KeyValuePair<int, CubeInfo> item in destroyingCube)
        {
            int cubeIndex = item.Key;
            while (true)
            {
                cubeIndex = cubeIndex + CubeConst.cols;
                CubeInfo upperCube = null;
                destroyingCube.TryGetValue(cubeIndex, out upperCube);
                // A missing key means the climb has left the removed stack. Each step raises the
                // name by one row and the set is finite, so this branch is always reached.
                if (upperCube == null)
                {
                    int nameTemp = cubeIndex;
                    if (!movingCubeName.Contains(nameTemp))
                    {
                        movingCubeName.Add(nameTemp);
                    }
                    break;
                }
            }
        }
        foreach (int item in movingCubeName)
        {
            AddToDustEffectPosCubeName(item);
        }

    }
    //在被操作方块的上面获取所有与它紧挨着的颜色不相同的方块
    private List<int> GetLayerCubeOnDestroyCube(Dictionary<int, CubeInfo> destroyCube)
    {
        // The reference colour comes from whichever entry the dictionary enumerates first. An
        // empty input keeps -1 and returns an empty list.
        int cubeColor = -1;
        foreach (KeyValuePair<int, CubeInfo> item in destroyCube)
        {
            cubeColor = item.Value.color;
            break;
        }
        List<int> cubeNameList = new List<int>();
        foreach (KeyValuePair<int, CubeInfo> item in destroyCube)
        {
            int cubeIndex = item.Key;
            // Only the cell directly above each removed cube is examined, because both branches
            // break on the first pass. A cube there with a different colour is collected once; an
            // empty cell or a same-colour cube adds nothing.
            while (true)
            {
                cubeIndex = cubeIndex + CubeConst.cols;
                CubeInfo upperCube = GetCubeInfoFromAllCube(cubeIndex);
                if (upperCube != null && upperCube.color != cubeColor)
                {
                    if (!cubeNameList.Contains(cubeIndex))
                    {
                        cubeNameList.Add(cubeIndex);
                    }
                    break;
                }
                else
                {
                    break;
                }
            }

        }

        return cubeNameList;
    }
    #endregion

    private CubeInfo GetCubeInfoFromParam(int cubeName, Dictionary<int, CubeInfo> cubeDic)
    {
        // Returns the cube stored under cubeName, or null when the key is absent.
        CubeInfo cubeInfoTemp = null;
        if (cubeDic.ContainsKey(cubeName))
        {
            cubeDic.TryGetValue(cubeName, out cubeInfoTemp);
        }
        return cubeInfoTemp;
    }
    //找到有图片炸弹的方块，作出相应的改变
    private void GetPropCube(int cubeNameNum,bool downFlag)
    {
        // Up and down are one row apart (plus or minus cols). Left and right wrap across the
        // column ends: with 8 columns, cube 16 (column 8) has right neighbour 9, and cube 9
        // (column 1) has left neighbour 16.
        int upCubeName = cubeNameNum + CubeConst.cols;
        int downCubeName = cubeNameNum - CubeConst.cols;
        int leftCubeName = 0;
        int rightCubeName = 0;
        int currentCol = Tools.GetCol(cubeNameNum);
        if (currentCol == CubeConst.cols)
        {
            leftCubeName = cubeNameNum - 1;
            rightCubeName = cubeNameNum + 1 - CubeConst.cols;
        }
        else if (currentCol == 1)
        {
            leftCubeName = cubeNameNum + CubeConst.cols - 1;
            rightCubeName = cubeNameNum + 1;
        }
        else
        {
            leftCubeName = cubeNameNum - 1;
            rightCubeName = cubeNameNum + 1;
        }
        //上面的方块爆炸
        if (downFlag)
        {
            // A bomb above the triggering cube is handled only when downFlag is set. It is marked
            // moving as well as waiting because it drops before exploding, and the waitingBomb
            // check keeps a bomb from being queued twice across calls.
            CubeInfo upCube = GetCubeInfoFromAllCube(upCubeName);
            if (upCube != null && upCube.type == 3 && !upCube.waitingBomb)
            {
                upCube.bombTime = Time.time;
                upCube.isMoveing = true;
                upCube.waitingBomb = true;
                // The drop starts from the bomb's own cell, so if the triggering cube is still
                // present directly below, the bomb is queued at its current name.
                int bombCubeName = upCubeName;
                while (true)
                {
                    // Drop straight down until the name falls below 1 (past the bottom row) or a
                    // cube is found. The cell just above that stop is where the bomb lands, and
                    // that cell is queued.
                    bombCubeName = bombCubeName - CubeConst.cols;
                    if (bombCubeName < 1)
                    {
                        AddToPropCubeList(bombCubeName + CubeConst.cols);
                        break;
                    }
                    else
                    {
                        CubeInfo bombingCube = GetCubeInfoFromAllCube(bombCubeName);
                        if (bombingCube != null)
                        {
                            AddToPropCubeList(bombCubeName + CubeConst.cols);
                            break;
                        }

                    }

                }
            }
        }

        //下面的方块爆炸
        CubeInfo downCube = GetCubeInfoFromAllCube(downCubeName);
        // Bombs below, left and right explode in place: their own name is queued and bombTime
        // records when they were triggered. A null lookup skips that neighbour.
        if (downCube != null && downCube.type == 3 && !downCube.waitingBomb)
        {
            downCube.bombTime = Time.time;
            downCube.waitingBomb = true;
            AddToPropCubeList(downCubeName);
        }
        //左边的方块爆炸
        CubeInfo leftCube = GetCubeInfoFromAllCube(leftCubeName);
        if (leftCube != null && leftCube.type == 3 && !leftCube.waitingBomb)
        {
            leftCube.bombTime = Time.time;
            leftCube.waitingBomb = true;
            AddToPropCubeList(leftCubeName);
        }
        //右边的方块爆炸
        CubeInfo rightCube = GetCubeInfoFromAllCube(rightCubeName);
        if (rightCube != null && rightCube.type == 3 && !rightCube.waitingBomb)
        {
            rightCube.bombTime = Time.time;
            rightCube.waitingBomb = true;
            AddToPropCubeList(rightCubeName);
        }
    }
    //查找所有直接被操作的方块上面的方块
    public void GetOnDestroyObjOfObj(Dictionary<int, CubeInfo> destroyingObj)
    {
        // Collects every cube above each removed cube, up to the top row. Unlike GetColHeight,
        // empty cells do not stop the climb, so cubes above a gap are still gathered. The set is
        // cleared first, so it describes only this removal.
        ClearDownCubeDic();
        foreach (KeyValuePair<int, CubeInfo> item in destroyingObj)
        {
            int cubeIndex = item.Key;
            while (true)
            {
                cubeIndex += CubeConst.cols;
                int rowNum = Tools.GetRow(cubeIndex);
                // A name past the top row yields a row above CubeConst.rows, and that is the
                // climb's only exit.
                if (rowNum > CubeConst.rows)
                {
                    break;
                }
                CubeInfo topCube = GetCubeInfoFromAllCube(cubeIndex);
                if (topCube != null)
                {
                    AddToDownCubeDic(cubeIndex, topCube);
                }
            }
        }
    }

    //得到材质的随机索引
    public int GetMaterialRandomIndex(int level,int currentMaterrialIndex)
    {
        // Random.Range with ints excludes its upper bound. Levels 1–4 draw colours 0–2, levels
        // 5–11 draw 0–3, and every other level, including 0 or negative ones, draws 0–4.
        int cubeColor=-1;//方块的随机颜色
        // A current index of zero or less means no colour is avoided, so the first draw is
        // returned as is.
        if (currentMaterrialIndex <= 0)
        {
            if (level >= 1 && level <= 4)
            {
                return Random.Range(0, 3);
            }
            else if (level >= 5 && level <= 11)
            {
                return Random.Range(0, 4);
            }
            else
            {
                return Random.Range(0, 5);
            }
        }
        else
        {
            // Otherwise draws repeat until the result differs from the current index. Example:
            // level 3 with current 2 returns 0 or 1. If the current index lies outside the level's
            // range, the first draw is always accepted.
            while (true)
            {
                cubeColor = currentMaterrialIndex;
                if (level >= 1 && level <= 4)
                {
                    cubeColor = Random.Range(0, 3);
                }
                else if (level >= 5 && level <= 11)
                {
                    cubeColor =Random.Range(0, 4);
                }
                else
                {
                    cubeColor = Random.Range(0,5);
                }
                if (cubeColor != currentMaterrialIndex)
                {
                    return cubeColor;
                }
            }
        }
    }

    #region 查找普通方块
    //查找相同颜色的能合成的普通方块
    private void SearchSameColorOfCube(int centerCubeName)
    {

        // Flood-fills same-coloured neighbours from centerCubeName. Each pass re-expands every
        // cube found so far, and the loop stops when the collected count stays the same after a
        // pass. SelectSameColorFlag is not cleared here, so cubes still flagged from an earlier
        // search are skipped.
        SearchUpDownLeftRight(centerCubeName);
        Dictionary<int, CubeInfo> sameCubeDicTemp = GetSameOfColorCubeDic();
        if (sameCubeDicTemp.Count > 1)
        {
            //临时存储
            Dictionary<int, CubeInfo> sameCubeTemp = new Dictionary<int, CubeInfo>();
            // The copy lets each pass iterate a fixed snapshot while SearchUpDownLeftRight adds
            // new cubes to the shared same-colour set.
            foreach (var item in sameCubeDicTemp)
            {
                sameCubeTemp.Add(item.Key, item.Value);
            }
            int cacheCountTemp = sameCubeTemp.Count;
            int timeCount = 0;
            while (true)
            {
                timeCount++;
                foreach (var item in sameCubeTemp)
                {
                    SearchUpDownLeftRight(item.Key);
                }
                sameCubeTemp.Clear();
                sameCubeDicTemp = GetSameOfColorCubeDic();
                foreach (var item in sameCubeDicTemp)
                {
                    sameCubeTemp.Add(item.Key, item.Value);
                }
                if (cacheCountTemp == sameCubeTemp.Count)
                {
                    break;
                }
                else
                {
                    cacheCountTemp = sameCubeTemp.Count;
                }
            }
        }
        // A group of one does not count as a match and is discarded. Example: a lone red cube with
        // no red neighbour leaves the set empty.
        if (GetSameOfColorCubeDicCount() < 2)
        {
            ClearSameOfColorCubeDic();
        }
    }
    //上下左右的方块查找
    private bool SearchUpDownLeftRight(int centerCubeName)
    {
        // Marks and collects the centre, searching only from type 1 cubes, plus any unmarked
        // same-colour neighbour among up, down and the wrapped left and right. Returns true if the
        // centre was newly marked or any unmarked neighbour existed, even one of another colour.
        // The centre lookup is used without a null check, so the name has to refer to an existing
        // cube.
        bool selectDown = false;
        int upCubeName = centerCubeName + CubeConst.cols;
        int downCubeName = centerCubeName - CubeConst.cols;
        int leftCubeName = centerCubeName - 1;
        int rightCubeName = centerCubeName + 1;
        int currentCol = Tools.GetCol(centerCubeName);
        if (currentCol == CubeConst.cols)
        {
            rightCubeName = centerCubeName + 1 - CubeConst.cols;
        }
        else if (currentCol == 1)
        {
            leftCubeName = centerCubeName + CubeConst.cols - 1;
        }
        CubeInfo centerCube = GetCubeInfoFromAllCube(centerCubeName);
        if (centerCube.type == 1)
        {
            if (!centerCube.SelectSameColorFlag)
            {
                selectDown = true;
                centerCube.SelectSameColorFlag = true;
                AddToSameOfColorCubeDic(centerCubeName, centerCube);
            }
        }
        else
        {
            return false;
        }
        int cubeColor = centerCube.color;
        //查找上面的方块
        CubeInfo upCube = GetCubeInfoFromAllCube(upCubeName);
        if (upCube != null && !upCube.SelectSameColorFlag)
        {
            selectDown = true;
            // A matching neighbour is collected whatever its type, but it spreads the search
            // further only if it is type 1. Neighbours of another colour stay unmarked, so a
            // matching cube can still reach them later.
            if (upCube.color == cubeColor)
            {
                upCube.SelectSameColorFlag = true;
                AddToSameOfColorCubeDic(upCubeName, upCube);
            }
        }

        //查找下面的方块
        CubeInfo downCube = GetCubeInfoFromAllCube(downCubeName);
        if (downCube != null && !downCube.SelectSameColorFlag)
        {
            selectDown = true;
            if (downCube.color == cubeColor)
            {
                downCube.SelectSameColorFlag = true;
                AddToSameOfColorCubeDic(downCubeName, downCube);
            }
        }
        //查找左边的方块
        CubeInfo leftCube = GetCubeInfoFromAllCube(leftCubeName);
        if (leftCube != null && !leftCube.SelectSameColorFlag)
        {
            selectDown = true;
            if (leftCube.color == cubeColor)
            {
                leftCube.SelectSameColorFlag = true;
                AddToSameOfColorCubeDic(leftCubeName, leftCube);

            }
        }
        //查找右边的方块
        CubeInfo rightCube = GetCubeInfoFromAllCube(rightCubeName);
        if (rightCube != null && !rightCube.SelectSameColorFlag)
        {
            selectDown = true;
            if (rightCube.color == cubeColor)
            {
                rightCube.SelectSameColorFlag = true;
                AddToSameOfColorCubeDic(rightCubeName, rightCube);
            }
        }

        return selectDown;
    }
    #endregion

    #region 左右交换方块的动作
    //判断是否需要交换
    public Dictionary<int, int> JudgeIsCanLeftMove()
    {

        //找出来需要交换的方块色
        Dictionary<int, int> needExchanged = new Dictionary<int, int>();
        // Scans the bottom row, where names 1 to cols equal the column numbers, and records each
        // empty column with the column number as both key and value.
        for (int i = 1; i <= CubeConst.cols; i++)
        {
            CubeInfo rowCube = GetCubeInfoFromAllCube(i);
            if (rowCube == null)
            {
                if (!needExchanged.ContainsKey(i))
                {
                    needExchanged.Add(i, i);
                }
            }
        }
        // Empty columns at the right end are dropped, since nothing to their right has to shift;
        // removal stops at the first occupied column. Example with 8 columns: empties at 3, 7 and
        // 8 leave only 3.
        for (int k = CubeConst.cols; k > 0; k--)
        {
            if (needExchanged.ContainsKey(k))
            {
                needExchanged.Remove(k);
            }
            else
            {
                break;
            }
        }
        //播放方块左移特效
        if (needExchanged.Count > 0)
        {
            ClearMergeEffectPosList();
            // For each empty column except column 1, the effect marks the column just to its right
            // if that column has a bottom cube.
            List<int> needLeftMoveColList = new List<int>();
            foreach (KeyValuePair<int, int> item in needExchanged)
            {
                int tempCol = item.Key;
                if (tempCol == 1)
                {
                    continue;
                }
                tempCol++;
                CubeInfo tempCubeInfo = GetCubeInfoFromAllCube(tempCol);
                if (tempCubeInfo != null)
                {
                    if (!needLeftMoveColList.Contains(tempCol))
                    {
                        needLeftMoveColList.Add(tempCol);
                    }
                }

            }
            foreach (int col in needLeftMoveColList)
            {
                // The target is the column shifted left by every empty bottom cell before it; if
                // that cell is still empty, the target moves one more column left. The effect
                // height is the lower of the two column heights.
                int emptyColCount = GetFrontEmptyColCount(col);
                int tempColTemp = col - emptyColCount;
                CubeInfo cubeTemp = GetCubeInfoFromAllCube(tempColTemp);
                if (cubeTemp == null)
                {
                    tempColTemp--;
                }
                int moveColTemp = col;//要旋转的列
                int showColTemp = GetColHeight(tempColTemp);
                int showColTemp1 = GetColHeight(moveColTemp);
                int maxShowCol = Mathf.Min(showColTemp, showColTemp1);
                CubeInfo rotationCube = GetCubeInfoFromAllCube(moveColTemp);
                if (rotationCube == null)
                {
                    continue;
                }
                // The effect sits half a cell past the full shift. With 2 empty columns to the
                // left, the angle is 2.5 * range: the column's bottom cube is rotated that far and
                // one position is stacked per unit of height from y = 0.
                float needRotationRadian = (emptyColCount * CubeConst.range) + (CubeConst.range / 2f);
                Vector3 posTemp = GetRotationedCubeRadian(moveColTemp, rotationCube.gameObj.transform.position, needRotationRadian);
                for (int k = 0; k < maxShowCol; k++)
                {
                    Vector3 effectPos = new Vector3(posTemp.x, k, posTemp.z);
                    AddToMergeEffectPosList(effectPos);
                }
            }
        }
        // Returns the trimmed empty-column set after ProcessEmptyCos has stored each cube's shift
        // count.
        return ProcessEmptyCos(needExchanged);
    }
    //根据自定义的要移动的方块，得到方块旋转之后的位置
    private Vector3 GetRotationedCubeRadian(int cubeNameNum, Vector3 startPos, float needRotationRadian)
    {
        // Measures the horizontal angle around the vertical axis from +z. Vector3.Angle gives
        // 0–180, so positions with positive x are mirrored to 360 minus that to cover a full turn.
        // The angle is then decreased by needRotationRadian, and Tools.GetCartoonRotatePos turns
        // it back into a position.
        Vector3 cubeDirectTemp = startPos - Vector3.zero;
        cubeDirectTemp.y = 0;
        float cubeAngleTemp = Vector3.Angle(cubeDirectTemp, Vector3.forward);
        if (cubeDirectTemp.x > 0)
        {
            cubeAngleTemp = 360 - cubeAngleTemp;
        }
        //方块开始旋转了
        cubeAngleTemp = cubeAngleTemp - needRotationRadian;
        Vector3 posTemp = Tools.GetCartoonRotatePos(cubeNameNum, cubeAngleTemp);
        return posTemp;
    }
    //得到要移动的列的左侧的空位置的个数
    private int GetFrontEmptyColCount(int colNum)
    {
        // Counts every empty bottom cell in columns 1 to colNum - 1, not only those next to
        // colNum. Example: empties at 2 and 4 give 2 for column 6.
        int emptyCount = 0;
        int startCol = colNum;
        while (true)
        {
            startCol = startCol - 1;
            if (startCol <= 0)
            {
                break;
            }
            CubeInfo tempCube = GetCubeInfoFromAllCube(startCol);
            if (tempCube == null)
            {
                emptyCount++;
            }
        }
        return emptyCount;
    }
    //得到本列的高度
    private int GetColHeight(int colNum)
    {
        // Counts consecutive cubes going up from colNum and stops at the first empty cell or type
        // 2 cube. A type 2 cube therefore caps the height even when cubes sit above it.
        int showColCount = 0;
        int startCol = colNum;
        while (true)
        {
            CubeInfo tempCube = GetCubeInfoFromAllCube(startCol);
            if (tempCube != null && tempCube.type != 2)
            {
                showColCount++;
            }
            else
            {
                break;
            }
            startCol = startCol + CubeConst.cols;
        }
        return showColCount;
    }
    //获取最大最小值
    private int GetIntDictionaryMinOrMaxValue(int mediumParam, Dictionary<int, int> targetDic, bool isGetMin)
    {
        // mediumParam seeds the result, so it is returned unchanged for an empty dictionary or
        // when no key beats it. Only keys are compared.
        int paramTemp = mediumParam;
        foreach (KeyValuePair<int, int> item in targetDic)
        {
            if (isGetMin)
            {
                if (paramTemp > item.Key)
                {
                    paramTemp = item.Key;
                }
            }
            else
            {
                if (paramTemp < item.Key)
                {
                    paramTemp = item.Key;
                }
            }
        }
        return paramTemp;
    }

    //处理空位置,得到需要移动的坐标和移动距离
    public Dictionary<int, int> ProcessEmptyCos(Dictionary<int, int> movePos)
    {
        // For each column, counts the empty bottom cells to its left and writes that count into
        // every cube of the column, bottom row to top. This is how many columns the cube must
        // shift. Example: with only column 3 empty, columns 4 onward get 1 and columns 1–2 get 0.
        if (movePos.Count > 0)
        {
            int minEmptyColNum = CubeConst.cols;
            foreach (KeyValuePair<int, int> item in movePos)
            {
                if (item.Key < minEmptyColNum)
                {
                    minEmptyColNum = item.Key;
                }
            }
            // All counts are zeroed first, so no count from an earlier shift survives.
            ResetLeftMoveCount();
            for (int i = 1; i <= CubeConst.cols; i++)
            {
                int emptyStartCol = i;
                int emptyCount = 0;
                for (int j = 1; j < emptyStartCol; j++)
                {
                    CubeInfo tempCube = GetCubeInfoFromAllCube(j);
                    if (tempCube == null)
                    {
                        emptyCount++;
                    }
                }
                int tempStartCol = emptyStartCol;
                while (true)
                {
                    CubeInfo cubeInfoTemp = GetCubeInfoFromAllCube(tempStartCol);
                    if (cubeInfoTemp != null)
                    {
                        // leftMoveCellNum ends up holding the count of the last cube visited, and
                        // SmoothLeftMove reads it for its first frame's speed.
                        leftMoveCellNum = emptyCount;
                        cubeInfoTemp.needLeftMoveCellNum = emptyCount;
                    }
                    tempStartCol += CubeConst.cols;
                    int rowNum = Tools.GetRow(tempStartCol);
                    if (rowNum > CubeConst.rows)
                    {
                        break;
                    }
                }

            }
        }
        // The dictionary is returned as given; an empty one skips all the work.
        return movePos;

    }
    //重置所有方块的左移格数
    public void ResetLeftMoveCount()
    {
        Dictionary<int, CubeInfo> allCube = GetAllCube();
        foreach (KeyValuePair<int, CubeInfo> item in allCube)
        {
            item.Value.needLeftMoveCellNum = 0;
        }
    }
    public void ResetCounter()
    {
        // Call before the first SmoothLeftMove frame, because that method moves by the time
        // elapsed since leftMoveVolatileTime and measures progress in leftMoveIncreasePath.
        leftMoveVolatileTime = Time.time;
        leftMoveIncreasePath = 0;
    }
    public bool SmoothLeftMove(Dictionary<int, int> movePos)
    {
        // Per-frame step of the left shift; returns true once no cube is still moving. Walks each
        // column from one past the leftmost empty column to the last, bottom up, and rotates or
        // snaps every cube that has a pending shift.
        int minEmptyColNum = CubeConst.cols;
        foreach (KeyValuePair<int, int> item in movePos)
        {
            if (item.Key < minEmptyColNum)
            {
                minEmptyColNum = item.Key;
            }
        }
        int startColNum = minEmptyColNum + 1;
        bool finishMove= true;
        //计算左移速度
        float totalPath = leftMoveCellNum * CubeConst.range;
        float moveSpeed = CubeConst.range;
        float oneFramePath = 0;
        // The per-second rate is range / oneFramePath, and oneFramePath shrinks as progress passes
        // a third of the path (four or fewer cells) or a quarter, third and half (more cells). The
        // rate therefore rises as the shift proceeds. Example: 2 cells gives 0.25 then 0.09, about
        // 4 * range then 11.1 * range per second.
        if (leftMoveCellNum <= 4)
        {
            if (leftMoveIncreasePath <= totalPath / 3)
            {
                oneFramePath = 0.5f / leftMoveCellNum;
                
            }
            else
            {
                oneFramePath = 0.18f / leftMoveCellNum;
            }
        }
        else
        {
            if (leftMoveIncreasePath <= totalPath / 4)
            {
                oneFramePath = 0.7f / leftMoveCellNum;
            }
            else if (leftMoveIncreasePath <= totalPath / 3)
            {
                oneFramePath = 0.58f / leftMoveCellNum;
            }
            else if (leftMoveIncreasePath <= totalPath / 2)
            {
                oneFramePath = 0.48f / leftMoveCellNum;
            }
            else
            {
                oneFramePath = 0.18f / leftMoveCellNum;
            }
        }
        float maxMoveCount = moveSpeed/oneFramePath;
        // The angle turned this frame is the elapsed time times the rate. The same value is added
        // to the progress, which is then compared against cells * range.
        float needRotationRadian = (Time.time - leftMoveVolatileTime) * maxMoveCount;
        leftMoveIncreasePath += needRotationRadian;
        for (int i = startColNum; i <= CubeConst.cols; i++)
        {
            int emptyStartCol = i;
            int emptyCount = 0;
            while (true)
            {
                CubeInfo needMoveCube = GetCubeInfoFromAllCube(emptyStartCol);
                if (needMoveCube != null && needMoveCube.needLeftMoveCellNum > 0)
                {
                    // Each moving cube overwrites the shared cell count, so the next frame's speed
                    // profile follows the last cube handled.
                    leftMoveCellNum = needMoveCube.needLeftMoveCellNum;
                    #region 让方块以自然视角移动
                    Vector3 oldPos = needMoveCube.gameObj.transform.position;
                    Vector3 cubeDirectTemp = oldPos - Vector3.zero;
                    cubeDirectTemp.y = 0;
                    float cubeAngleTemp = Vector3.Angle(cubeDirectTemp, Vector3.forward);
                    if (cubeDirectTemp.x > 0)
                    {
                        cubeAngleTemp = 360 - cubeAngleTemp;
                    }
                    //方块开始旋转了
                    cubeAngleTemp = cubeAngleTemp - needRotationRadian;
                    Vector3 posTemp = Tools.GetCartoonRotatePos(emptyStartCol, cubeAngleTemp);
                    #endregion
                    //移动方块到左侧一格
                    int leftColNum = emptyStartCol - needMoveCube.needLeftMoveCellNum;
                    int tempColNum = Tools.GetCol(leftColNum);
                    Vector3 leftPos = Tools.GetRotatePos(tempColNum-1);
                    float needMovePath = needMoveCube.needLeftMoveCellNum * CubeConst.range;
                    // Once progress covers this cube's full shift, the cube is snapped to the
                    // destination, renamed and rekeyed. Its old key and the destination key are
                    // removed before adding, and its shift is zeroed so later frames skip it.
                    // Otherwise it is placed at the rotated position and the move is reported
                    // unfinished.
                    if (leftMoveIncreasePath >= needMovePath)
                    {
                        needMoveCube.gameObj.transform.position = new Vector3(leftPos.x, needMoveCube.gameObj.transform.position.y, leftPos.z);
                        needMoveCube.gameObj.name = leftColNum + "";
                        RemoveFromAllCube(emptyStartCol);
                        RemoveFromAllCube(leftColNum);
                        AddToAllCube(leftColNum, needMoveCube);
                        needMoveCube.needLeftMoveCellNum = 0;
                    }
                    else
                    {
                        Vector3 newPos = new Vector3(posTemp.x, needMoveCube.gameObj.transform.position.y, posTemp.z);
                        needMoveCube.gameObj.transform.position = newPos;
                        finishMove = false;
                    }
                    // Faces the cube outward by looking at a point 1 unit further from the
                    // vertical axis, at the cube's own height.
                    Vector3 cenerPos = new Vector3(0, needMoveCube.gameObj.transform.position.y, 0);
                    Vector3 oldPosTemp = needMoveCube.gameObj.transform.position;
                    Vector3 lookAtPos = oldPosTemp + (oldPosTemp - cenerPos).normalized * 1;
                    needMoveCube.gameObj.transform.LookAt(lookAtPos);
                    

                }
                emptyStartCol = emptyStartCol + CubeConst.cols;
                emptyCount++;
                if (emptyCount > CubeConst.rows)
                {
                    break;
                }
            }
        }
        // Stamping the time here makes the next frame use only its own elapsed time.
        leftMoveVolatileTime = Time.time;
        return finishMove;
    }
    #endregion

    #region 闯关结束复位
    //游戏结束数据重置
    public void ResetGameData()
    {
        // Clears what a level leaves behind: cube objects and the board collections, swipe state,
        // camera height and look target, floating score objects and temporary animations.
        CubeConst.SavedRoleCount = 0;
        CubeConst.downOverIsCheckProp = true;
        //移除所有的Cube
        Dictionary<int, CubeInfo> allCubeTemp = GetAllCube();
        foreach (var item in allCubeTemp)
        {
            GameObject.DestroyObject(item.Value.gameObj);
        }
        ClearAllCube();
        ClearPropCubeList();
        ClearSameOfColorCubeDic();
        ClearDownCubeDic();
        //重置相机参数
        startWipeUpOrDownTime = 0;
        wipeUpOrDownSpeed = 0;

        startWipeLeftOrRightTime = 0;
        wipeLeftOrDownSpeed = 0;
        wipeLeftOrDownSpeed1 = 0;
        // The orbit length, camera height 2.4 and look target (0, 5, 0) are reset to fixed values.
        // The camera's x and z stay put until the next orbit call moves it.
        wipeLeftOrDownLength = 370;
        Camera mainCameraTemp = Camera.mainCamera;
        mainCameraTemp.transform.position = new Vector3(mainCameraTemp.transform.position.x, 2.4f, mainCameraTemp.transform.position.z);
        cameraLook = new Vector3(0, 5, 0);

        // Null entries are skipped before destroying, and the list is cleared afterwards.
        if (GetPasslevelScoreObjList().Count > 0)
        {
            //销毁药过程中的积分
            foreach (var item in GetPasslevelScoreObjList())
            {
                if (item != null)
                {
                    GameObject.DestroyObject(item);
                }
            }
            ClearPassLevelScoreObjList();
        }
        CubeConst.Level_Star_Count = 0;
        DestroyTempAnimation();
    }
    //销毁临时特效
    private void DestroyTempAnimation()
    {
        // Destroys every temporary animation object and then empties the list, so no destroyed
        // object stays referenced.
        List<GameObject> animationTempTemp = GetAnimTempList();
        foreach (var item in animationTempTemp)
        {
            GameObject.DestroyObject(item);
        }
        ClearAnimTempList();
    }

    //重置方块的方向
    public void ResetCubeInfoDirection()
    {
        // Walks every name from 1 to cols * rows and zeroes the direction of each cube present;
        // empty names are skipped.
        int cubeCount = CubeConst.cols * CubeConst.rows;
        for (int i = 1; i <= cubeCount; i++)
        {
            CubeInfo cubeTemp = GetCubeInfoFromAllCube(i);
            if (cubeTemp != null)
            {
                cubeTemp.direction = Vector3.zero;
            }
        }
    }
    #endregion

    #region 相机左右旋转
    //相机左右旋转
    public void RotateCamera(float rotateParam,bool isFirstRotate)
    {
                // Turns the orbit by subtracting rotateParam from the angle-like length; an exact
                // 0 is replaced by 70. Only x and z follow Tools.GetCameraRotatePos, the height is
                // kept, and the camera is re-aimed at the shared look point.
                wipeLeftOrDownLength = wipeLeftOrDownLength - rotateParam;
                if (wipeLeftOrDownLength == 0)
                {
                    wipeLeftOrDownLength = 70;
                }
                Camera mainCameraTemp = Camera.mainCamera;
                Vector3 cameraPosTemp = Tools.GetCameraRotatePos(wipeLeftOrDownLength);
                mainCameraTemp.transform.position = new Vector3(cameraPosTemp.x, mainCameraTemp.transform.position.y, cameraPosTemp.z);
                mainCameraTemp.transform.LookAt(cameraLook);


    }
    //相机左右旋转
    public void RotateCamera(float rotateParam,float distanceToCube,float cameraHeight)
    {
        // Same orbit step as the other overload, but the radius comes from distanceToCube and the
        // height is set to cameraHeight instead of kept.
        wipeLeftOrDownLength = wipeLeftOrDownLength - rotateParam;
        if (wipeLeftOrDownLength == 0)
        {
            wipeLeftOrDownLength = 70;
        }
        Camera mainCameraTemp = Camera.mainCamera;
        Vector3 cameraPosTemp = Tools.GetCameraRotatePos(wipeLeftOrDownLength,distanceToCube);
        mainCameraTemp.transform.position = new Vector3(cameraPosTemp.x,cameraHeight, cameraPosTemp.z);
        mainCameraTemp.transform.LookAt(cameraLook);


    }
    #endregion

    #region 相机上下旋转
    public void RiseOrFallCamera(int type,float heightRange)
    {
        // Any step above 1 is replaced by 0.5, so 1.2 becomes 0.5 while 0.8 stays 0.8.
        if (heightRange > 1)
        {
            heightRange = 0.5f;
        }
        Camera mainCameraTemp = Camera.mainCamera;
        // Type 1 raises and type 2 lowers the camera and its look target by the same step, keeping
        // the view angle. The limits (rows - 5 going up, 1.7 going down) are checked before
        // moving, so one step can end past them. Other types do nothing.
        if (type == 1)
        {
            if (mainCameraTemp.transform.position.y >= CubeConst.rows - 5)
            {
                return;
            }
            mainCameraTemp.transform.position = new Vector3(mainCameraTemp.transform.position.x, mainCameraTemp.transform.position.y + heightRange, mainCameraTemp.transform.position.z);
            cameraLook.y = cameraLook.y + (heightRange / 1f);
            mainCameraTemp.transform.LookAt(new Vector3(0, cameraLook.y, 0));
        }
        else if (type == 2)
        {
            if (mainCameraTemp.transform.position.y <= 1.7f)
            {
                return;
            }
            mainCameraTemp.transform.position = new Vector3(mainCameraTemp.transform.position.x, mainCameraTemp.transform.position.y - heightRange, mainCameraTemp.transform.position.z);
            cameraLook.y = cameraLook.y - (heightRange / 1f);
            mainCameraTemp.transform.LookAt(new Vector3(0, cameraLook.y, 0));
        }
        else
        {
            return;
        }
    }
    #endregion

    #region 相机滑动惯性旋转
    //重置左右滑动的数据
    public void ResetWipeLeftOrRightData(float speed)
    {
        // Stores the swipe start time and turns the swipe speed's magnitude into a per-call angle
        // step. The second copy keeps the starting value as the base of the linear slowdown.
        // Example: speed -850 gives 5.
        startWipeLeftOrRightTime = Time.time;
        speed = Mathf.Abs(speed);
        wipeLeftOrDownSpeed = speed / 170f;
        wipeLeftOrDownSpeed1 = wipeLeftOrDownSpeed;
    }
    //滑动之后相机左右减速旋转
    public bool RotationCamera(int type, bool wipeFlag, out float actionRange)
    {
        // While the swipe is still active, returns true at once with the current orbit length.
        if (wipeFlag)
        {
            actionRange = wipeLeftOrDownLength;
            return true;
        }
        // The step loses its starting value times 1.7 per second, so it would reach zero after
        // about 0.59 s. The spin stops at 0.5, which for a starting step of 5 takes about 0.53 s.
        wipeLeftOrDownSpeed = wipeLeftOrDownSpeed - wipeLeftOrDownSpeed1 * Time.deltaTime * 1.7f;
        if (wipeLeftOrDownSpeed <= 0.5f)
        {
            actionRange = wipeLeftOrDownLength;
            return true;
        }
        // Type 1 decreases the length and wraps negatives by adding 360; type 2 increases it with
        // no wrap. Any other type leaves the length unchanged but still repositions the camera.
        switch (type)
        {
            case 1:
                wipeLeftOrDownLength = wipeLeftOrDownLength - wipeLeftOrDownSpeed;
                if (wipeLeftOrDownLength < 0)
                {
                    wipeLeftOrDownLength = wipeLeftOrDownLength + 360;
                }
                break;
            case 2:
                wipeLeftOrDownLength = wipeLeftOrDownLength + wipeLeftOrDownSpeed;
                break;
        }
        Camera mainCameraTemp = Camera.mainCamera;
        Vector3 cameraPosTemp = Tools.GetCameraRotatePos(wipeLeftOrDownLength);
        mainCameraTemp.transform.position = new Vector3(cameraPosTemp.x, mainCameraTemp.transform.position.y, cameraPosTemp.z);
        mainCameraTemp.transform.LookAt(cameraLook);
        // While spinning, returns false with actionRange 0.
        actionRange = 0;
        return false;
    }
    #endregion

    #region 震动相机
    //重置震动相机的数据
    public void ResetInitRockCamera()
    {
        // Saves the position to restore when the shake ends. rockFlag false means no backward tilt
        // is outstanding.
        cameraOldPos = Camera.mainCamera.transform.position;
        rockCameraIntFlag = 0;
        rockFlag = false;
        rockCameraStartTime = Time.time;
    }
    //震动相机
    public bool RockCamera()
    {
        // Each call counts one frame. Every fourth call tilts the camera about its view axis,
        // alternating back and forward, by 1.3 degrees during the first 25 calls and 1 afterwards.
        rockCameraIntFlag++;
        float rockParam = 1;
        if (rockCameraIntFlag < 26)
        {
            rockParam = 1.3f;
        }
        float rockTime = Time.time - rockCameraStartTime;
        // After 0.39 s the shake ends. If the last tilt was backward it is countered with a
        // forward tilt, the saved position is restored, and true is returned.
        if (rockTime >= 0.39)
        {
            if (rockFlag)
            {
                Camera.mainCamera.camera.transform.Rotate(Vector3.forward * rockParam);
            }
            Camera.mainCamera.transform.position = cameraOldPos;
            return true;
        }
        if (rockCameraIntFlag % 4 == 0)
        {
            Camera mainCameraTemp = Camera.mainCamera;
            if (rockFlag)
            {
                mainCameraTemp.transform.Rotate(Vector3.forward * rockParam);
            }
            else
            {
                mainCameraTemp.transform.Rotate(Vector3.back * rockParam);
            }
            rockFlag = !rockFlag;
        }
        return false;
    }
    #endregion

    //重置上下滑动的数据
    public void ResetWipeUpOrDownData(float speed)
    {
        // Stores the start time and a step equal to a tenth of the swipe speed's magnitude.
        // Example: -30 gives 3.
        startWipeUpOrDownTime = Time.time;
        speed = Mathf.Abs(speed);
        wipeUpOrDownSpeed = speed / 10f;
    }

    #region 移除积分方块

    //判断角色是否可以移动
    public Dictionary<int, CubeInfo> JudgeRoleIsCanEscape()
    {
        // Finds type 2 cubes low enough to escape. One at row r has r - 1 rows below it and
        // escapes when that is at most its escapeCellNum. Example: row 3 with escapeCellNum 2
        // escapes and gets needDownCellNum 3.
        Dictionary<int, CubeInfo> needMoveCube = new Dictionary<int, CubeInfo>();
        Dictionary<int, CubeInfo> allCube = GetAllCube();
        foreach (KeyValuePair<int, CubeInfo> item in allCube)
        {
            if (item.Value.type == 2)
            {
                int rowNum = Tools.GetRow(item.Key);
                rowNum = rowNum - 1;
                if (rowNum <= item.Value.escapeCellNum)
                {
                    int colNum = Tools.GetCol(item.Key);
                    colNum = colNum - 1;
                    // Before falling, the cube is moved to the saved-role spot for its column
                    // (0-based index), keeping its height.
                    Vector3 rolePosTemp = Tools.GetCartoonSavedRolePos(colNum);
                    item.Value.gameObj.transform.position = new Vector3(rolePosTemp.x, item.Value.gameObj.transform.position.y, rolePosTemp.z);
                    item.Value.needDownCellNum = rowNum + 1;
                    needMoveCube.Add(item.Key, item.Value);
                    AddToJumpingRoleDic(item.Key, item.Value);
                }
            }
        }
        if (needMoveCube.Count > 0)
        {
            // Escaping cubes are scored, counted off CubeConst.roleCount and removed from the
            // board right away. Their objects stay in the jumping set, which SmoothJump animates.
            foreach (KeyValuePair<int, CubeInfo> item in needMoveCube)
            {
                DestroySomeingHeadOfRole(item.Value.gameObj);
                
                item.Value.gameObj.transform.animation.CrossFade("7", 0.2f);
                int scoreTemp = Tools.GetScore(0, item.Value.role_type,true);
                AddScore(scoreTemp);
                CubeConst.roleCount--;
                RemoveFromAllCube(item.Key);
            }

 
        }
        #region 连击处理动画
        // The combo animation receives the result even when it is empty.
        PlayComboAnimation(needMoveCube);
        #endregion
        return needMoveCube;
    }
    //一个一个的移动方块
    public bool SmoothJump(Dictionary<int, CubeInfo> savedRoleDic)
    {
        // Per-frame fall of the escaping cubes. Returns true only when the jumping set is already
        // empty at the start of the call, and false otherwise, including the frame the last one
        // lands.
        Dictionary<int, CubeInfo> jumpingCube = GetJumpingRoleDic();
        if (jumpingCube.Count <= 0)
        {
            return true;
        }
        // The loop runs over a copy so landed entries can be removed from the jumping set
        // mid-loop.
        Dictionary<int, CubeInfo> jumpingCubeTemp = new Dictionary<int, CubeInfo>();
        foreach (KeyValuePair<int, CubeInfo> item in jumpingCube)
        {
            jumpingCubeTemp.Add(item.Key, item.Value);
        }
        bool overCludeJump = false;
        // Each frame's fall is needDownCellNum * deltaTime / 0.3. Each cube therefore drops
        // needDownCellNum units in 0.3 s, and those with farther to go fall faster.
        float needRotationRadian = (1 * Time.deltaTime) / 0.3f;

        foreach (KeyValuePair<int, CubeInfo> item in jumpingCubeTemp)
        {
            Vector3 downPosTemp = item.Value.gameObj.transform.position + Vector3.down * needRotationRadian * item.Value.needDownCellNum;
            int cubeCol = int.Parse(item.Value.gameObj.name) - item.Value.needDownCellNum * CubeConst.cols;
            Vector3 lastPos = new Vector3(item.Value.gameObj.transform.position.x, -0.96f, item.Value.gameObj.transform.position.z);
            // Landing happens at y -0.96 or lower. The object is snapped there, its score is shown
            // flying, it switches to animation 9 with its cheer flag set, gets onGroundStartTime,
            // and leaves the jumping set.
            if (item.Value.gameObj.transform.position.y <= lastPos.y)
            {
                int scoreTemp = Tools.GetScore(0, item.Value.role_type, true);
                //播放得分
                if (scoreTemp > 0)
                {
                    ProcessFlyScore(scoreTemp,true, item.Value.gameObj.transform.position,false);
                }
                item.Value.gameObj.transform.position = lastPos;
                item.Value.gameObj.transform.animation.CrossFade("9", 0.2f);
                RemoveFromJumpingRoleDic(item.Key);
                item.Value.onGroundStartTime = Time.time;
                PlayRoleAnim playany = item.Value.gameObj.GetComponent<PlayRoleAnim>();
                if (playany!=null)
                {
                    playany.playFlag = false;
                    playany.cheerFlag1 = true;
                }
                audioSource.PlayOneShot(savedRoleSound);
                                 
                DestroySomeingHeadOfRole(item.Value.gameObj);
            }
            else
            {
                item.Value.gameObj.transform.position = downPosTemp;
                // Animation 8 starts only when nothing is playing, so a running animation is not
                // cut off every frame.
                if (!item.Value.gameObj.transform.animation.isPlaying)
                {
                    item.Value.gameObj.transform.animation.CrossFade("8", 0.2f);
                }

            }
        }
        return overCludeJump;
    }
    //角色跑步
    public void PlayerRunAnim(Dictionary<int, CubeInfo> savedRoleDic)
    {
        foreach (KeyValuePair<int, CubeInfo> item in savedRoleDic)
        {
            item.Value.gameObj.transform.animation.CrossFade("run", 0.2f);
        }
    }
    //角色撤退，跑向终点时执行
    public void roleRunAway(Dictionary<int, CubeInfo> savedRoleDic)
    {
        foreach (KeyValuePair<int, CubeInfo> item in savedRoleDic)
        {
        }
    }
    //角色的上升动画
    public void RoleRise(Dictionary<int, CubeInfo> savedRoleDic)
    {
        // Raises each object by 0.08 units per call, so the rise speed follows the call rate.
        foreach (KeyValuePair<int, CubeInfo> item in savedRoleDic)
        {
            Vector3 oldPosTemp = item.Value.gameObj.transform.position;
            item.Value.gameObj.transform.position = new Vector3(oldPosTemp.x, oldPosTemp.y + 0.08f, oldPosTemp.z);
        }
    }
    #endregion

}
