/*
 * Runs the board side of a tap in the cube game. IsHasSameOfColorCube fills the same-color
 * dictionary from the tapped slot, and DestroySameOfColorCube scores and removes that group, then
 * calls IsHasDown, which counts how many empty cells each falling cube drops and sets its fall
 * speed. SmoothMove steps the falling cubes toward their target rows by Time.deltaTime and returns
 * true once none is still moving, and UpdateDownName reads the same cell counts to re-key them
 * into their new slots and empty the falling dictionary. Cube slots are numbers used both as
 * dictionary keys and as GameObject names, and subtracting CubeConst.cols from a slot gives the
 * slot one row below. Scores, combo counts and level numbers live in static CubeConst fields
 * shared by AddScore, PlayComboAnimation and ProcessFlyCombar, while ProcessFlyScore spawns GUI
 * digit textures that flyScore raises, fades and destroys after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using Color = UnityEngine.Color;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
public partial class CubeService : CubeDB {
 
	public void InitLevelLabel (UILabel levelLabel) {
		
		// Mode 1 shows both level numbers, so BigLevel 2 and level 3 give "STAGE 2M3", and any
		// other mode gives "LEVEL 3".
		if(CubeConst.GAME_MODE == 1){
			levelLabel.text="STAGE "+CubeConst.BigLevel+"M"+CubeConst.level;
		}else{
			levelLabel.text="LEVEL "+CubeConst.level;
		}
	}
	public void PlayClickBtnSound(){
			audioSource.PlayOneShot(clickBtnSound);
	}
	public void PlayShowDialogSound(){
			audioSource.PlayOneShot(showDialogBoxSound);
	}
	public void PlayNoSameColorSound(){
		audioSource.PlayOneShot(noSameColorSound);
	}
	public void InitScoreLabel(UILabel scoreLabel){
		// Shows the running total in CubeConst.SCORE, not the per-level Leve_SCORE.
		string scoreStr= GetNewScore()+string.Empty;
		scoreLabel.text = scoreStr;
	}

	private int GetNewScore(){
		return CubeConst.SCORE;
		
	}

	public bool IsHasDown (List<int> layerCubeOnDestroyCube) {
		// Cell counts are computed for the falling cubes before the emptiness check, and every
		// other cube's count is reset to zero. Speeds are only recomputed when at least one cube
		// falls, and the result tells the caller whether SmoothMove has work to do.
		ComputeMoveCellNum (GetDownCubeDic());
		if (GetDownCubeDic().Count > 0) {
			ComputeDownCubeSpeed (GetDownCubeDic (), layerCubeOnDestroyCube);
			return true;
		}
		return false;
		
	}
	/// <summary>
	/// A non-empty dictionary extends the current streak. An empty one ends it: the last streak
	/// total moves into DestroyCombarRoleCount, which ProcessFlyCombar later turns into score and
	/// then resets.
	/// </summary>
	private void PlayComboAnimation (Dictionary<int, CubeInfo> roleFallingDic) {
		//为消除生成新方块计数(COMBO显示计数)
		
		if(roleFallingDic.Count>0){
			CubeConst.SavedRoleCount+=roleFallingDic.Count;
			CubeConst.LastSaveRoleCount=CubeConst.SavedRoleCount;
			// Reports achievement 2 with the cumulative streak count, not just this batch.
			GetAchievementAction(2,CubeConst.SavedRoleCount);
		}else{
			CubeConst.SavedRoleCount=0;
			if(CubeConst.LastSaveRoleCount>0){
				CubeConst.DestroyCombarRoleCount=CubeConst.LastSaveRoleCount;
				CubeConst.LastSaveRoleCount = 0;
			}
		}

		if (roleFallingDic.Count > 0) {
			
			// Counts falling roles per role_type, so types 1, 1 and 3 give {1:2, 3:1} and a total
			// of 3.
			Dictionary<int,int> roleTypeJunghum = new Dictionary<int,int>();
			foreach(KeyValuePair<int, CubeInfo> item in roleFallingDic){
				int roleCount=0;
				if(roleTypeJunghum.ContainsKey(item.Value.role_type)){

					roleTypeJunghum.TryGetValue(item.Value.role_type,out roleCount);
					roleCount ++;
					roleTypeJunghum.Remove(item.Value.role_type);
					roleTypeJunghum.Add(item.Value.role_type,roleCount);
				}else{
					roleTypeJunghum.Add (item.Value.role_type,1);
				}
			}
			GameObject comboRolePrefab = (GameObject)Resources.Load ("publicPrefabs/comboRole");
			GameObject roleObj = null;
			int roleTotaleCount = 0;
			foreach(KeyValuePair<int,int> item in roleTypeJunghum){
				roleTotaleCount+=item.Value;
			}
			Transform comboBarTransform = Tools.GetChildByName(comboUIPanel.transform,"comboBar");
			if(comboBarTransform!=null){
				//显示combo
				DestroyAnimaOfComboBar destroyAnimaOfComboBar = comboBarTransform.gameObject.GetComponent<DestroyAnimaOfComboBar>();
				if(destroyAnimaOfComboBar!=null){
					int saveRoleCount = CubeConst.SavedRoleCount;
					int digit1Num=0;
					int digit2Num=0;
					// Splits the streak count into two digit materials: 27 gives digits 2 and 7,
					// and 5 gives 5 and 0. Only the first two characters are read. A zero digit
					// leaves that child's current material unchanged.
					if(saveRoleCount<10){
						digit1Num=saveRoleCount;
						digit2Num=0;
					}else{
						digit1Num=int.Parse(saveRoleCount.ToString().Substring(0,1));
						digit2Num=int.Parse(saveRoleCount.ToString().Substring(1,1));
					}

					if(digit1Num>0){

						Tools.GetChildByName(comboBarTransform.transform,"digit1").renderer.material = numFontMaterialList[digit1Num];
					}
					if(digit2Num>0){
						Tools.GetChildByName(comboBarTransform.transform,"digit2").renderer.material = numFontMaterialList[digit2Num];
					}
				}
			}
			
			// Spawns one comboRole object per distinct role type. Each object gets the total count
			// of all types, while the per-type count is appended to Tools.roleFallingCountList in
			// dictionary order.
			foreach(KeyValuePair<int,int> item in roleTypeJunghum){
				roleObj = (GameObject)Object.Instantiate(comboRolePrefab,comboRolePrefab.transform.position,comboRolePrefab.transform.rotation);
				DestroyAnimaOfComboRole destroyAnimaOfComboRole = roleObj.GetComponent<DestroyAnimaOfComboRole>();
				destroyAnimaOfComboRole.roleFallingUIPanel=comboUIPanel;
				destroyAnimaOfComboRole.comboBarPrefab = (GameObject)Resources.Load("publicPrefabs/comboBar");
				destroyAnimaOfComboRole.comboEffectPrefab = (GameObject)Resources.Load("publicPrefabs/showComboEffect");
				destroyAnimaOfComboRole.numMaterialList=numFontMaterialList;
				destroyAnimaOfComboRole.roleCount = roleTotaleCount;
				Tools.roleFallingCountList.Add(item.Value);
				// Hides five of the prefab's figure children so one stays visible: 0 keeps "man",
				// 4 keeps "Dinosaur", 1 keeps "women", 5 keeps "luoli", 2 keeps "panda" and 3
				// keeps "squirrel". Any other role_type hides none.
				switch(item.Key){
				case 0:
					Tools.GetChildByName(roleObj.transform,"Dinosaur").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"luoli").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"panda").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"squirrel").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"women").gameObject.SetActiveRecursively(false);
					break;
				case 4:
					Tools.GetChildByName(roleObj.transform,"luoli").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"man").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"panda").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"squirrel").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"women").gameObject.SetActiveRecursively(false);
					break;
				case 1:
					Tools.GetChildByName(roleObj.transform,"Dinosaur").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"luoli").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"man").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"panda").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"squirrel").gameObject.SetActiveRecursively(false);
					break;
				case 5:
					Tools.GetChildByName(roleObj.transform,"Dinosaur").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"man").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"panda").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"squirrel").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"women").gameObject.SetActiveRecursively(false);
					break;
				case 2:
					Tools.GetChildByName(roleObj.transform,"Dinosaur").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"luoli").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"man").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"squirrel").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"women").gameObject.SetActiveRecursively(false);
					break;
				case 3:
					Tools.GetChildByName(roleObj.transform,"Dinosaur").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"luoli").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"man").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"panda").gameObject.SetActiveRecursively(false);
					Tools.GetChildByName(roleObj.transform,"women").gameObject.SetActiveRecursively(false);
					break;
				}
				roleObj.name="comboRole";
				roleObj.transform.parent=comboUIPanel.transform;
				roleObj.transform.localPosition = new Vector3(310f,-17.92f,0f);
				roleObj.transform.localScale = new Vector3(450f,450f,450f);
			}
		}
	}
	
	/// <summary>
	/// Sets how fast each falling cube drops. All cubes are zeroed first, so only the cubes in
	/// downCube keep a speed. The value grows with the square of the height above the lowest
	/// falling row. Rows six or more above it copy the last speed computed in dictionary order, or
	/// get their own when none is computed yet.
	/// </summary>
	private void ComputeDownCubeSpeed (Dictionary<int, CubeInfo> downCube, List<int> layerCubeOnDestroyCube) {
		foreach (KeyValuePair<int, CubeInfo> item in GetAllCube()) {
			item.Value.downSpeed = 0;
		}
		// Starting at CubeConst.rows makes any real row lower. The lowest falling row becomes
		// height 1 in the formula below.
		int minRow = CubeConst.rows;
		foreach (KeyValuePair<int, CubeInfo> item in downCube) {
			int row = Tools.GetRow (item.Key);
			if (row < minRow) {
				minRow = row;
			}
		}
		float previousSpeed = 0 ;
		int maxHeight = minRow + 6;
		// For example, with minRow 2, a type-2 cube at row 4 gets 0.27 + 3² × 0.012 = 0.378 and
		// other types get 0.25 + 9 × 0.01 = 0.34. SmoothMove divides by this value, so a larger
		// downSpeed makes the cube fall more slowly.
		foreach (KeyValuePair<int, CubeInfo> item in downCube) {
			int row = Tools.GetRow (item.Key);
			if (row >= maxHeight && previousSpeed > 0) {
				item.Value.downSpeed = previousSpeed;
			} else {
				if(item.Value.type == 2){
					item.Value.downSpeed = 0.27f + Mathf.Pow ((row  - minRow + 1), 2) * 0.012f;
					
				}else{
					item.Value.downSpeed = 0.25f + Mathf.Pow ((row  - minRow + 1), 2) * 0.01f;
				}
				previousSpeed = item.Value.downSpeed;
			}
		}
	}
	public void ResetCubeMoveCellNum () {
		foreach (KeyValuePair<int, CubeInfo> item in GetAllCube()) {
			item.Value.needDownCellNum = 0;
		}
	}
	public void ComputeMoveCellNum(Dictionary<int, CubeInfo> downCubeDic) {
		// Emptying this list here lets type-2 cubes trigger their landing effects again in the
		// next fall.
		smoothMoveTempList.Clear();
		ResetCubeMoveCellNum ();
		foreach(KeyValuePair<int, CubeInfo> item in downCubeDic){
			int index = item.Key ;
			int nameNum = 0 ;
			// Walks down the column one row at a time and counts empty slots under the cube. With
			// cols 5 and key 17, it checks 12, 7 and 2, so if 12 and 2 are empty the cube drops 2
			// cells. The walk stops on reaching 0 or going below it, so slot 0 is never checked.
			while (true) {
				index -= CubeConst.cols;
				if (index < 0) {
					break;
				}
				if (index == 0) {
					break;
				}				
				if (GetCubeInfoFromAllCube (index) == null) {
					nameNum ++ ;
				}
			}
			item.Value.needDownCellNum = nameNum;
		}
	}
	//平滑移动
	public bool SmoothMove () {
		bool f = true;
		// The per-frame step is 3.2 × deltaTime / downSpeed × needDownCellNum, so cubes that drop
		// more cells cover more distance per frame and arrive at about the same time.
		float currentSpeed = 3.2f * Time.deltaTime;
		foreach (KeyValuePair<int, CubeInfo> item in GetDownCubeDic ()) {
			Vector3 newPos = item.Value.gameObj.transform.position + Vector3.down * (currentSpeed/ item.Value.downSpeed) * item.Value.needDownCellNum;
			// Names still hold the starting slot during the fall, because only UpdateDownName
			// renames them. Name 17 with 2 cells and cols 5 targets slot 7, placed at y =
			// GetRow(7) − 1.
			int newNameNum = (int.Parse (item.Value.gameObj.name) - (item.Value.needDownCellNum * CubeConst.cols));
			Vector3 posTemp = new Vector3 (item.Value.gameObj.transform.position.x, Tools.GetRow (newNameNum)-1, item.Value.gameObj.transform.position.z);
			if (posTemp != item.Value.gameObj.transform.position) {
				// Once the next step would pass the target, the cube is snapped onto it, and the
				// return value stays true for that cube.
				if (newPos.y <= posTemp.y) {
					//生成灰尘
					if (IsExistsDustEffectCubeName(item.Key)){
						// The dust is placed half a unit below the target, then moved 0.7 along
						// GetFrontPosition.
						Vector3 newPosition = new Vector3(posTemp.x,posTemp.y-0.5f,posTemp.z);
						Vector3 newFrontPosition = GetFrontPosition(newPosition,0.7f);
						GameObject dustEffectPrefab = (GameObject)Resources.Load("publicPrefabs/dustEffectObj");
						GameObject newDustEffectPrefab = (GameObject)Object.Instantiate(dustEffectPrefab,newFrontPosition,dustEffectPrefab.transform.rotation);
						newDustEffectPrefab.name="smoothmovedown";
					}
					if(item.Value.type==2){
						//延迟移动平滑动画以影响落效果
						if(!smoothMoveTempList.Contains(int.Parse(item.Value.gameObj.name.ToString()))){
							item.Value.gameObj.transform.position=new Vector3(posTemp.x, posTemp.y-CubeConst.CubeRolePersonPosY, posTemp.z);
							DestroySomeingHeadOfRole(item.Value.gameObj);
							item.Value.gameObj.animation.CrossFade("4",0.2f);
							AddCoolPerfectFantasticAnima(item.Value);
							smoothMoveTempList.Add(int.Parse(item.Value.gameObj.name.ToString()));
						}
						
					}else if(item.Value.type==3){
						item.Value.gameObj.transform.position = new Vector3 (posTemp.x, posTemp.y-0.5f, posTemp.z);
						
					}else{
						item.Value.gameObj.transform.position = posTemp;
					}
				} else {
					// Any cube still above its target makes the whole call return false.
					f = false;
					item.Value.gameObj.transform.position = newPos;
				}
			}
		}
		return f;
	}

	//增加大悲实惠三种动画，及声音
	private void AddCoolPerfectFantasticAnima(CubeInfo roleInfo){
		if(roleInfo==null){
			return;
		}else{
			// The role type sets how high the text appears above the role. Type 5 or any unlisted
			// type gets no lift.
			int itemNeedDownCellNum = roleInfo.needDownCellNum;
			float delta = 0f;
			switch(roleInfo.role_type){
			case 0:
				delta=1.5f;
				break;
			case 1:
				delta=1.5f;
				break;
			case 2:
				delta=1f;
				break;
			case 3:
				delta=1.35f;
				break;
			case 4:
				delta=1.1f;
				break;
			}
			Vector3 rolePosition = CubeService.GetFrontPosition(roleInfo.gameObj.transform.position,0.8f);
			rolePosition = new Vector3(rolePosition.x,rolePosition.y+delta,rolePosition.z);
			// Drops of 2 cells give "cool", 3 or 4 give "perfect" and 5 or more give "fantastic".
			// Drops of 0 or 1 spawn nothing. The text is parented to the role so it follows it.
			if(itemNeedDownCellNum==2){
				audioSource.PlayOneShot(coolSound);
				GameObject coolFontObj = (GameObject)Resources.Load("publicPrefabs/coolFontObj");
				GameObject newCoolFontObj = (GameObject)Object.Instantiate(coolFontObj,rolePosition,coolFontObj.transform.rotation);
				newCoolFontObj.transform.parent=roleInfo.gameObj.transform;
				newCoolFontObj.name="CoolAnim";
			}else if(itemNeedDownCellNum==3||itemNeedDownCellNum==4){
				audioSource.PlayOneShot(perfectSound);
				GameObject perfectFontObj = (GameObject)Resources.Load("publicPrefabs/perfectFontObj");
				GameObject newPerfectFontObj = (GameObject)Object.Instantiate(perfectFontObj,rolePosition,perfectFontObj.transform.rotation);
				newPerfectFontObj.transform.parent=roleInfo.gameObj.transform;
				newPerfectFontObj.name="PerfectAnim";
				
			}else if(itemNeedDownCellNum>=5){
				audioSource.PlayOneShot(fantisticSound);
				GameObject fantasticFontObj = (GameObject)Resources.Load("publicPrefabs/fantasticFontObj");
				GameObject newFantasticFontObj = (GameObject)Object.Instantiate(fantasticFontObj,rolePosition,fantasticFontObj.transform.rotation);
				newFantasticFontObj.transform.parent=roleInfo.gameObj.transform;
				newFantasticFontObj.name="FantasticAnim";
			}
		}
		
	}
	//下落时，去掉头上的信件或彩虹气球
	private void DestroySomeingHeadOfRole (GameObject role) {
		// Either child may be missing, and each one is destroyed only if found.
		Transform soundWaveTransform = Tools.GetChildByName(role.transform,"SOSAnimeObj");
		Transform infoTransform = Tools.GetChildByName(role.transform,"WaitAnimeObj");
		if(soundWaveTransform!=null){
			Object.DestroyObject(soundWaveTransform.gameObject);
		}
		if(infoTransform!=null){
			Object.DestroyObject(infoTransform.gameObject);
		}
	}
	
	//用于处理正常掉落造成的角色数据不对(有些角色数据一直处于掉的状态)
	public void RisingCube(){
		foreach (KeyValuePair<int, CubeInfo> item in GetDownCubeDic ()) {
			// A lifted cube no longer equals its target position, so the next SmoothMove pass
			// handles it as not yet landed.
			Vector3 posTemp=item.Value.gameObj.transform.position;
			item.Value.gameObj.transform.position = new Vector3(posTemp.x,posTemp.y+0.1f,posTemp.z);
		}
	}
	/// <summary>
	/// Sorts in ascending order of index_Name, the slot recorded before the move.
	/// </summary>
	int sortCubeInfo(CubeInfo left,CubeInfo right){
		if(left.index_Name>right.index_Name){
			return 1;
		}else if(left.index_Name == right.index_Name){
			return 0;
		}else{
			return -1;
		}
	}
	
	public void UpdateDownName () {
		// The current key is stored in index_Name first, so the sort and the re-keying below use
		// the pre-move slot.
		List<CubeInfo> sortDownCubeInfoDic = new List<CubeInfo>();
		foreach (KeyValuePair<int, CubeInfo> item in GetDownCubeDic ()) {
			item.Value.index_Name = item.Key;
			item.Value.isMoveing = false;
			sortDownCubeInfoDic.Add(item.Value);
		}
		// Lower slots are moved first. With cols 5, cube 7 falls to 2 and cube 12 falls to 7: 7
		// leaves its slot before 12 is placed there. In the reverse order, removing slot 7 for
		// cube 7 would delete cube 12, which had just moved in.
		sortDownCubeInfoDic.Sort(sortCubeInfo);
		for(int count = 0 ;count<sortDownCubeInfoDic.Count;count++){
			CubeInfo item = sortDownCubeInfoDic[count];
			int needCellNum = item.needDownCellNum;
			RemoveFromAllCube(item.index_Name);
			int index_Name = (item.index_Name - (needCellNum * CubeConst.cols));
			item.gameObj.name = index_Name+string.Empty;
			// Clears the target slot before adding, so a stale entry there cannot make the add
			// collide.
			RemoveFromAllCube(index_Name);
			AddToAllCube(index_Name,item);
		}
			
		
		// Emptying the falling dictionary ends this fall, so a following SmoothMove call finds
		// nothing to move.
		ClearDownCubeDic();

	}
	public bool IsHasSameOfColorCube (int nameNumCube)
	{
		// The dictionary is cleared before the search so the count reflects only the group
		// connected to nameNumCube.
		ClearSameOfColorCubeDic();
		
		SearchSameColorOfCube (nameNumCube);
		if (GetSameOfColorCubeDicCount () > 0) {
			// The integer Random.Range excludes its maximum, so soundIndex is 1 or 2 and each
			// select sound is picked about half the time.
			int soundIndex = Random.Range(1,3);
			if(soundIndex==1){
				audioSource.PlayOneShot(selectCube1Sound);
			}else{
				audioSource.PlayOneShot(selectCube2Sound);
			}
			return true;
		}
		audioSource.PlayOneShot(noSameColorSound);
		return false;
	}

	private void AddScore(int score){
		// The same points go to the overall score and to the per-level score.
		CubeConst.SCORE+=score;
		CubeConst.Leve_SCORE+=score;
		switch(CubeConst.GAME_MODE){
			case 1:
				// In mode 1 the star count is checked against the overall score, and in mode 2
				// each score gain reports achievement 13.
				bool result = Tools.AddStarCount(CubeConst.SCORE);
				break;
			case 2:
				GetAchievementAction(13,0);
				break;
		}
	}
	public void ProcessFlyCombar(){
		// DestroyCombarRoleCount is set by PlayComboAnimation when a streak ends. It is zeroed
		// even when the bonus is 0, so a streak is paid out at most once.
		if(CubeConst.DestroyCombarRoleCount>0){
			int combarScore = Tools.GetDestroyCombarScore(CubeConst.DestroyCombarRoleCount);
			if(combarScore>0){
				AddScore(combarScore);
				ProcessFlyScore(combarScore,false,Vector3.zero,true);
			}
			CubeConst.DestroyCombarRoleCount=0;
		}
	}
	/// <summary>
	/// Processs the fly score.
	/// 分值飞行显示处理
	/// </summary>
	public void ProcessFlyScore(int score, bool isAppointPos,Vector3 taregetPos,bool isAddCombo){
		string scorstr = score+string.Empty;
		char[] scorstrArr = scorstr.ToCharArray();
		// By default, the digits start left of the pointer by 32 pixels per digit. When
		// isAppointPos is set, they start at the screen position of taregetPos.
		float lastWidth=Input.mousePosition.x-scorstrArr.Length*32;
		float lastHeigth = Input.mousePosition.y;
		if(isAppointPos){
			Vector3 newVector=Camera.mainCamera.WorldToScreenPoint(taregetPos);
			lastWidth=newVector.x;
			lastHeigth=newVector.y;
		}
		// The combo picture takes a third of the screen width. On a 960-pixel screen it is 320 ×
		// about 56 pixels.
		float flyScoreComboWidth = 0.33333334f*Screen.width;
				
		float flyScoreComboheigth =flyScoreComboWidth/5.688889f;
		if(isAddCombo){
			// The combo picture's right edge sits at the screen centre (x 160 on a 960 screen), 40
			// pixels below the middle, and it replaces any pointer or target position.
			lastWidth = Screen.width/2;
			lastWidth = lastWidth - flyScoreComboWidth;
			
			lastHeigth = Screen.height/2-40;
			GameObject flyScoreComboTextureObj=(GameObject)Object.Instantiate(comboPicPrefab,new Vector2(0,0),comboPicPrefab.transform.rotation);
			flyScoreComboTextureObj.name="ComboPic";
			flyScoreComboTextureObj.guiTexture.pixelInset=new Rect(lastWidth,lastHeigth,flyScoreComboWidth,flyScoreComboheigth);
			AddToFlyScoreObjList(new ScoreObj (Time.time, flyScoreComboTextureObj));
		}

		float lastScoreObjWidth=0;
		// Each digit is a square, a twelfth of the screen wide (80 pixels at 960).
		float flyScoreImgWidth =0.083333336f*Screen.width;
		float flyScoreImgheigth = flyScoreImgWidth/1;
		for (int i = 0; i< scorstrArr.Length; i++) {
			int scoreIndex=0;
			// Each character picks its texture from scoreImgList by digit value.
			int.TryParse(scorstrArr[i].ToString(),out scoreIndex);
			GameObject flyScoreImgTextureObj=	scoreImgList[scoreIndex];
			GameObject newFlyScoreImgTextureObj=(GameObject)Object.Instantiate(flyScoreImgTextureObj,new Vector2(0,0),flyScoreImgTextureObj.transform.rotation);
			newFlyScoreImgTextureObj.name="fly score"+flyScoreImgTextureObj.name;
			// The first digit starts at lastWidth, or just after the combo picture. Each following
			// digit moves only half a digit width, so the digits overlap. Score 300 with combo on
			// a 960 screen lands at x 480, 520 and 560.
			if (i == 0) {
				lastScoreObjWidth = lastWidth; 
				if(isAddCombo){
					lastScoreObjWidth = lastWidth + flyScoreComboWidth;
				}
			} else {
				lastScoreObjWidth+=flyScoreImgWidth/2;
			}
			float lastHeigth2;
			if(isAddCombo){
				lastHeigth2 = lastHeigth-9;
			}else{
				lastHeigth2= lastHeigth;
			}
			newFlyScoreImgTextureObj.guiTexture.pixelInset=new Rect(lastScoreObjWidth,lastHeigth2,flyScoreImgWidth,flyScoreImgheigth);
			AddToFlyScoreObjList(new ScoreObj (Time.time, newFlyScoreImgTextureObj));
		}
	}
	//分值飞行动画实现
	public bool flyScore(){
		Dictionary<int,ScoreObj> scoreObjDic = GetFlyScoreObjDic();
		// With nothing left to animate, scoreObjIncreaseIndex is reset and false tells the caller
		// the animation is over.
		if (scoreObjDic.Count <= 0) {
			CubeConst.scoreObjIncreaseIndex = 0;
			return false;
		}
		bool isHas = false;
		List<int> needDestoryScoreObjs = new List<int>();
		foreach (KeyValuePair<int,ScoreObj> item in GetFlyScoreObjDic()) {
			float timeDifference = Time.time - item.Value.riseTime;
			// Objects younger than two seconds rise 0.006 and lose 0.04 alpha per call. The fade
			// speed depends on how often this runs, while removal depends only on age.
			if (timeDifference < 2f) {
				if(item.Value==null||item.Value.gameObj==null){
					continue;
				}
				Vector3 pos = item.Value.gameObj.transform.position;
				item.Value.gameObj.transform.position = new Vector3(pos.x,pos.y+0.006f,pos.z);
				GUITexture guiTexture = item.Value.gameObj.GetComponent<GUITexture>();
				Color pixColor = guiTexture.color;
				float alphaChannel = pixColor.a;
				
				alphaChannel-=0.04f;
				pixColor.a=alphaChannel;
				guiTexture.color = pixColor;
				isHas=true;
			} else {
				needDestoryScoreObjs.Add(item.Key);
				Object.DestroyObject(item.Value.gameObj);
			}
		}
		// Entries are removed after the loop, because changing a Dictionary while enumerating it
		// throws.
		foreach (int item in needDestoryScoreObjs) {
			RemoveFromFlyScoreObjDic (item);
		}
		return isHas;
	}

	public bool DestroySameOfColorCube (int destroyCubeType)
	{
		int sameColorCount =GetSameOfColorCubeDicCount();
		
		// Reports achievement 1 with the size of the matched group.
		GetAchievementAction(1,sameColorCount);
		
		int nameNumCube = CubeConst.SelectedCubeName;
		
		ProcessDestroyCubeEffect(GetSameOfColorCubeDic(),destroyCubeType,nameNumCube);
		
		// The cubes resting on the group are collected before any of them leave the grid, then
		// passed on to IsHasDown.
		List<int> tempLayerCubeOnDestroyCube = GetLayerCubeOnDestroyCube (GetSameOfColorCubeDic());
		bool isDestroyedRole=false;
		switch(destroyCubeType){
			case 1:
				isDestroyedRole=true;
				break;
			case 2:
				isDestroyedRole=true;
				break;
			case 4:
				isDestroyedRole=true;
				break;
			case 3:
				isDestroyedRole=true;
				break;
		}
		int destroyNormalScore=0;
		// Destroy types 1, 2, 4 and 3 score a fixed 100, 300, 500 and 700. Their cubes are removed
		// from the grid and their objects destroyed at once.
		if(isDestroyedRole){
			
			switch(destroyCubeType){
				case 1:
					destroyNormalScore=100;
					ProcessFlyScore(destroyNormalScore,false,Vector3.zero,false);
					break;
				case 2:
					destroyNormalScore=300;
					ProcessFlyScore(destroyNormalScore,false,Vector3.zero,false);
					break;
				case 4:
					destroyNormalScore=500;
					ProcessFlyScore(destroyNormalScore,false,Vector3.zero,false);
					break;
				case 3:
					destroyNormalScore=700;
					ProcessFlyScore(destroyNormalScore,false,Vector3.zero,false);
					break;
			}
			AddScore(destroyNormalScore);
			foreach (KeyValuePair<int,CubeInfo> item in GetSameOfColorCubeDic()) {
				RemoveFromAllCube (item.Key);
				Object.DestroyObject (item.Value.gameObj);
			}
		}else{
			//----------ads飞行分数
			int score1 = Tools.GetScore (sameColorCount, 0, false);
			ProcessFlyScore (score1,false,Vector3.zero,false);
			AddScore(score1);
			//---end-----------ads飞行分数
			Dictionary<int,CubeInfo> newPulledCubeDic=new Dictionary<int,CubeInfo>();
			bool IsProcessRainbowballFlag = false;
			foreach (KeyValuePair<int,CubeInfo> item in GetSameOfColorCubeDic()) {
				RemoveFromAllCube (item.Key);
				if(item.Key == nameNumCube){
					IsProcessRainbowballFlag=true;
				}
				item.Value.pullPos=item.Value.gameObj.transform.position;
				item.Value.destroyFlag=true;
				newPulledCubeDic.Add(item.Key,item.Value);
			}
			// Only when the tapped slot is in the group are the removed cubes renamed with fresh
			// names and sent to the pulled dictionary. They get a rotation direction of 1 to 6, a
			// position direction of 1 to 3 and a distance between 2 and 5.
			if(IsProcessRainbowballFlag){
				foreach (KeyValuePair<int,CubeInfo> item in newPulledCubeDic) {
					int newCubeName = GetIncreaseValueOfInWaterOfCubeName();
					item.Value.gameObj.name = newCubeName+string.Empty;
					item.Value.pulledCubeRotationDirection=Random.Range(1,7);
					item.Value.pulledCubePositionDirection=Random.Range(1,4);
					item.Value.pullCubeDistance=Random.Range(2f,5f);
					AddToPulledCubeDic(newCubeName,item.Value);
				}
			}
		}	
		
		//drop relation processing
		List<int> nameNumDestroyCubeList = new List<int>();
		// The destroyed slots are collected before GetOnDestroyObjOfObj and IsHasDown run, and
		// this list is what GetPropCube is called for.
		foreach (KeyValuePair<int,CubeInfo> item in GetSameOfColorCubeDic()) {
			nameNumDestroyCubeList.Add(item.Key);
		}
		GetOnDestroyObjOfObj(GetSameOfColorCubeDic());
		//是否有悬空的方块需要下落
		bool isHasDown = IsHasDown (tempLayerCubeOnDestroyCube);
		foreach (int item in nameNumDestroyCubeList) {
			GetPropCube (item, isHasDown);
		}
		return isHasDown;
	}
	
	private void PlayStartAnimation(List<Material> materialList){
		GameObject resultAnime=null;
		Vector3 cameraPos=Camera.mainCamera.transform.position;
		Vector3 newdarePosition=Vector3.zero;
		// Mode 1 shows BigLevel and level through the Z1 and Z2 materials.
		switch(CubeConst.GAME_MODE){
			case 1:
				newdarePosition = GetFrontPosition(cameraPos,-2f);
				float celling=5.954722f;
				newdarePosition=new Vector3(newdarePosition.x,celling,newdarePosition.z);
				GameObject levelModeStartAnimeResource=(GameObject)Resources.Load("publicPrefabs/levelModeStartAnime");
				resultAnime=(GameObject)Object.Instantiate(levelModeStartAnimeResource,newdarePosition, levelModeStartAnimeResource.transform.rotation);
				
				Transform Z1 = Tools.GetChildByName(resultAnime.transform,"Z1");
				Transform Z2 = Tools.GetChildByName(resultAnime.transform,"Z2");
				if(Z1!=null&&Z2!=null){
					Z1.renderer.material=materialList[CubeConst.BigLevel];
					Z2.renderer.material=materialList[CubeConst.level];
				}
				break;
			case 2:
				newdarePosition = GetFrontPosition(cameraPos,-1.6f);
				float celling2=5.954722f;
				newdarePosition=new Vector3(newdarePosition.x,celling2,newdarePosition.z);
				// Mode 2 picks a prefab by how many digits level has, so level 14 shows
				// materialList[1] on Z2 and materialList[4] on Z3. Three or more digits spawn
				// nothing, and then no start sound plays.
				string level = CubeConst.level+string.Empty;
				int levelNum = level.Length;
				if(levelNum==1){
					GameObject dareModeStartAnime1Resource=(GameObject)Resources.Load("publicPrefabs/dareModeStartAnime1");
					resultAnime=(GameObject)Object.Instantiate(dareModeStartAnime1Resource,newdarePosition, dareModeStartAnime1Resource.transform.rotation);
					
					Z2 = Tools.GetChildByName(resultAnime.transform,"Z2");
					if(Z2!=null){
						Z2.renderer.material=materialList[CubeConst.level];
					}
				}else if(levelNum==2){
					GameObject dareModeStartAnime2Resource=(GameObject)Resources.Load("publicPrefabs/dareModeStartAnime2");
					resultAnime=(GameObject)Object.Instantiate(dareModeStartAnime2Resource,newdarePosition, dareModeStartAnime2Resource.transform.rotation);
					
					Z2 = Tools.GetChildByName(resultAnime.transform,"Z2");
					Transform Z3 = Tools.GetChildByName(resultAnime.transform,"Z3");
					if(Z2!=null&&Z3!=null){
						int bigLevel = int.Parse(level.Substring(0,1).ToString());
						int smallLevel = int.Parse(level.Substring(1,1).ToString());
						Z2.renderer.material=materialList[bigLevel];
						Z3.renderer.material=materialList[smallLevel];
					}
					
				}
				break;
		}
		
		if(resultAnime!=null){
			audioSource.PlayOneShot(levelStartSound);
			// Setting localPosition while the object has no parent moves it to
			// GetFrontPosition(cameraPos, -1.6f) in both modes. Assigning transform.parent keeps
			// that world position, and only the local y is then fixed to 0.08 under the camera.
			resultAnime.transform.localPosition = GetFrontPosition(cameraPos,-1.6f);
			resultAnime.transform.parent=Camera.mainCamera.transform;
			resultAnime.transform.localPosition=new Vector3(resultAnime.transform.localPosition.x,0.08f,resultAnime.transform.localPosition.z);
			resultAnime.name="startAnime";
			resultAnime.transform.LookAt(Camera.mainCamera.transform);
			// Registering the object in the prompt-font dictionary hands it to the same dictionary
			// ActivateFontEffect uses.
			AddToPrompFontDic(new PromptFontInfo(resultAnime));
		}
	}
	public void ActivateFontEffect () {
		if(CubeConst.GAME_MODE==1){
			// Only mode 1 reports achievement 3 on clearing.
			GetAchievementAction(3,0);
		}
		GameObject resultAnime=null;
		Vector3 cameraPos=Camera.mainCamera.transform.position;
		
		Vector3 newdarePosition=Vector3.zero;
		newdarePosition = GetFrontPosition(cameraPos,-3f);
		switch(CubeConst.GAME_MODE){
		case 1:
			
			GameObject starCompleteAnimeResource=(GameObject)Resources.Load("publicPrefabs/stageClearEffectPrefab");
			resultAnime=(GameObject)Object.Instantiate(starCompleteAnimeResource,newdarePosition,starCompleteAnimeResource.transform.rotation);
			break;
		case 2:
			
			GameObject dareCompleteAnimeResource=(GameObject)Resources.Load("publicPrefabs/levelClearEffectPrefab");
			resultAnime=(GameObject)Object.Instantiate(dareCompleteAnimeResource,newdarePosition,dareCompleteAnimeResource.transform.rotation);
			break;
		}
		// The effect is parented to the camera at local y 1.94 and turned to face it. Any mode
		// other than 1 or 2 spawns nothing.
		if(resultAnime !=null){
			resultAnime.transform.parent=Camera.mainCamera.transform;
			resultAnime.transform.localPosition=new Vector3(resultAnime.transform.localPosition.x,1.94f,resultAnime.transform.localPosition.z);
			resultAnime.name="fontEffectAnime";
			resultAnime.transform.LookAt(Camera.mainCamera.transform);
			AddToPrompFontDic(new PromptFontInfo(resultAnime));
		}		
		// The clear sound plays in every mode, even when no effect was spawned.
		audioSource.PlayOneShot(levelClearSound);
	}
	
}
