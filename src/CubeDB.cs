/*
 * Holds the game's shared runtime state in static collections, reached through thin add, get,
 * remove and clear methods. Cubes on the board live in one dictionary keyed by an integer name,
 * and filtered views are built from it on demand. Other collections track transient effects,
 * flying scores, prompts and pending props. Getters hand out the live collections, so callers can
 * read and change the shared state directly.
 */
using UnityEngine;
using System.Collections.Generic;
using JalriTo.Board.Database;
/// <summary>
/// Every method is an instance method but touches only static fields, so all CubeDB instances share
/// the same collections, and creating a new one neither copies nor resets anything.
/// </summary>
public class CubeDB {
	/// <summary>
	/// These database objects are created once, when the type is first used, and are shared by
	/// every caller for the rest of the process.
	/// </summary>
	public static BigLevel bigLevelDBObj = new BigLevel();
    public static AchievementDB achievementDBObj = new AchievementDB();
    public static DareModeDB dareModeDBObj = new DareModeDB();
    public static PlayerDB playerDB=new PlayerDB();
    public static LocalLeaderbordDB localLeaderboardDB=new LocalLeaderbordDB();
    public static AchievementNameDB achievementNameDBObj = new AchievementNameDB();
    /// <summary>
    /// Main store of board cubes keyed by cube name; GetRoleDic, GetPropCubeFromAllCubeDic and
    /// GetCubeInfoFromAllCube all read from it.
    /// </summary>
    private static Dictionary<int,CubeInfo> cubeDic = new Dictionary<int, CubeInfo>();
    private static Dictionary<int,CubeInfo> sameOfColorCubeDic = new Dictionary<int, CubeInfo>();
    private static Dictionary<int, CubeInfo> downCubeDic = new Dictionary<int, CubeInfo>();
    private static Dictionary<int,PropInfo> propDic = new Dictionary<int, PropInfo>();
    private static List<int> propCubeList = new List<int>();
    private static Dictionary<int, CubeInfo> pulledCubeDic = new Dictionary<int, CubeInfo>();
    private static List<EffectObject> effectManageList = new List<EffectObject>();
    private static List<PropEffect> propEffectList = new List<PropEffect>();
    private static List<Vector3> dustEffectPosList = new List<Vector3>();
    private static List<Vector3> mergeEffectPosList = new List<Vector3>();
    private static List<Vector3> radiateEffectPosList = new List<Vector3>();
    private static EffectObject lightningEffect = new EffectObject();
    private static List<PropEffect> tempPropEffectList = new List<PropEffect>();
    /// <summary>
    /// Keyed by long, unlike the int-keyed collections; no method here reads or writes it, so
    /// callers use the field directly.
    /// </summary>
    public static Dictionary<long,UserInfo> friendsInfoDic=new Dictionary<long,UserInfo>();
    private static List<int> dustEffectPosCubeName = new List<int>();
    private static Dictionary<int,ScoreObj> flyScoreObjDic = new Dictionary<int,ScoreObj>();
    private static Dictionary<int,PromptFontInfo> promptFontDic = new Dictionary<int,PromptFontInfo>();
    private static List<GameObject> setFireToPropEffectList = new List<GameObject>();
    private static Dictionary<int,LevelData> levelDataDic = new Dictionary<int, LevelData>();
    private static List<GameObject> passLevelScoreObjList = new List<GameObject>();	
    private static List<GameObject> animTempList = new List<GameObject>();
	private static Dictionary<int, CubeInfo> passLevelPullCubeDic = new Dictionary<int, CubeInfo>();
    private static List<Achievement> achievementList = new List<Achievement>();
    private static Dictionary<int,CubeInfo> jumpingRoleDic=new Dictionary<int, CubeInfo>();
    private static List<int> starSoundIndexList=new List<int>();

