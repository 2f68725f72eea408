/*
 * Spawns the board's visual and sound effects and runs the end-of-level checks and pass-level
 * screens for the cube grid. Immediate effects are instantiated in front of a cube and registered
 * in the effect manage list, which DestroyEffectObj prunes by a lifetime chosen from each entry's
 * type. Prop effects are instead queued as PropEffect entries carrying a release delay; repeated
 * calls to ActivatePropEffect or ProcessTempBombEffect spawn and dequeue them once their delay
 * passes. Game progress lives in CubeConst statics shared with the rest of the game, and the
 * stored score and level settings feed the pass-level UI and score upload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CubeService : CubeDB{
	
	// 方块消除特效发生
	private void ActivateRadiateEffect(GameObject radiateEffect){
		// One radiate effect per position from GetRadiateEffectPosList, pushed 1 unit toward the
		// front so it draws over the cube; type 0 gives it the default 0.9 s lifetime in
		// DestroyEffectObj.
		foreach(Vector3 pos in GetRadiateEffectPosList()){
			Vector3 temp = GetFrontPosition(pos,1f);
			GameObject gameObj = (GameObject)GameObject.Instantiate(radiateEffect,temp,radiateEffect.transform.rotation);
			gameObj.name = "radiateEffect";
			AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
		}
	}
	
	/// <summary>
	/// 激活灰尘特效
	/// </summary>
	public void ActivateDustEffect(GameObject dustEffectObj){
		// Same pattern as the radiate effect, with a smaller 0.7 forward offset and the default
		// 0.9 s lifetime.
		foreach(Vector3 pos in GetDustEffectPosList()){
			Vector3 temp = GetFrontPosition(pos,0.7f);
			GameObject gameObj = (GameObject)GameObject.Instantiate(dustEffectObj,temp,dustEffectObj.transform.rotation);
			gameObj.name = "dustEffect";
			AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
		}
	}
	
	/// <summary>
	/// 激活合并特效
	/// </summary>
	public void ActivateMergeEffect(List<GameObject> mergeEffectList){
		// Integer Random.Range excludes its upper bound, so the flag is 1 or 2 and each merge
		// sound plays about half the time.
		int cubeMergeSoundFlag = UnityEngine.Random.Range(1,3);
		if(cubeMergeSoundFlag == 1){
			audioSource.PlayOneShot(cubeMerge1Sound);
		}else{
			audioSource.PlayOneShot(cubeMerge2Sound);
		}
		
		foreach(Vector3 pos in GetMergeEffectPosList()){
			// Each position gets an independently chosen prefab from the list, so one merge can
			// mix several effect variants.
			int index = UnityEngine.Random.Range(0,mergeEffectList.Count);
			GameObject mergeEffectObj = mergeEffectList[index];
			Vector3 temp = GetFrontPosition(pos,0.5f);
			GameObject gameObj = (GameObject)GameObject.Instantiate(mergeEffectObj,temp,mergeEffectObj.transform.rotation);
			gameObj.name = "merge";
			// Type 3 marks merge effects, which DestroyEffectObj removes after 0.4 s instead of
			// the default 0.9 s.
			AddToEffectManageList(new EffectObject(gameObj,Time.time,3));
		}
	}
	
	/// <summary>
	/// 激活点击到方块的特效
	/// </summary>
	public void ActivateTouchEffect(int cubeNameNum){
		// A key with no cube on the board yields null here, and the touch is ignored without any
		// effect.
		CubeInfo info = GetCubeInfoFromAllCube(cubeNameNum);
		if(info == null) return;
		Vector3 pos = info.gameObj.transform.position;
		Vector3 temp = GetFrontPosition(pos,0.6f);
		// The prefab is loaded from Resources on every touch rather than held in a field.
		GameObject touchEffectObj = (GameObject)Resources.Load("publicPrefabs/touchEffectObj");
		GameObject gameObj = (GameObject)GameObject.Instantiate(touchEffectObj,temp,touchEffectObj.transform.rotation);
		gameObj.name = "touchEffect";
		
		AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
	}
	
	/// <summary>
	/// 激活火烧道具的效果
	/// </summary>
	public void ActivateSetFireToPropEffect(int cubeNameNum){
		audioSource.PlayOneShot(touchPropSound);
		CubeInfo info = GetCubeInfoFromAllCube(cubeNameNum);
		// Unlike ActivateTouchEffect there is no null guard, so cubeNameNum must name a cube
		// currently on the board.
		Vector3 pos = info.gameObj.transform.position;
		// Raised half a unit above the cube's centre before the 0.4 forward offset is applied.
		Vector3 posTemp = new Vector3(pos.x,pos.y+0.5f,pos.z);
		Vector3 temp = GetFrontPosition(posTemp,0.4f);
		GameObject setFireToPropEffectObj = (GameObject)Resources.Load("publicPrefabs/setFireToPropEffectObj");
		GameObject gameObj = (GameObject)GameObject.Instantiate(setFireToPropEffectObj,temp,setFireToPropEffectObj.transform.rotation);
		gameObj.name = "setFireToPropEffect";
		
		// Kept in the separate set-fire list, not the effect manage list, so DestroyEffectObj
		// never times it out.
		AddToSetFireToPropEffectList(gameObj);
	}
	
	public void ActivateBombOffColEffect(int cubeNameNum){
		int col = Tools.GetCol(cubeNameNum);
		// Anchors on the cube whose key equals the column number returned by Tools.GetCol, not on
		// cubeNameNum itself.
		Vector3 pos = GetCubeInfoFromAllCube(col).gameObj.transform.position;
		Vector3 temp = GetFrontPosition(pos,0.6f);
		GameObject gameObj = (GameObject)GameObject.Instantiate(bombOffColEffectObj,temp,bombOffColEffectObj.transform.rotation);
		gameObj.name = "bomboffcol";
		AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
	}
	
	/// <summary>
	/// Places an effect at the cube keyed by the column of cubeNameNum and returns the registered
	/// EffectObject so the caller can track it; only type 7 has its own placement, and every other
	/// type is stored as 0.
	/// </summary>
	public EffectObject ActivateEffect(GameObject effectObj,int cubeNameNum,int type){
		GameObject gameObj = null;
		int col = Tools.GetCol(cubeNameNum);
		Vector3 pos = GetCubeInfoFromAllCube(col).gameObj.transform.position;
		Vector3 temp = Vector3.zero;
		switch(type){
			case 7://闪电
				temp = GetFrontPosition(pos,0.7f);
				// The lightning keeps the cube's x and z after the forward offset but sits at the
				// fixed height 4.8, whatever row the cube is in.
				temp = new Vector3(temp.x,4.8f,temp.z);
				gameObj = (GameObject)GameObject.Instantiate(effectObj,temp,effectObj.transform.rotation);
				// Turns the lightning to face the main camera, then spins it about its own x axis
				// by a fixed angle.
				gameObj.transform.LookAt(Camera.mainCamera.transform);
				gameObj.transform.Rotate(Vector3.right,801f,Space.Self);
				break;
			default:
				temp = GetFrontPosition(pos,0.7f);
				// Any type other than 7 is recorded as 0, so DestroyEffectObj gives it the default
				// 0.9 s lifetime.
				type = 0;
				gameObj = (GameObject)GameObject.Instantiate(effectObj,temp,effectObj.transform.rotation);
				break;
		}
		gameObj.name = "activateEffect";
		EffectObject eo = new EffectObject(gameObj,Time.time,type);
		AddToEffectManageList(eo);
		return eo;
	}
	
	/// <summary>
	/// 激活道具爆炸特效
	/// </summary>
	public void ActivateBombEffect(int propType,int cubeNameNum,Dictionary<int,CubeInfo> cubeDic){
		// Clearing the temp list first discards any unreleased cells left from an earlier
		// lightning prop before new ones are queued.
		ShowPullCubeEffect();
		ClearTempPropEffectList();
		float lastTime = 0;
		switch(propType){
			case 1://单独炸弹
				audioSource.PlayOneShot(bombsSound);
				CubeInfo ci_1 = GetCubeInfoFromAllCube(cubeNameNum);
				if(ci_1 != null){
					Vector3 temp = GetFrontPosition(ci_1.gameObj.transform.position,1f);
					GameObject gameObj = (GameObject)GameObject.Instantiate(bombNineEffectObj,temp,bombNineEffectObj.transform.rotation);
					gameObj.name = "bombOneEffect";
					AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
				}
				break;
			case 2://一个炸弹附近的九个方块将一起爆炸
				// Keys of the 3x3 block around the bomb: adding or subtracting CubeConst.cols
				// moves one row, and adding or subtracting 1 moves one column.
				int down = cubeNameNum + CubeConst.cols;//左
				int downLeft = down - 1;//左偏上
				int downRight = down + 1;//左偏下
				int normal = cubeNameNum;//合并的
				int normalLeft = normal - 1;//正上
				int normalRight = normal + 1;//正下
				int up = cubeNameNum - CubeConst.cols;//右
				int upLeft = up -1;//右偏上
				int upRight = up + 1;//右偏下
				
				int col = Tools.GetCol(cubeNameNum);
				// Edge columns wrap round the row: with cols = 8, a key k in column 1 takes k + 7
				// as its left neighbour instead of k - 1.
				if(col == 1){
					downLeft = down + CubeConst.cols - 1;
					normalLeft = normal + CubeConst.cols - 1;
					upLeft = up + CubeConst.cols - 1;
				}else if(col == CubeConst.cols){
					downRight = down + 1 - CubeConst.cols;
					normalRight = normal + 1 - CubeConst.cols;
					upRight = normal + 1 - CubeConst.cols;
				}
				// Only one explosion effect is spawned, centred on the bomb cube itself, even
				// though the block keys are worked out above.
				lastTime = 0.2f;
				audioSource.PlayOneShot(bombsSound);
				CubeInfo ci_2 = GetCubeInfoFromAllCube(normal);
				if(ci_2 != null){
					Vector3 temp = GetFrontPosition(ci_2.gameObj.transform.position,1f);
					GameObject gameObj = (GameObject)GameObject.Instantiate(bombNineEffectObj,temp,bombNineEffectObj.transform.rotation);
					gameObj.name = "bombNineEffect";
					AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
				}
				break;
			case 4://整行炸弹
				audioSource.PlayOneShot(flameSound);
				
				// Walks right from the bomb, one key at a time, until Tools.GetRow reports a
				// different row, queueing a delayed PropEffect for each occupied cell.
				int cto = cubeNameNum;
				int rto = Tools.GetRow(cto);
				float timeToMT = 0.03f;
				lastTime = 0.01f;
				while(true){
					cto += 1;
					int tempRT = Tools.GetRow(cto);
					if(rto != tempRT) break;
					// Each step adds 0.03 s to a 0.01 s base, so the first three cells to the
					// right release after 0.04, 0.07 and 0.10 s, a flame sweeping outward.
					lastTime += timeToMT;
					CubeInfo ci_3 = GetCubeInfoFromAllCube(cto);
					if(ci_3 != null){
						AddToPropEffectList(new PropEffect(cto,ci_3.gameObj.transform.position,propType,Time.time,lastTime));
					}
				}
				
				cto = cubeNameNum;
				// The delay restarts at 0.01 for the leftward walk, so both sides spread from the
				// bomb at the same pace.
				lastTime = 0.01f;
				while(true){
					cto -= 1;
					int tempRT = Tools.GetRow(cto);
					if(rto != tempRT) break;
					lastTime += timeToMT;//0.03f
					CubeInfo ci_3 = GetCubeInfoFromAllCube(cto);
					if(ci_3 != null){
						AddToPropEffectList(new PropEffect(cto,ci_3.gameObj.transform.position,propType,Time.time,lastTime));
					}
				}
				break;
			case 3://垂直闪烁道具
				audioSource.PlayOneShot(lightningSound);
				int bo = cubeNameNum;
				// With a zero step every cell in the column gets the same 0.25 s delay and they
				// all release together.
				float timeIDC =0f;
				
				// The type 7 call places the lightning bolt at the fixed height and registers it
				// for timed removal.
				ActivateEffect(lightningEffectObj,bo,7);
				lastTime = 0.25f;
				while(true){
					// Walks down the column by whole rows and stops at the first key with no cube,
					// so a gap or the board edge ends the strike.
					bo += CubeConst.cols;
					lastTime += timeIDC;
					CubeInfo ci_4 = GetCubeInfoFromAllCube(bo);
					if(ci_4 != null){
						PropEffect pe = new PropEffect(bo,ci_4.gameObj.transform.position,propType,Time.time,lastTime);
						// Lightning cells go to the temp list, which ProcessTempBombEffect drains,
						// not to the list used by ActivatePropEffect.
						AddToTempPropEffectList(pe);
					}else{
						break;
					}
				}
				
				bo = cubeNameNum;
				lastTime = 0.25f;
				while(true){
					bo -= CubeConst.cols;
					lastTime += timeIDC;
					CubeInfo ci_4 = GetCubeInfoFromAllCube(bo);
					if(ci_4 != null){
						PropEffect pe = new PropEffect(bo,ci_4.gameObj.transform.position,propType,Time.time,lastTime);
						AddToTempPropEffectList(pe);
					}else{
						break;
					}
				}
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// 激活道具效果
	/// </summary>
	public void ActivatePropEffect(){
		// Indices of released entries are collected first and removed afterwards, so the list is
		// not changed while it is being walked.
		List<int> indexList = new List<int>();
		List<PropEffect> propEffectList = GetPropEffectList();
		for(int i =0;i<propEffectList.Count;i++){
			PropEffect pe = propEffectList[i];
			// An entry fires once the time since it was queued reaches its releaseTime delay,
			// replacing the queued entry with a timed explosion effect.
			if(Time.time - pe.activateTime >= pe.releaseTime){
				indexList.Add(i);
				Vector3 temp = GetFrontPosition(pe.pos,0.6f);
				GameObject gameObj = (GameObject)GameObject.Instantiate(bombOffColEffectObj,temp,bombOffColEffectObj.transform.rotation);
				gameObj.name = "propeffect";
				
				AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
			}
		}
		// Removing in descending order keeps the remaining indices valid: with [1, 4], removing 1
		// first would shift the target of 4 to index 3.
		indexList.Sort();
		indexList.Reverse();
		foreach(int index in indexList){
			RemovePropEffectList(index);
		}
	}
	
	/// <summary>
	/// 销毁特效对象
	/// </summary>
	public void DestroyEffectObj(){
		List<EffectObject> eoList = GetEffectManageList();
		// With nothing registered, the method returns before allocating the index list.
		if(eoList.Count <= 0) return;
		List<int> indexList = new List<int>();
		for(int i =0;i<eoList.Count;i++){
			float ct = 0;
			EffectObject eo = eoList[i];
			// Lifetime by type: 0.4 s for merge effects (3), 0.5 s for lightning (7) and 0.9 s for
			// everything else.
			switch(eo.effectType){
				case 3:
					ct = 0.4f;
					break;
				case 7:
					ct = 0.5f;
					break;
				default:
					ct = 0.9f;
					break;
			}
			// Entries whose GameObject is already null are never matched here and so remain in the
			// list.
			if(eo != null && eo.gameObj != null && (Time.time - eo.activateTime >= ct)){
				GameObject.DestroyObject(eo.gameObj);
				indexList.Add(i);
			}
		}
		// A single index needs no sorting; two or more are put in descending order so each
		// RemoveAt leaves lower indices in place.
		if(indexList.Count > 1){
			indexList.Sort();
			indexList.Reverse();
		}
		foreach(int index in indexList){
			eoList.RemoveAt(index);
		}
	}
	
	/// <summary>
	/// 激活方块销毁前的特效
	/// </summary>
	public bool ActivateEffectAtBeforeDestroyCube(int destroyType){
		// Returns true when cube destruction may go ahead and false while queued prop effects
		// still need time, so callers keep asking until it returns true.
		bool flag = false;
		switch(destroyType){
			case 0:
				return true;
			case 1://分8种类
				return true;
			case 2://相邻的三个方块消除
				return true;
			case 4:
				// For the row type this depends only on the temp list, which ActivateBombEffect
				// clears when it starts.
				return ProcessTempBombEffect();
			case 3://垂直闪烁道具
				bool lightningFlag = false;
				EffectObject eo = GetLightningEffectObj();
				// The lightning must have been active for at least 3 s, and a missing lightning
				// object keeps the result false.
				if(eo != null && Time.time - eo.activateTime >= 3){
					lightningFlag = true;
				}
				if(lightningFlag){
					return ProcessTempBombEffect();
				}
				return lightningFlag;
			default:
				return true;
		}
	}
	
	private bool ProcessTempBombEffect(){
		List<int> indexList = new List<int>();
		List<PropEffect> propEffectList = GetTempPropEffectList();
		// True only on a call that finds the list already empty, so the call that releases the
		// last cells still returns false.
		if(propEffectList.Count == 0){
			return true;
		}
		for(int i =0;i<propEffectList.Count;i++){
			PropEffect pe = propEffectList[i];
			// Same release rule and descending removal as ActivatePropEffect, but working on the
			// temp list.
			if(Time.time - pe.activateTime >= pe.releaseTime){
				indexList.Add(i);
				Vector3 temp = GetFrontPosition(pe.pos,0.6f);
				GameObject gameObj = (GameObject)GameObject.Instantiate(bombOffColEffectObj,temp,bombOffColEffectObj.transform.rotation);
				gameObj.name = "tempbombeffect";
				
				AddToEffectManageList(new EffectObject(gameObj,Time.time,0));
			}
		}
		indexList.Sort();
		indexList.Reverse();
		foreach(int index in indexList){
			RemoveTempPropEffectList(index);
		}
		return false;
	}
	
	/// <summary>
	/// 游戏是否已经结束了当前关卡的游戏
	/// </summary>
	public bool IsOverOfLevel(){
		// A role count of zero or below means the level is cleared: the time is recorded and the
		// challenge score is updated before the mode-specific steps.
		if(CubeConst.roleCount <= 0){
			CubeConst.gameOverTime = Time.time;
			UpdateChallengeLastTopScore(true);
			switch(CubeConst.GAME_MODE){
				case 1://普通模式
					break;
				case 2://挑战模式
					// In challenge mode the back action is pointed at returning to the main UI.
					Tools.SetReleaseBackwardFlag(CubeConst.BACKWARD_DareMode_BackMainUI);
					// The cleared level's saved board is dropped, so a continue starts the next one.
					JalriTo.Board.WeiboBoard.SetSettingsBinary("challenge_data", null);
					break;
			}
			return true;
		}
		return false;
	}
	
	public void InitPromptFont(List<Material> materialList){
		numFontMaterialList = materialList;
	}
	
	/// <summary>
	/// 初始化游戏常量信息
	/// </summary>
	public void InitGameConstData(){
		// Stamps the level's start time in the shared CubeConst state.
		CubeConst.gameNewLevelStartTime = Time.time;
	}
	
	/// <summary>
	/// 游戏是否结束
	/// </summary>
	public bool GameIsOver(){
		bool gameOverFlag = false;
		bool flag = false;
		// The game-over check only runs while roles remain; once the count reaches zero the level
		// counts as cleared and this returns false.
		if(CubeConst.roleCount > 0){
			flag = true;//最新添加 玩游戏中，可以放入方块直至游戏结束
		}
		if(flag){
			bool temp_1 = IsHasSameOfColorOfGameOver();
			// No possible move ends normal mode at once, but challenge mode stays alive while
			// PropService reports a prop in hand; any other mode never ends here.
			if(!temp_1){
				switch(CubeConst.GAME_MODE){
					case 1:
						gameOverFlag = true;
						break;
					case 2:
						bool temp_2 = PropService.isHasProp();
						if(!temp_2){
							gameOverFlag = true;
						}
						break;
				}
			}
		}
		// The result is also mirrored into CubeConst.GAME_OVER_TEMP_FLAG, so other code can read
		// it without calling this again.
		if(gameOverFlag){
			CubeConst.GAME_OVER_TEMP_FLAG = true;
		}else{
			CubeConst.GAME_OVER_TEMP_FLAG = false;
		}
		return gameOverFlag;
	}
	
	/// <summary>
	/// 管子中是否还有道具
	/// </summary>
	private bool IsHasPropInCylinder(){
		// True as soon as any cube on the board has type 3, meaning a prop is still in play.
		foreach(KeyValuePair<int,CubeInfo> kvp in GetAllCube()){
			if(kvp.Value.type == 3){//因为存在道具，游戏并不结束
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 是否游戏结束条件指出
	/// </summary>
	private bool IsHasSameOfColorOfGameOver(){
		bool resultFlag = false;
		// True means a move is still possible, despite the name: an empty board returns true, as
		// does any board holding a prop cube.
		if(GetAllCube().Count <=0 ){//已经没有方块了
			return true;
		}
		foreach(KeyValuePair<int,CubeInfo> kvp in GetAllCube()){
			if(kvp.Value.type == 3){//因为存在道具，游戏并不结束
				return true;
			}
			// Only type 1 cubes start a match, but their neighbours are compared by colour alone,
			// whatever the neighbours' type.
			if(kvp.Value.type != 1) continue;
			
			int oldCubeNameNum = kvp.Key;
			int down = kvp.Key + CubeConst.cols;//左                  // n(cols)     n-cols
			int up = kvp.Key - CubeConst.cols;//右          // n-1                   n+1
			int left = kvp.Key - 1;//上
			int right = kvp.Key + 1;//下
			int col = Tools.GetCol(kvp.Key);
			// The left and right neighbours wrap round the row at the edge columns, as in the bomb
			// block, so column 1 and the last column count as adjacent.
			if(col == 1){
				left = kvp.Key + CubeConst.cols - 1;
			}else if(col == CubeConst.cols){
				right = kvp.Key + 1 - CubeConst.cols;
			}
			int destroyCubeColor = kvp.Value.color;
			
			CubeInfo info1 = GetCubeInfoFromAllCube(down);//左边方块
			CubeInfo info2 = GetCubeInfoFromAllCube(up);//右边方块
			CubeInfo info3 = GetCubeInfoFromAllCube(left);//上边方块
			CubeInfo info4 = GetCubeInfoFromAllCube(right);//下边方块
			// The first same-coloured neighbour found is enough; false is returned only when no
			// type 1 cube has one.
			if(info1 != null && info1.color == destroyCubeColor)
			{
				return true;
			}
			if(info2 != null && info2.color == destroyCubeColor)
			{
				return true;
			}
			if(info3 != null && info3.color == destroyCubeColor)
			{
				return true;
			}
			if(info4 != null && info4.color == destroyCubeColor)
			{
				return true;
			}
		}
		return resultFlag;
	}
	
	/// <summary>
	/// 处理提示数字
	/// </summary>
	public void ProcessPromptFont(bool destryFlag){
		lock(new object()){
		Dictionary<int,PromptFontInfo> dict = GetPromptFontDic();
		// An empty dictionary also resets the prompt font index, so numbering starts over the next
		// time prompts appear.
		if(dict.Count <= 0){
			CubeConst.promptFontIndex = 0;
			return;
		}
		List<int> indexList = new List<int>();
		foreach(KeyValuePair<int,PromptFontInfo> kvp in dict){
			if(kvp.Value == null || kvp.Value.gameObj == null){
				continue;
			}else if(!kvp.Value.gameObj.transform.animation.isPlaying){
				indexList.Add(kvp.Key);
				GameObject.DestroyObject(kvp.Value.gameObj);
			}
		}
		// Keys are removed after the loop because changing a Dictionary while a foreach walks it
		// throws InvalidOperationException.
		foreach(int index in indexList){
			RemoveFromPromptFontDic(index);
		}
		}
	}
	
	/// <summary>
	/// Returns 2 when the clicked cube belongs to the current selection and 0 otherwise; type 0
	/// tests membership in the same-colour group, while positive types compare against
	/// CubeConst.SelectedCubeName, and negative types always give 0.
	/// </summary>
	public int CheckClickNum(int cubeNameNum,int destroyCubeType){
		//get same of color cube
		//destroyCubeType  0 is hole  1 is eight  2 three rows
		if(destroyCubeType == 0){
			foreach(KeyValuePair<int,CubeInfo> kvp in GetSameOfColorCubeDic()){
				if(kvp.Key ==cubeNameNum){
					return 2;
				}
			}
		}else if(destroyCubeType > 0){
			if(cubeNameNum == CubeConst.SelectedCubeName){
				return 2;
			}
		}
		return 0;
	}
	
	public void TakeOutCube(){
		foreach(KeyValuePair<int,CubeInfo> kvp in GetSameOfColorCubeDic()){
			// Pulls every cube of the same-colour group 0.5 toward the front;
			// ResetSelectedCubePosition moves them back by the same amount, so the two calls must
			// be paired.
			Vector3 temp = GetFrontPosition(kvp.Value.gameObj.transform.position,0.5f);
			kvp.Value.gameObj.transform.position = temp;
		}
	}
	
	public bool ResetSelectedCubePosition(){
		foreach(KeyValuePair<int,CubeInfo> kvp in GetSameOfColorCubeDic()){
			if(kvp.Value != null && kvp.Value.gameObj != null){
				// Uses the negative of TakeOutCube's offset, returning the group to where it was,
				// and skips entries whose object is gone.
				Vector3 temp = GetFrontPosition(kvp.Value.gameObj.transform.position,-0.5f);
				kvp.Value.gameObj.transform.position = temp;
			}
		}
		// Always returns false.
		return false;
	}
	
	private int GetSmallLevelStarCountFromBigLevelDB(int currentLevel){
		// Reads the big level named by CubeConst.BigLevel and maps sub-levels 1 to 6 onto its six
		// level records; missing data or any other level number gives 0.
		BigLevel bl = new XmlManager().ReadBigLevelModeDB(CubeConst.BigLevel);
		if(bl == null){
			return 0;
		}
		switch(currentLevel){
			case 1:
				return bl.firstLevel.starCount;
			case 2:
				return bl.secondLevel.starCount;
			case 3:
				return bl.thirdLevel.starCount;
			case 4:
				return bl.fourthLevel.starCount;
			case 5:
				return bl.fivethLevel.starCount;
			case 6:
				return bl.sixthLevel.starCount;
			default:
				return 0;
		}
	}
	
	//上传玩家的普通模式分数
	public void UploadLevelModeScore(){
		// Uploads only when PluginInterface reports a network signal and the player is logged in
		// to the board service; otherwise nothing is sent.
		if(PluginInterface.GetNetSignal() != 0 && JalriTo.Board.WeiboBoard.IsWeiboLogin()){
			int preScore = GetLevelModeScoreByLevel();
			// The higher of the stored level score and the current score is sent, so a weaker
			// replay does not lower the board entry.
			preScore = Mathf.Max(preScore,CubeConst.SCORE);
			// The leaderboard level is the two numbers' decimal digits joined: BigLevel 2 and
			// level 3 give "23", parsed to 23.
			int level = int.Parse(CubeConst.BigLevel + String.Empty + CubeConst.level);
			JalriTo.Board.WeiboBoard.UpdateScore(null, // 程序员名字
			                                      level, // 排行榜1 关卡数
			                                      preScore, // 排行榜2 总分数
			                                      0, // 排行榜3
			                                      0, // 排行榜4
												  0, // 排行榜5
												  0, // 成就点
			                                      new JalriTo.Board.WEIBO_UPDATESCORE_CALLBACK(this.OnUpdateLevelModeScore)); // 上传进度回调
		}
	}

	public void OnUpdateLevelModeScore(JalriTo.Board.WeiboState state, int scoreGroup, object callbackarg){
	}
	
	public void ShowPassLevelUI(GameObject passLevelDareModeUI,GameObject PassLevelLevelModeUI,
		GameObject bottomRight,GameObject continueGame1UI,GameObject continueGame2UI,GameObject rightTop){
		// These in-game widgets are hidden before either pass panel is shown.
		List<GameObject> hiddenList = new List<GameObject>();
		hiddenList.Add(bottomRight);
		hiddenList.Add(continueGame1UI);
		hiddenList.Add(continueGame2UI);
		hiddenList.Add(rightTop);
		
		int channelFlagValue = PluginInterface.GetChannelIDIndex();
		Tools.HideUI(hiddenList);
		switch(CubeConst.GAME_MODE){
			case 1:
				Tools.SetBackwardEventFlag(CubeConst.BACKWARD_LEVELMODE_PassLevel);
				PassLevelLevelModeUI.SetActiveRecursively(true);
				
				Transform passLevel_Panel_Uni = Tools.GetChildByName(PassLevelLevelModeUI.transform,"Panel");
				Transform passLevel_MainPanel_Into_Uni = Tools.GetChildByName(passLevel_Panel_Uni.transform,"mainPanelInfo");
				Transform passLevelModePassLevel_HighScore_Bar = Tools.GetChildByName(passLevel_MainPanel_Into_Uni,"HighScoreBar");
				// The high-score bar and button list start hidden; ShowPassLevelBtn later builds
				// and shows the buttons.
				passLevelModePassLevel_HighScore_Bar.gameObject.SetActiveRecursively(false);
				Transform passLevelModePassLevel_BtnListObj_Uni = Tools.GetChildByName(passLevel_MainPanel_Into_Uni,"BtnListObj");
				passLevelModePassLevel_BtnListObj_Uni.gameObject.SetActiveRecursively(false);
				
				UploadLevelModeScore();
				break;
			case 2:
				Tools.SetBackwardEventFlag(CubeConst.BACKWARD_DareMode_PassLevel);
				passLevelDareModeUI.SetActiveRecursively(true);
				
				Transform passDareModePassLevel_Panel_Uni = Tools.GetChildByName(passLevelDareModeUI.transform,"Panel");
				Transform passDareModePassLevel_Record_Uni = Tools.GetChildByName(passDareModePassLevel_Panel_Uni,"record");
				passDareModePassLevel_Record_Uni.gameObject.SetActiveRecursively(false);
				
				Transform passDareModeModePassLevel_MainPanel_Into_Uni = Tools.GetChildByName(passDareModePassLevel_Panel_Uni,"mainPanelInfo");
				Transform passDareModeModePassLevel_BtnListObj_Uni = Tools.GetChildByName(passDareModeModePassLevel_MainPanel_Into_Uni,"BtnListObj");
				passDareModeModePassLevel_BtnListObj_Uni.gameObject.SetActiveRecursively(false);
				Transform passDareModePassLevelLabel_Coins_Uni = Tools.GetChildByName(passDareModeModePassLevel_MainPanel_Into_Uni,"Lbl_Coins");
				// Shows the converted coin count and the level just cleared on the challenge pass
				// panel.
				passDareModePassLevelLabel_Coins_Uni.GetComponent<UILabel>().text = "" + Tools.GetConvertCoins();
				Transform passDareModePassLevelLabel_Level_Uni = Tools.GetChildByName(passDareModeModePassLevel_MainPanel_Into_Uni,"Lbl_Level");
				passDareModePassLevelLabel_Level_Uni.GetComponent<UILabel>().text = "LEVEL " + CubeConst.level;
				
				int ahighscore0 = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
				int alevel0 = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel", 0);
				// New bests are saved locally with separate updated flags for the board service
				// and for the Unity Social user, so each can be synced on its own.
				if(CubeConst.SCORE > ahighscore0){
					JalriTo.Board.WeiboBoard.SetSettings("ahighscore", CubeConst.SCORE.ToString());
					JalriTo.Board.WeiboBoard.SetSettings("ahighscore_updated", "1");
					JalriTo.Board.WeiboBoard.SetSettings("ahighscore_updated_gamecenter", "1");
				}
				if(CubeConst.level > alevel0){
					JalriTo.Board.WeiboBoard.SetSettings("alevel", CubeConst.level.ToString());
					JalriTo.Board.WeiboBoard.SetSettings("alevel_updated", "1");
					JalriTo.Board.WeiboBoard.SetSettings("alevel_updated_gamecenter", "1");
				}
				if(PluginInterface.GetNetSignal() != 0){
					if(JalriTo.Board.WeiboBoard.IsWeiboLogin())
					{
						int ahighscore1 = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
						int alevel1 = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel", 0);
						int ahighscore_updated = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore_updated", 0);
						int alevel_updated = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel_updated", 0);
						// Pushes the stored best score and level only when one of the
						// board-service updated flags is 1.
						if(ahighscore_updated == 1 || alevel_updated == 1){
							JalriTo.Board.WeiboBoard.UpdateScore(null, // 程序员名字
							                                      0, // 排行榜1 关卡数
							                                      ahighscore1, // 排行榜2 总分数
							                                      alevel1, // 排行榜3
							                                      0, // 排行榜4
																  0, // 排行榜5
																  0, // 成就点
							                                      new JalriTo.Board.WEIBO_UPDATESCORE_CALLBACK(this.onUpdateScore)); // 上传进度回调
						}
					}
					if(Social.localUser.authenticated){
						//游戏中心
						int ahighscore1 = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore", 0);
						int alevel1 = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel", 0);
						int ahighscore_updated_gamecenter = JalriTo.Board.WeiboBoard.GetSettingsInt("ahighscore_updated_gamecenter", 0);
						int alevel_updated_gamecenter = JalriTo.Board.WeiboBoard.GetSettingsInt("alevel_updated_gamecenter", 0);
						if(ahighscore_updated_gamecenter == 1){
						}
						if(alevel_updated_gamecenter == 1){
						}
					}
				}
				break;
		}
		// The achievement call runs for every game mode after the mode-specific panel work.
		GetAchievementAction(8,0);
	}
	
	public void ShowPassLevelBtn(GameObject passLevelDareModeUI,GameObject PassLevelLevelModeUI){
		switch(CubeConst.GAME_MODE){
			case 1:
				Transform passLevel_Panel_Uni = Tools.GetChildByName(PassLevelLevelModeUI.transform,"Panel");
				Transform passLevel_MainPanel_Into_Uni = Tools.GetChildByName(passLevel_Panel_Uni.transform,"mainPanelInfo");
				Transform passLevelModePassLevel_BtnListObj_Uni = Tools.GetChildByName(passLevel_MainPanel_Into_Uni,"BtnListObj");
				// A channel flag of 0 hides the share button and gives the button-list component
				// no share button to drive.
				if(CubeConst.CHANNEL_ID_FLAG == 0){
					passLevelModePassLevel_BtnListObj_Uni.gameObject.SetActiveRecursively(true);
					GameObject twitterBtnObj = Tools.GetChildByName(passLevelModePassLevel_BtnListObj_Uni,"TritterBtnObj").gameObject;
					twitterBtnObj.SetActiveRecursively(false);
					
					PassLevelModeBtnList pm = passLevelModePassLevel_BtnListObj_Uni.gameObject.GetComponent<PassLevelModeBtnList>();
					// Any existing button-list component is destroyed and a fresh one added, so
					// each pass screen starts with new component state.
					if(pm != null){
						GameObject.DestroyObject(pm);
					}
					PassLevelModeBtnList pmbl = passLevelModePassLevel_BtnListObj_Uni.gameObject.AddComponent<PassLevelModeBtnList>();
					pmbl.twitterBtnObj = null;
				}else{
					GameObject tritterBtnObj = Tools.GetChildByName(passLevelModePassLevel_BtnListObj_Uni,"TritterBtnObj").gameObject;
					GameObject twitterBtn = Tools.GetChildByName(tritterBtnObj.transform,"TritterBtn").gameObject;
					UISprite twitterBtnBackground = Tools.GetChildByName(twitterBtn.transform,"Background").gameObject.GetComponent<UISprite>();
					
					bool firstFlag = false;
					// A share made just now leaves the button greyed and disabled, and only an
					// enabled button is handed to the new component.
					if(Tools.AlreadySharedJustNow()){
						twitterBtnBackground.spriteName =@"ingame_sina_dead";
						twitterBtn.GetComponent<UIButton>().enabled = false;
					}else{
						firstFlag = true;
						twitterBtnBackground.spriteName = @"ingame_sina";
						twitterBtn.GetComponent<UIButton>().enabled = true;
					}
					
					passLevelModePassLevel_BtnListObj_Uni.gameObject.SetActiveRecursively(true);
					// The U350 child is hidden once a share has already happened today and shown
					// otherwise.
					bool firstupdate = Tools.TodayIsSharedTwitter();
					if(firstupdate){
						Tools.GetChildByName(twitterBtn.transform,"U350").gameObject.SetActiveRecursively(false);
					}else{
						Tools.GetChildByName(twitterBtn.transform,"U350").gameObject.SetActiveRecursively(true);
					}
					
					PassLevelModeBtnList pm = passLevelModePassLevel_BtnListObj_Uni.gameObject.GetComponent<PassLevelModeBtnList>();
					if(pm != null){
						GameObject.DestroyObject(pm);
					}
					PassLevelModeBtnList pmbl = passLevelModePassLevel_BtnListObj_Uni.gameObject.AddComponent<PassLevelModeBtnList>();
					if(firstFlag){
						pmbl.twitterBtnObj = twitterBtn;
					}else{
						pmbl.twitterBtnObj = null;
					}
				}
				
				// Big level 6, sub-level 6 has no next level, so the next button is hidden and the
				// remaining buttons are moved to fill the space.
				if(CubeConst.BigLevel == 6 && CubeConst.level == 6){
					Tools.GetChildByName(passLevelModePassLevel_BtnListObj_Uni,"nextLevelBtnObj").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(passLevelModePassLevel_BtnListObj_Uni,"menuLevelBtnObj").gameObject.transform.localPosition = new Vector3(-160,-467,0);
					Tools.GetChildByName(passLevelModePassLevel_BtnListObj_Uni,"retryLevelBtnObj").gameObject.transform.localPosition = new Vector3(141,-467,0);
					if(CubeConst.CHANNEL_ID_FLAG != 0){
						Tools.GetChildByName(passLevelModePassLevel_BtnListObj_Uni,"TritterBtnObj").gameObject.transform.localPosition = new Vector3(-160,-598,0);
					}
				}
				break;
			case 2:
				Transform passDareModePassLevel_Panel_Uni = Tools.GetChildByName(passLevelDareModeUI.transform,"Panel");
				Transform passDareModeModePassLevel_MainPanel_Into_Uni = Tools.GetChildByName(passDareModePassLevel_Panel_Uni.transform,"mainPanelInfo");
				Transform passDareModeModePassLevel_BtnListObj_Uni = Tools.GetChildByName(passDareModeModePassLevel_MainPanel_Into_Uni,"BtnListObj");
				passDareModeModePassLevel_BtnListObj_Uni.gameObject.SetActiveRecursively(true);
				
				// Challenge mode also rebuilds its button-list component from scratch each time
				// the buttons are shown.
				PassDareModeBtnList pdm = passDareModeModePassLevel_BtnListObj_Uni.gameObject.GetComponent<PassDareModeBtnList>();
				if(pdm != null){
					GameObject.DestroyObject(pdm);
				}
				passDareModeModePassLevel_BtnListObj_Uni.gameObject.AddComponent<PassDareModeBtnList>();
				break;
		}
	}
}