    public void AddAnimationTempList(GameObject obj){
        animTempList.Add(obj);
    }
    /// <summary>
    /// Returns the live list rather than a copy, so items a caller adds or removes change the
    /// shared state seen by every other caller.
    /// </summary>
    public List<GameObject> GetAnimTempList(){
        return animTempList;
    }
    public void ClearAnimTempList(){
        animTempList.Clear();
    }
    public void AddPassLevelScoreObjList(GameObject scoreObj){
        passLevelScoreObjList.Add(scoreObj);
    }
    public List<GameObject> GetPasslevelScoreObjList(){
        return passLevelScoreObjList;
    }
    public void ClearPassLevelScoreObjList(){
        passLevelScoreObjList.Clear();
    }
    /// <summary>
    /// A name already present is ignored, so the first CubeInfo stored under that name is kept.
    /// </summary>
    public void AddToPassLevelPullCubeDic(int name,CubeInfo cube){
        if (!passLevelPullCubeDic.ContainsKey(name)) {
            passLevelPullCubeDic.Add(name,cube);
        }
    }
    /// <summary>
    /// Dictionary.Remove returns false for a missing key instead of throwing, so removing twice is
    /// harmless.
    /// </summary>
    public void removeFromPassLevelPullCubeDic(int name){
        passLevelPullCubeDic.Remove(name);
    }
    public Dictionary<int,CubeInfo> GetPassLevelPulCubeDic(){
        return passLevelPullCubeDic;
    }
    public bool checkChallengeDataIsExists(){
        if (levelDataDic.Count>0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns null when no data was stored for that level, so callers must check the result before
    /// using it.
    /// </summary>
    public LevelData GetChallengeDataByLevel(int level){
        LevelData levelData = null;
        levelDataDic.TryGetValue(level,out levelData);
        return levelData;
    }

    /// <summary>
    /// Unguarded Dictionary.Add: adding the same level twice throws ArgumentException, unlike the
    /// guarded adds elsewhere in this class.
    /// </summary>
    public void AddChallengeData(int level,LevelData data){
        levelDataDic.Add(level, data);
    }
    public void AddToSetFireToPropEffectList(GameObject gameObj){
        setFireToPropEffectList.Add(gameObj);
    }
    /// <summary>
    /// Destroys every listed object before emptying the list, so no references to destroyed objects
    /// remain here.
    /// </summary>
    public void DestroyAndClearSetFireToPropEffectList(){
        foreach (GameObject gameObj in setFireToPropEffectList) {
            GameObject.Destroy(gameObj);
        }
        setFireToPropEffectList.Clear();
    }
    public List<GameObject> getFireToPropEffectList(){
        return setFireToPropEffectList;
    }
    /// <summary>
    /// Bumps the shared counter before using it, so the font gets the new value as both its index
    /// and its key; if the counter holds 4, the info gets index 5 under key 5. Any index already on
    /// fontInfo is overwritten.
    /// </summary>
    public void AddToPrompFontDic(PromptFontInfo fontInfo){
            CubeConst.promptFontIndex++;
            fontInfo.index=CubeConst.promptFontIndex;
            promptFontDic.Add(fontInfo.index,fontInfo);
    }
    public Dictionary<int,PromptFontInfo> GetPromptFontDic(){
        return promptFontDic;
    }
    public void RemoveFromPromptFontDic(int key){
        promptFontDic.Remove(key);
    }
    /// <summary>
    /// Same scheme as the prompt fonts with a separate counter: if scoreObjIncreaseIndex holds 7,
    /// the object is stored under key 8.
    /// </summary>
    public void AddToFlyScoreObjList(ScoreObj obj){
            CubeConst.scoreObjIncreaseIndex++;
            obj.index = CubeConst.scoreObjIncreaseIndex;
            flyScoreObjDic.Add(obj.index, obj);
    }
    public Dictionary<int,ScoreObj> GetFlyScoreObjDic(){
        return flyScoreObjDic;
    }
    public void RemoveFromFlyScoreObjDic(int key){
        flyScoreObjDic.Remove(key);
    }
    /// <summary>
    /// List.Contains is a linear scan over every name added since the last clear.
    /// </summary>
    public bool IsExistsDustEffectCubeName(int cubeName){
        if (dustEffectPosCubeName.Contains(cubeName)) {
            return true;
        }
        return false;
    }
    public void ClearDustEffectPosCubeName(){
        dustEffectPosCubeName.Clear();
    }
    public void AddToDustEffectPosCubeName(int cubeName){
        dustEffectPosCubeName.Add(cubeName);
    }
    public EffectObject GetLightningEffectObj(){
        return lightningEffect;
    }
    /// <summary>
    /// One slot only: each call replaces the stored effect instead of appending to a list.
    /// </summary>
    public void AddLightningEffect(EffectObject effectObj){
        lightningEffect = effectObj;
    }
    public void ClearTempPropEffectList(){
        tempPropEffectList.Clear();
    }
    public void AddToTempPropEffectList(PropEffect effect){
        tempPropEffectList.Add(effect);
    }
    public List<PropEffect> GetTempPropEffectList(){
        return tempPropEffectList;
    }
    /// <summary>
    /// RemoveAt shifts later items down by one and throws ArgumentOutOfRangeException for an index
    /// outside the list.
    /// </summary>
    public void RemoveTempPropEffectList(int index){
        tempPropEffectList.RemoveAt(index);
    }
    public void AddToPropEffectList(PropEffect propEffect){
        propEffectList.Add(propEffect);
    }
    public List<PropEffect> GetPropEffectList(){
        return propEffectList;
    }
    public void RemovePropEffectList(int index){
        propEffectList.RemoveAt (index);
    }
    public void ClearRadiateEffectPosList(){
        radiateEffectPosList.Clear();
    }
    public List<Vector3> GetRadiateEffectPosList(){
        return radiateEffectPosList;
    }
    /// <summary>
    /// The Contains check skips a position equal to one already stored, so each position appears
    /// only once until the list is cleared.
    /// </summary>
    public void AddToRadiateEffectPosList(Vector3 radiateEffectPos){
        if (!radiateEffectPosList.Contains(radiateEffectPos)) {
            radiateEffectPosList.Add(radiateEffectPos);
        }
    }
    public void ClearMergeEffectPosList(){
        mergeEffectPosList.Clear();
    }
    public List<Vector3> GetMergeEffectPosList(){
        return mergeEffectPosList;
    }
    public void AddToMergeEffectPosList(Vector3 mergeEffectPos){
        if (!mergeEffectPosList.Contains(mergeEffectPos)) {
            mergeEffectPosList.Add(mergeEffectPos);
        }
    }
    public void ClearDustEffectPosList(){
        dustEffectPosList.Clear();
    }
    /// <summary>
    /// Unlike the radiate and merge lists, this list takes repeated positions.
    /// </summary>
    public void AddToDustEffectPosList(Vector3 effectPos){
        dustEffectPosList.Add(effectPos);
    }
    public List<Vector3> GetDustEffectPosList(){
        return dustEffectPosList;
    }
    public void AddToEffectManageList(EffectObject effect){
        effectManageList.Add(effect);
    }
    public List<EffectObject> GetEffectManageList(){
        return effectManageList;
    }
    /// <summary>
    /// A name already present keeps its first CubeInfo; later adds under that name are ignored.
    /// </summary>
    public void AddToPulledCubeDic(int cubeNameNum,CubeInfo cube){
        if (!pulledCubeDic.ContainsKey(cubeNameNum)) {
            pulledCubeDic.Add(cubeNameNum,cube);
        }
    }
    public Dictionary<int,CubeInfo> GetPulledCubeDic(){
        return pulledCubeDic;
    }
    public void RemoveFromPulledCubeDic(int cubeName){
        pulledCubeDic.Remove(cubeName);
    }
    public List<int> GetPropCubeList(){
        return propCubeList;
    }
    public void RemoveFromPropCubeList(int propCubeName){
        propCubeList.Remove(propCubeName);
    }
    public void ClearPropCubeList(){
        propCubeList.Clear();
    }
    /// <summary>
    /// The Contains check keeps the list free of repeats, so the single removal in
    /// RemoveFromPropCubeList drops a cube name completely.
    /// </summary>
    public void AddToPropCubeList(int cubeName){
        if (!propCubeList.Contains(cubeName)) {
            propCubeList.Add(cubeName);
        }
    }
    /// <summary>
    /// Returns null when no prop is stored for that type.
    /// </summary>
    public PropInfo GetProp(int type){
        PropInfo prop=null;
        propDic.TryGetValue(type,out prop);
        return prop;
    }
    public Dictionary<int,PropInfo> GetPropDic(){
        return propDic;
    }
    /// <summary>
    /// A type already present is ignored, so the first PropInfo added for it stays until
    /// ClearPropDic.
    /// </summary>
    public void AddToPropDic(int type,PropInfo prop){
        if (!propDic.ContainsKey(type)) {
            propDic.Add(type,prop);
        }
    }
    public void ClearPropDic(){
        propDic.Clear();
    }
    /// <summary>
    /// Builds a new dictionary on every call from cubeDic entries whose type equals 2; changing the
    /// result leaves cubeDic untouched, but the CubeInfo objects themselves are shared.
    /// </summary>
    public Dictionary<int,CubeInfo> GetRoleDic(){
        Dictionary<int, CubeInfo> roleDic=new Dictionary<int, CubeInfo>();
        foreach (var item in cubeDic) {
			if (item.Value.type == 2) {
                roleDic.Add(item.Key,item.Value);
            }
        }
        return roleDic;
    }
    /// <summary>
    /// Same filter as the parameterless overload, applied to the dictionary the caller passes in.
    /// </summary>
    public Dictionary<int, CubeInfo> GetRoleDic(Dictionary<int, CubeInfo> targetCubeDic) {
        Dictionary<int, CubeInfo> roleDic = new Dictionary<int, CubeInfo>();
        foreach (var item in targetCubeDic) {
            if (item.Value.type == 2) {
                roleDic.Add(item.Key, item.Value);
            }
        }
        return roleDic;
    }
    public Dictionary<int,CubeInfo> GetPropCubeFromAllCubeDic(){
        // This local propDic hides the static field of the same name, so the static prop
        // dictionary is neither read nor changed; only cubes with type 3 and waitingBomb set are
        // copied in.
        Dictionary<int, CubeInfo> propDic = new Dictionary<int, CubeInfo>();
        foreach (var item in cubeDic) {
			if (item.Value.type == 3 && item.Value.waitingBomb) {
                propDic.Add(item.Key,item.Value);
            }
        }
        return propDic;
    }
    /// <summary>
    /// A name already present is ignored, keeping the first CubeInfo added.
    /// </summary>
    public void AddToDownCubeDic(int cubeName,CubeInfo cubeInfo){
        if (!downCubeDic.ContainsKey(cubeName)) {
            downCubeDic.Add(cubeName,cubeInfo);
        }
    }
    public void ClearDownCubeDic(){
        downCubeDic.Clear();
    }
    public Dictionary<int,CubeInfo> GetDownCubeDic(){
        return downCubeDic;
    }
    /// <summary>
    /// Returns null when no cube has that name.
    /// </summary>
    public CubeInfo GetCubeInfoFromAllCube(int cubeName){
        CubeInfo cubeInfo = null;
        cubeDic.TryGetValue(cubeName, out cubeInfo);
        return cubeInfo;
    }
    public void RemoveFromAllCube(int cubeName){
        cubeDic.Remove(cubeName);
    }
    /// <summary>
    /// Unguarded Dictionary.Add: a name already in cubeDic throws ArgumentException.
    /// </summary>
    public void AddToAllCube(int cubeName,CubeInfo cubeInfo){
        cubeDic.Add(cubeName, cubeInfo);
    }
    public Dictionary<int,CubeInfo> GetAllCube(){
        return cubeDic;
    }
    /// <summary>
    /// Destroys each cube's attached object, skipping entries whose gameObj is null, then empties
    /// the dictionary.
    /// </summary>
    public void DestroyAllCube(){
        foreach (var item in cubeDic) {
            if (item.Value.gameObj != null) {
                GameObject.Destroy(item.Value.gameObj);
            }
        }
        cubeDic.Clear();
    }
    /// <summary>
    /// Unlike DestroyAllCube, this only drops the entries; any attached scene objects are left in
    /// place.
    /// </summary>
    public void ClearAllCube(){
        cubeDic.Clear();
    }
    public void ClearSameOfColorCubeDic(){
        // Clears the selection flag on each cube first, so no cube is still marked once it leaves
        // the dictionary.
        foreach (var item in sameOfColorCubeDic) {
            item.Value.SelectSameColorFlag = false;
        }
        sameOfColorCubeDic.Clear();
    }
    public void AddToSameOfColorCubeDic(int cubeName,CubeInfo cubeInfo){
        if (!sameOfColorCubeDic.ContainsKey(cubeName)) {
            sameOfColorCubeDic.Add(cubeName, cubeInfo);
        }
    }
    public Dictionary<int,CubeInfo> GetSameOfColorCubeDic(){
        return sameOfColorCubeDic;
    }
    public int GetSameOfColorCubeDicCount(){
        return sameOfColorCubeDic.Count;
    }
    /// <summary>
    /// Pre-increment returns the new counter value: if increase_value is 10, the call returns 11
    /// and the counter stays at 11.
    /// </summary>
    public int GetIncreaseValueOfInWaterOfCubeName(){
        return ++CubeConst.increase_value;
    }
    /// <summary>
    /// Returns the fixed value 9 every time; it reads and changes no counter or state.
    /// </summary>
    public int GetEffectIncreaseIndex(){
        return 9;
    }
    public void AddToAchievementList(Achievement achievement){
        achievementList.Add(achievement);
    }
    public void RemoveFromAchievementList(int index){
        achievementList.RemoveAt(index);
    }
    public List<Achievement> GetAchievementList(){
        return achievementList;
    }
    /// <summary>
    /// Unguarded Dictionary.Add: adding a cube name already present throws ArgumentException.
    /// </summary>
    public void AddToJumpingRoleDic(int cubeName,CubeInfo role){
        jumpingRoleDic.Add(cubeName,role);
    }
    public void RemoveFromJumpingRoleDic(int cubeName){
        jumpingRoleDic.Remove(cubeName);
    }
    public Dictionary<int,CubeInfo> GetJumpingRoleDic(){
        return jumpingRoleDic;
    }
    public void AddToStarSoundIndexList(int num){
        starSoundIndexList.Add(num);
    }
    /// <summary>
    /// List.Remove drops only the first matching value, and AddToStarSoundIndexList does not check
    /// for repeats, so a number added twice needs two removals.
    /// </summary>
    public void RemoveFromStarIndexList(int num){
        starSoundIndexList.Remove(num);
    }
    public List<int> GetStarSoundIndexList(){
        return starSoundIndexList;
    }

}
