/*
 * Builds, saves and restores the piece board for a Unity game, and drives the camera sweep at the
 * start of a round. InitCube loads the prefabs and picks a layout by CubeConst.GAME_MODE. The
 * layout is a fixed level grid, a generated challenge board, or a challenge board restored from
 * the binary setting that SaveLevelChallenge writes and GetLevelChallenge unpacks. Every piece is
 * made by GetInstance and registered with AddToAllCube. GetInstance raises each piece by its row
 * and turns it to face away from the vertical axis. InitManCameraPosition must run before the
 * per-frame MainCameraSportRotate methods, because they read the static timing and angle fields it
 * resets.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public partial class CubeService : CubeDB
{
    //public prefab path
    private const string publicPrefabsPathName = "publicPrefabs/";
    private const string soundsPathName = "sounds/";


    /// <summary>
    /// cube material define
    /// </summary>
    private List<Material> materialDefine;

    private List<GameObject> mergeEffectList;
    private List<GameObject> scoreImgList;
    private GameObject pullCubeEffectObj;
    private GameObject bombNineEffectObj;
    private GameObject bombOffColEffectObj;
    private GameObject lightningEffectObj;

    private List<Material> numFontMaterialList;

    /// <summary>
    /// current scene name
    /// </summary>
    private string sceneName;

    /// <summary>
    /// positive slab of achievement
    /// </summary>
    private GameObject achievementBar;

    /// <summary>
    /// Static, so every CubeService shares one source. InitSounds replaces it with the AudioSource
    /// on the main camera's "undersaySound" child.
    /// </summary>
    private static AudioSource audioSource;

    private AudioClip coolSound;
    private AudioClip perfectSound;
    private AudioClip fantisticSound;
    private AudioClip cubeMerge1Sound;
    private AudioClip cubeMerge2Sound;
    private AudioClip destroyCubeSound;
    private AudioClip noSameColorSound;
    private AudioClip savedRoleSound;
    private AudioClip selectCube1Sound;
    private AudioClip selectCube2Sound;
    private AudioClip gameOverSound;
    private AudioClip levelClearSound;
    private AudioClip levelStartSound;
    private AudioClip runScoreSound;
    private AudioClip bombsSound;//bomb sound
    private AudioClip lightningSound;//lightning sound
    private AudioClip flameSound;//flame sound
    private AudioClip clickBtnSound;//btn click sound
    private AudioClip showDialogBoxSound;//show dialog sound
    private AudioClip touchPropSound;//touch prop sound
    private AudioClip firstStarSound;
    private AudioClip secondStarSound;
    private AudioClip thirdStarSound;

    /// <summary>
    /// level mode score display label
    /// </summary>
    private UILabel LeveModeHighScoreLbl;
    /// <summary>
    /// challeng mode score display label
    /// </summary>
    private UILabel DareModeHighScoreLbl;

    private GameObject comboUIPanel;

    private GameObject uiCameraObj;
    private GameObject comboPicPrefab;

    private int leftMoveCellNum = 0;
    private float leftMoveVolatileTime = 0.0f;
    private float leftMoveIncreasePath = 0.0f;

    private float pullCubeStartTime = 0.0f;
    private float pullCubeVolatileTime = 0.0f;

    /// <summary>
    /// Leaves every reference field null. GetInstance indexes materialDefine for colors 0 to 3, so
    /// building a board needs the other constructor.
    /// </summary>
    public CubeService()
    { }

    public CubeService(List<Material> materiaDefine, List<GameObject> mergeEffectList, List<GameObject> scoreImgList,
        GameObject achievementBar, GameObject pullCubeEffectObj, GameObject bombNineEffectObj, GameObject bombOffColEffectObj,
        GameObject lightningEffectObj, GameObject comboUIPanel, GameObject uiCameraObj, GameObject comboPicPrefab)
    {
        // Indexed by colorIndex in GetInstance. Only entries 0 to 3 are read, because index 4 is
        // the ice prefab and keeps the prefab's own material.
        materialDefine = materiaDefine;
        this.mergeEffectList = mergeEffectList;
        this.scoreImgList = scoreImgList;
        this.achievementBar = achievementBar;
        this.pullCubeEffectObj = pullCubeEffectObj;
        this.bombNineEffectObj = bombNineEffectObj;
        this.bombOffColEffectObj = bombOffColEffectObj;
        this.lightningEffectObj = lightningEffectObj;
        this.comboUIPanel = comboUIPanel;
        this.uiCameraObj = uiCameraObj;
        this.comboPicPrefab = comboPicPrefab;
    }
    #region 旋转镜头
    /// <summary>
    /// 镜头最终看啊的点
    /// </summary>
    private static Vector3 cameraLook = new Vector3(0f, 5.0f, 0f);
    private static Vector3 cameraInitPos;
    private static Vector3 cameraOldPos;

    /// <summary>
    /// Set by InitManCameraPosition. MainCameraSportRotate measures the whole sweep from it, while
    /// the novice-guide variant resets it on every descending call.
    /// </summary>
    private static float MainCameraRotationStartTime = 0f;

    private float rockCameraStartTime;
    private float playStarAnimStartTime;

    /// <summary>
    /// Keeps PlayStartAnimation to one call per sweep. InitManCameraPosition clears it so the next
    /// sweep can play it again.
    /// </summary>
    private static bool ReadStartFontEffectFlag = false;
    /// <summary>
    /// Sum of the 0.5 degree steps taken by the novice-guide sweep. That sweep ends once this
    /// reaches RotationAllDegree.
    /// </summary>
    private static float MainCameraRotationDegree = 0f;

    private static float MainCameraStartRotationTime = 0f;

    private static float RotationAllDegree = 0f;
    /// <summary>
    /// Distance covered so far by the novice-guide sweep. It plays the role that elapsed time times
    /// 5.5 plays in MainCameraSportRotate.
    /// </summary>
    private static float RotationCameraGoDis = 0f;

    /// <summary>
    /// Maps cube name to color index for cubes placed by InitChallengeModeOfGameTest, and is passed
    /// to Tools.IsValidOfColor. It is static and only added to here, so a name already present
    /// makes Add throw.
    /// </summary>
    private static Dictionary<int, int> colorTempDic = new Dictionary<int, int>();
    private static List<int> smoothMoveTempList = new List<int>();
    private static float startWipeUpOrDownTime = 0f;
    private static float wipeUpOrDownSpeed = 0f;
    private static float startWipeLeftOrRightTime = 0f;
    private static float wipeLeftOrDownSpeed = 0f;
    private static float wipeLeftOrDownSpeed1 = 0f;
    private static float wipeLeftOrDownLength = 370f;
    private static int rockCameraIntFlag = 0;
    private static bool rockFlag = false;
    private static float pullingCubeStartTime = 0f;
    private static Dictionary<int, CubeInfo> pullCubeTempDic = new Dictionary<int, CubeInfo>();
    private static float runScoreStartTime = 0f;

    /// <summary>
    /// Solves the circle on which a chord one unit long (two half cell widths of 0.5) subtends
    /// CubeConst.range degrees. It stores a slightly adjusted radius and the distance from the
    /// center to the chord's midpoint. With range 30: sin 15° = 0.2588, so 0.5 / 0.2588 = 1.932,
    /// minus 0.8 gives 1.132, and the stored radius is 1.182.
    /// </summary>
    public void InitCircleData()
    {

        float halfCellWidth = 0.5f;
        float halfRange = CubeConst.range / 2;
        float sinHalfRange = Mathf.Sin(halfRange * Mathf.Deg2Rad);
        // The 0.8 shrinks the radius after the chord formula. The stored radius adds back 0.05, so
        // the two stored values use slightly different radii.
        float circleRadius = halfCellWidth / sinHalfRange - 0.8f;
        CubeConst.radius = circleRadius + 0.05f;
        // sin(90° − x) equals cos x, so this is the cosine of the half angle. With range 30 and
        // circleRadius 1.132, the stored distance is 0.9659 × 1.132 ≈ 1.093.
        float cosHalfRange = Mathf.Sin((90 - halfRange) * Mathf.Deg2Rad);
        float lineDistance = cosHalfRange * circleRadius;
        CubeConst.centralToLineDistance = lineDistance;
        return;
    }
    /// <summary>
    /// Places the camera at the start of the sweep and resets all the shared sweep state. Either
    /// MainCameraSportRotate method then moves the camera from here on each call.
    /// </summary>
    public void InitManCameraPosition(Vector3 mainCameraPos)
    {
        Camera.mainCamera.transform.localPosition = CubeConst.MainCameraInitLocalPos;

        Camera mainCamera = Camera.mainCamera;
        // Moves 35 units along the point GetFrontPosition gives, at a height equal to the row
        // count. This matches the rotate methods' formulas at zero distance: z = 35 and y = 35 ×
        // rows / 35 = rows.
        Vector3 forward = GetFrontPosition(mainCamera.transform.position, 35f);
        forward = new Vector3(forward.x, CubeConst.rows * 1.0f, forward.z);
        mainCamera.transform.localPosition = forward;

        MainCameraRotationStartTime = Time.time;
        ReadStartFontEffectFlag = false;
        MainCameraRotationDegree = 0F;

        MainCameraStartRotationTime = Time.time;
        // Total angle the novice-guide sweep must turn before it reports completion.
        RotationAllDegree = Tools.GetRotationAllDegree();
        RotationCameraGoDis = 0.0f;
    }

    /// <summary>
    /// Per-frame novice-guide sweep. While the camera is still descending, both start times are
    /// reset each call, so totalTime is the time since the previous call. RotationCameraGoDis grows
    /// by about 9 units per second. After the descent the camera keeps turning 0.5 degrees per call
    /// until RotationAllDegree is reached. Returns true only then.
    /// </summary>
    public bool MainCameraSportRotateOfNoviceGuide()
    {
        float totalTime = Time.time - MainCameraRotationStartTime;
        float disTemp = totalTime * 5.5f;

        // A call in the same frame as the reset gives zero elapsed time. The 0.33 s fallback then
        // adds a jump of 9 × 0.33 = 2.97 units.
        if (totalTime <= 0)
        {
            totalTime = 0.33f;
        }
        disTemp = 9f * totalTime;


        // Distance is accumulated instead of computed from one start time, because the start time
        // moves forward on every descending call.
        RotationCameraGoDis += disTemp;
        disTemp = RotationCameraGoDis;
        float zTemp = 0f;
        // z shrinks from 35 and is held at 14. y falls in proportion to it. With rows = 11 and
        // distance 10, z = 25 and y = 25 × 11 / 35 ≈ 7.86.
        zTemp = Mathf.Max(35f - disTemp, 14f);
        float yTemp = ((35f - disTemp) * (CubeConst.rows) / 35f);
        Camera mainCamera = Camera.mainCamera;
        // temp is clamped to at least 2.4, so this branch runs on every call. Each call turns the
        // camera and adds 0.5 to the degree total.
        float temp = Mathf.Max(yTemp, 2.4f);
        if (temp >= 2.4f)
        {
            MainCameraRotationDegree += 0.5f;
            RotateCamera(-0.5f, zTemp, temp);
        }
        if (!ReadStartFontEffectFlag)
        {
            // z reaches 19 once the distance reaches 16. The start animation plays at that point,
            // partway down the sweep.
            if (zTemp <= 19f)
            {

                PlayStartAnimation(numFontMaterialList);
                ReadStartFontEffectFlag = true;
            }
        }

        float yTemp1 = Mathf.Max(yTemp, cameraLook.y);
        // The look target slides down the vertical axis with y, but never below cameraLook's
        // height of 5.
        mainCamera.transform.LookAt(new Vector3(0.0f, yTemp1, 0.0f));
        // True only once y has dropped to 2.4 or below. Accumulated distance only grows, so once
        // this branch is reached every later call stays in it.
        if (yTemp1 <= cameraLook.y && temp <= 2.4f)
        {
            mainCamera.transform.LookAt(cameraLook);
            if (MainCameraRotationDegree >= RotationAllDegree)
            {
                return true;
            }
            return false;
        }
        else
        {
            // Resetting here makes the next call's totalTime a single frame's time. That keeps the
            // distance step per call small.
            MainCameraStartRotationTime = Time.time;
            MainCameraRotationStartTime = Time.time;
            return false;
        }
    }

    /// <summary>
    /// rotate the main camera
    /// </summary>
    /// <returns>false:don't stop 
    /// true:stop rotate</returns>
    public bool MainCameraSportRotate()
    {
        // Elapsed time since InitManCameraPosition drives the whole path. The camera moves 5.5
        // units per second, and z is held at 14.
        float totalTime = Time.time - MainCameraRotationStartTime;

        if (totalTime <= 0)
        {
            totalTime = 0.33f;
        }
        float cameraY = totalTime * 5.5f;//发生移动时的Y轴
        float zTemp = 0f;//发生移动时的Z轴
        zTemp = Mathf.Max(35f - cameraY, 14f);
        // With rows = 11 after 2 s: cameraY = 11, so z = 24 and y = 24 × 11 / 35 ≈ 7.54.
        float yTemp = ((35f - cameraY) * (CubeConst.rows) / 35f);
        Camera mainCamera = Camera.mainCamera;
        // temp is never below 2.4, so RotateCamera is called on every frame of the sweep.
        float temp = Mathf.Max(yTemp, 2.4f);
        if (temp >= 2.4f)
        {
            RotateCamera(-0.5f, zTemp, temp);
        }
        if (!ReadStartFontEffectFlag)
        {
            // z drops to 19 when cameraY reaches 16, which is about 2.9 s in. The flag limits the
            // start animation to one play.
            if (zTemp <= 19f)
            {

                PlayStartAnimation(numFontMaterialList);
                ReadStartFontEffectFlag = true;
            }
        }

        float yTemp1 = Mathf.Max(yTemp, cameraLook.y);
        mainCamera.transform.LookAt(new Vector3(0.0f, yTemp1, 0.0f));
        // Ends when y ≤ 2.4, i.e. cameraY ≥ 35 − 2.4 × 35 / rows. With rows = 11 that is cameraY ≥
        // 27.36, about 4.97 s. The camera then fixes on cameraLook.
        if (yTemp1 <= cameraLook.y && temp <= 2.4f)
        {
            mainCamera.transform.LookAt(cameraLook);
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    /// <summary>
    /// init sound
    /// </summary>
    /// <param name="coolSound"></param>
    /// <param name="perfectSound"></param>
    /// <param name="fantisticSound"></param>
    /// <param name="cubeMerge1Sound"></param>
    /// <param name="cubeMerge2Sound"></param>
    /// <param name="destroyCubeSound"></param>
    /// <param name="noSameColorSound"></param>
    /// <param name="savedRoleSound"></param>
    /// <param name="selectCube1Sound"></param>
    /// <param name="selectCube2Sound"></param>
    /// <param name="gameOverSound"></param>
    /// <param name="levelClearSound"></param>
    /// <param name="levelStartSound"></param>
    /// <param name="runScoreSound"></param>
    public void InitSounds(AudioClip coolSound, AudioClip perfectSound,
        AudioClip fantisticSound, AudioClip cubeMerge1Sound, AudioClip cubeMerge2Sound, AudioClip destroyCubeSound,
        AudioClip noSameColorSound, AudioClip savedRoleSound,
        AudioClip selectCube1Sound, AudioClip selectCube2Sound,
         AudioClip gameOverSound,
        AudioClip levelClearSound, AudioClip levelStartSound, AudioClip runScoreSound)
    {
        // Found by child name under the main camera, so that child must exist before this runs.
        audioSource =  ((Transform)Tools.GetChildByName(Camera.mainCamera.transform, "undersaySound")).GetComponent<AudioSource>();
        // The player's sound-off setting mutes both the effects source and the "BgSound"
        // background source. Otherwise both are set to full volume.
        if (CubeDB.playerDB.isOFFSound)
        {
            ((Transform)Tools.GetChildByName(Camera.mainCamera.transform, "undersaySound")).GetComponent<AudioSource>().volume = 0;
            ((Transform)Tools.GetChildByName(Camera.mainCamera.transform, "BgSound")).GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            ((Transform)Tools.GetChildByName(Camera.mainCamera.transform, "undersaySound")).GetComponent<AudioSource>().volume = 1;
            ((Transform)Tools.GetChildByName(Camera.mainCamera.transform, "BgSound")).GetComponent<AudioSource>().volume = 1;
        }
        // Clips are only stored here. The three Init*Sounds methods can run in any order because
        // each sets its own fields.
        this.coolSound = coolSound;
        this.perfectSound = perfectSound;
        this.fantisticSound = fantisticSound;
        this.cubeMerge1Sound = cubeMerge1Sound;
        this.cubeMerge2Sound = cubeMerge2Sound;
        this.destroyCubeSound = destroyCubeSound;
        this.noSameColorSound = noSameColorSound;
        this.savedRoleSound = savedRoleSound;
        this.selectCube1Sound = selectCube1Sound;
        this.selectCube2Sound = selectCube2Sound;
        this.gameOverSound = gameOverSound;
        this.levelClearSound = levelClearSound;
        this.levelStartSound = levelStartSound;
        this.runScoreSound = runScoreSound;
    }

    /// <summary>
    /// 初始化道具音效
    /// </summary>
    /// <param name="bombsSound"></param>
    /// <param name="lightningSound"></param>
    /// <param name="flameSound"></param>
    public void InitPropSounds(AudioClip bombsSound, AudioClip lightningSound, AudioClip flameSound)
    {
        this.bombsSound = bombsSound;
        this.lightningSound = lightningSound;
        this.flameSound = flameSound;
    }

    /// <summary>
    /// 初始化其他音效
    /// </summary>
    /// <param name="clickBtnSound"></param>
    /// <param name="showDialogBoxSound"></param>
    /// <param name="touchPropSound"></param>
    /// <param name="firstStarSound"></param>
    /// <param name="secondStarSound"></param>
    /// <param name="thirdStarSound"></param>
    public void InitOtherSounds(AudioClip clickBtnSound, AudioClip showDialogBoxSound, AudioClip touchPropSound, AudioClip firstStarSound, AudioClip secondStarSound, AudioClip thirdStarSound)
    {
        this.clickBtnSound = clickBtnSound;
        this.showDialogBoxSound = showDialogBoxSound;
        this.touchPropSound = touchPropSound;
        this.firstStarSound = firstStarSound;
        this.secondStarSound = secondStarSound;
        this.thirdStarSound = thirdStarSound;
    }

    /// <summary>
    /// Loads the piece prefabs from Resources and builds the board for the current mode. In mode 1
    /// it builds the fixed layout for the given level. In mode 2 it restores a saved challenge
    /// board or generates a new one. Any other mode value builds nothing.
    /// </summary>
    public void InitCube(List<UnityEngine.Object> roleList, int level)
    {
        Object virtualCube = (GameObject)Resources.Load(publicPrefabsPathName + "cubePrefab");

        Object virtualIceCube = null;
        // The ice cube has a high and a low quality prefab, chosen by
        // PluginInterface.UseQualityHigh.
        if (PluginInterface.UseQualityHigh())
        {
            virtualIceCube = (GameObject)Resources.Load(publicPrefabsPathName + "IceCubePrefab");
        }
        else
        {
            virtualIceCube = (GameObject)Resources.Load(publicPrefabsPathName + "IceCubeLowVersionPrefab");
        }
        Object virtualBombsProp = (GameObject)Resources.Load(publicPrefabsPathName + "bomb_one_Prefab");
        Object virtualStarProp = (GameObject)Resources.Load(publicPrefabsPathName + "star_Nine_Prefab");
        Object virtualLightningProp = (GameObject)Resources.Load(publicPrefabsPathName + "lightning_column_Prefab");
        Object virtualFlameProp = (GameObject)Resources.Load(publicPrefabsPathName + "flame_layer_Prefab");


        switch (CubeConst.GAME_MODE)
        {
            //game level mode
            case 1:
                {
                    InitLevelModeOfGame(
                        virtualCube,
                        virtualIceCube,
                        virtualBombsProp,
                        virtualStarProp,
                        virtualLightningProp,
                        virtualFlameProp,
                        roleList, level);
                }
                break;
            //game challeng mode
            case 2:
                {
                    // A continue request tries the saved board first. A fresh board is built only
                    // when no saved data is found.
                    if (CubeConst.GAME_MODE_CHALLENGE_TEMP_CONTINUE)
                    {
                        bool res = InitContinueChallengeModeOfGame(
                        virtualCube,
                        virtualIceCube,
                        virtualBombsProp,
                        virtualStarProp,
                        virtualLightningProp,
                        virtualFlameProp,
                        roleList);
                        // InitContinueChallengeModeOfGame returns false only when
                        // GetLevelChallenge reports no saved data. In that case there is nothing
                        // stored to clear.
                        if (!res)
                        {
                            InitChallengeModeOfGame(
                            virtualCube,
                            virtualIceCube,
                            virtualBombsProp,
                            virtualStarProp,
                            virtualLightningProp,
                            virtualFlameProp,
                            roleList, level);
                        }
                        else
                        {
                            // The saved board is deleted once loaded, so it is restored only once
                            // unless SaveLevelChallenge writes it again.
                            ClearLevelChallenge();
                        }
                    }
                    else
                    {
                        InitChallengeModeOfGame(
                           virtualCube,
                           virtualIceCube,
                           virtualBombsProp,
                           virtualStarProp,
                           virtualLightningProp,
                           virtualFlameProp,
                           roleList, level);

                        // Starting a new challenge discards any earlier saved board, so a later
                        // continue cannot bring back the replaced game.
                        ClearLevelChallenge();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Deletes the saved challenge board by writing null to its setting, then resets the game-over
    /// data.
    /// </summary>
    public void ClearLevelChallenge()
    {
        JalriTo.Board.WeiboBoard.SetSettingsBinary("challenge_data", null);

        ResetGameOverDB();
    }

    /// <summary>
    /// Saves score, level and every piece of the current board into the "challenge_data" setting.
    /// The byte layout must stay in step with GetLevelChallenge, which reads the same fields in the
    /// same order.
    /// </summary>
    public void SaveLevelChallenge()
    {
        // Updates the challenge's top score before the board is written.
        UpdateChallengeLastTopScore(false);
        Dictionary<int, CubeInfo> dic = GetAllCube();
        JalriTo.Net.Stream writeStream = new JalriTo.Net.Stream();
        IEnumerator keys = dic.Keys.GetEnumerator();


        // Layout: int score, int level, short piece count, then a short key and a short packed
        // value for each piece.
        writeStream.writeInt(CubeConst.SCORE);
        writeStream.writeInt(CubeConst.level);
        // The count and each key are cast to short, so a board of up to 32767 named cells keeps
        // its values.
        writeStream.writeShort((short)dic.Count);
        while (keys.MoveNext())
        {
            int key = (int)keys.Current;
            CubeInfo info = dic[key];
            int tempTypes = 0;
            // Packs four 4-bit fields: type in bits 8–11, and color in bits 12–15 for a cube,
            // role_type in bits 4–7 for a role, or propType in bits 0–3 for a prop. Each must fit
            // 0 to 15. A cube of color 3 packs to (1 << 8) + (3 << 12) = 0x3100. A role of type 5
            // packs to 0x0250.
            tempTypes = (info.type << 8);
            if (info.type == 1)
            {
                // Only cubes store a color. Role and prop entries leave those bits zero, so they
                // read back with color 0.
                tempTypes = tempTypes + (info.color << 12);
            }
            else if (info.type == 2)
            {
                tempTypes = tempTypes + (info.role_type << 4);
            }
            else if (info.type == 3)
            {
                tempTypes = tempTypes + (info.propType);
            }

            writeStream.writeShort((short)key);
            writeStream.writeShort((short)tempTypes);
        }
        JalriTo.Board.WeiboBoard.SetSettingsBinary("challenge_data", writeStream.getBytesM());
    }

    /// <summary>
    /// Reads back the board written by SaveLevelChallenge. It returns level = -1, score = -1 and
    /// dic = null when the setting is missing or empty. Otherwise dic maps cube name to a CubeInfo
    /// with only color, type, role_type and propType filled in.
    /// </summary>
    public void GetLevelChallenge(out int level, out int score, out Dictionary<int, CubeInfo> dic)
    {
        byte[] data = JalriTo.Board.WeiboBoard.GetSettingsBinary("challenge_data");
        if (data == null || data.Length <= 0)
        {
            level = -1;
            score = -1;
            dic = null;

            return;
        }
        dic = new Dictionary<int, CubeInfo>();

        JalriTo.Net.Stream readStream = new JalriTo.Net.Stream();

        // The saved bytes are loaded into a fresh stream, then read in the order they were
        // written.
        readStream.writeBytes(data);
        score = readStream.readInt();
        level = readStream.readInt();
        int count = readStream.readShort();
        for (int i = 0; i < count; i++)
        {
            int key = readStream.readShort();
            int tempTypes = readStream.readShort();
            //info
            int propType = tempTypes & 0x000F;
            int role_type = (tempTypes & 0x00F0) >> 4;
            int type = (tempTypes & 0x0F00) >> 8;
            int color = (tempTypes & 0xF000) >> 12;

            CubeInfo info = new CubeInfo();
            info.color = color;
            info.type = type;
            info.role_type = role_type;
            info.propType = propType;

            // Keys are unique when saved from a dictionary. A repeated key in the stored bytes
            // would make Add throw.
            dic.Add(key, info);
        }
    }

    /// <summary>
    /// 初始化正常关卡游戏的方块
    /// </summary>
    /// <param name="virtualCube"></param>
    /// <param name="virtualIceCube"></param>
    /// <param name="virtualBombsProp"></param>
    /// <param name="virtualStarProp"></param>
    /// <param name="virtualLightningProp"></param>
    /// <param name="virtualFlameProp"></param>
    /// <param name="roleList"></param>
    /// <param name="level"></param>
    public void InitLevelModeOfGame(Object virtualCube, Object virtualIceCube,
        Object virtualBombsProp, Object virtualStarProp, Object virtualLightningProp, Object virtualFlameProp, List<Object> roleList, int level)
    {

        // Builds the level-mode board from BaseData.GetInitArrayCube(level), read as
        // arrayCube[row][col]. Every row except the last holds cubes and props. The last row holds
        // roles, which GetInstance places highest because the row index becomes height. Logs and
        // returns without pieces when the array is null or empty.
        GameObject virtualPropStateEffectObj = (GameObject)Resources.Load(publicPrefabsPathName + "propStateEffectObj");
        Object virtualPrefab = virtualCube;
        GameObject gameObj = null;

        //cell num 
        int cubeNum = CubeConst.cols * CubeConst.rows;//所有cell总数

        //获取棋盘数据
        int[][] arrayCube = BaseData.GetInitArrayCube(level);

        if (arrayCube == null || arrayCube.Length <= 0)
        {
            ScreenLog.Log("initialize cube array error!");
            return;
        }

        int z = 0;
        int cubeName = 0;

        int cols = CubeConst.cols;//cols cellw格数
        // The last row is handled separately because its tags are role codes, not colors.
        int lastRow = CubeConst.rows - 1;

        CubeConst.roleCount = 0;//人物计数器

        // cubeName counts 1, 2, 3 … row by row. With 24 columns, name 26 is x = 1, z = 1.
        for (int row = 0; row <= lastRow; row++/*row for*/)
        {
            z++;
            for (int col = 0; col < cols; col++/*col for*/)
            {
                cubeName++;

                //var property
                int colorIndex = -1;//颜色
                int type = -1;
                int roleIndex = -1;
                int loseType = 0;

                int pos_x = (cubeName - 1) % CubeConst.cols;
                int pos_z = (cubeName - 1) / CubeConst.cols;

                // In this layout the array row is the same as pos_z.
                int tag = arrayCube[row][col];
                int leftMoveCellNums = 0;
                if (row != lastRow)
                {
                    switch (tag)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            {
                                // Tags 1–5 become colors 0–4 and tag 0 becomes -1. Color -1 still
                                // uses the plain cube prefab, but GetInstance assigns it no
                                // material.
                                colorIndex = tag - 1;
                                // Color 4 is the ice cube, which uses its own prefab and keeps
                                // that prefab's material.
                                if (colorIndex == 4)
                                {
                                    virtualPrefab = virtualIceCube;
                                }
                                else
                                {
                                    virtualPrefab = virtualCube;
                                }
                                type = 1;
                                break;
                            }
                        // Tags 6, 7 and 8 become props with loseType 4 (flame), 3 (lightning) and
                        // 2 (star). Level mode has no bomb tag.
                        case 6:
                            {
                                loseType = 4;
                                type = 3;
                                virtualPrefab = virtualFlameProp;
                                break;
                            }
                        case 7:
                            {
                                loseType = 3;
                                type = 3;
                                virtualPrefab = virtualLightningProp;
                                break;
                            }
                        case 8:
                            {
                                loseType = 2;
                                type = 3;
                                virtualPrefab = virtualStarProp;
                                break;
                            }
                    }

                    // pos_z is passed as GetInstance's row, which becomes the vertical offset.
                    gameObj = GetInstance(virtualPrefab, colorIndex, cubeName, pos_z, pos_x);

                    Vector3 oPos = gameObj.transform.position;
                    Vector3 vec = GetFrontPosition(oPos, 0.3f);
                    // Props of types 2, 3 and 4 are moved 0.3 forward and 0.5 down. A state effect
                    // is created 0.5 ahead of the original spot. It is parented to the prop so it
                    // moves and is destroyed with it.
                    switch (loseType)
                    {
                        case 2:
                        case 3:
                        case 4:
                            gameObj.transform.position = new Vector3(vec.x, vec.y - 0.5f, vec.z);
                            Vector3 newObjPos = GetFrontPosition(oPos, 0.5f);
                            GameObject tempEffectObj = (GameObject)Object.Instantiate(virtualPropStateEffectObj, newObjPos, virtualPropStateEffectObj.transform.rotation);
                            tempEffectObj.transform.parent = gameObj.transform;
                            break;
                    }

                    // Stores loseType as the prop kind and roleIndex as -1 for every non-role
                    // piece.
                    CubeInfo temp = new CubeInfo(colorIndex, 0, gameObj, type, leftMoveCellNums, loseType, roleIndex);
                    //Add Cube
                    AddToAllCube(cubeName, temp);
                }
                else
                {
                    int roleIndex1 = -1;
                    bool flag = true;
                    switch (tag)
                    {
                        // Tag 0 in the last row leaves the cell empty, so no piece is created or
                        // registered for it.
                        case 0:
                            {
                                flag = false;
                                break;
                            }
                        case 1:
                            {
                                roleIndex1 = 0;
                                leftMoveCellNums = GetJumpLayerNum(roleIndex1);
                                roleIndex = roleIndex1;
                                break;
                            }
                        case 2:
                            {
                                roleIndex1 = 1;
                                leftMoveCellNums = GetJumpLayerNum(roleIndex1);

                                // With integer bounds, Random.Range(1, 3) gives 1 or 2. Role 1
                                // therefore becomes role 5 half the time. Both have a jump count
                                // of 1, so the earlier GetJumpLayerNum result still holds.
                                int randomNum = UnityEngine.Random.Range(1, 3);
                                if (randomNum == 2)
                                {
                                    roleIndex1 = 5;
                                }

                                roleIndex = roleIndex1;
                                break;
                            }
                        case 3:
                            {
                                roleIndex1 = 2;
                                leftMoveCellNums = GetJumpLayerNum(roleIndex1);
                                roleIndex = roleIndex1;
                                break;
                            }
                        case 4:
                            {
                                roleIndex1 = 3;
                                leftMoveCellNums = GetJumpLayerNum(roleIndex1);
                                roleIndex = roleIndex1;
                                break;
                            }
                        case 5:
                            {
                                roleIndex1 = 4;
                                leftMoveCellNums = GetJumpLayerNum(roleIndex1);
                                roleIndex = roleIndex1;
                                break;
                            }
                    }
                    if (flag)
                    {
                        // roleCount is reset before the loop and counts only the roles actually
                        // placed.
                        CubeConst.roleCount++;
                        colorIndex = -1;
                        // roleList is indexed by role number, so it must hold entries 0 to 5.
                        virtualPrefab = roleList[roleIndex1];
                        type = 2;

                        gameObj = GetInstance(virtualPrefab, colorIndex, cubeName, pos_z, pos_x);

                        CubeInfo temp = new CubeInfo(colorIndex, 0, gameObj, type, leftMoveCellNums, loseType, roleIndex);

                        AddToAllCube(cubeName, temp);
                    }

                }

            }
        }
    }

    /// <summary>
    /// 初始化挑战关卡的方块
    /// </summary>
    /// <param name="virtualCube"></param>
    /// <param name="virtualIceCube"></param>
    /// <param name="virtualBombsProp"></param>
    /// <param name="virtualStarProp"></param>
    /// <param name="virtualLightningProp"></param>
    /// <param name="virtualFlameProp"></param>
    /// <param name="roleList"></param>
    /// <param name="level"></param>
    public void InitChallengeModeOfGame(Object virtualCube, Object virtualIceCube,
        Object virtualBombsProp, Object virtualStarProp, Object virtualLightningProp, Object virtualFlameProp, List<Object> roleList, int level)
    {
        // Generates a challenge board for a level. Colors come from GetInitColorCubeByLevel, prop
        // counts from GetInitPropCubeCount, and role positions from Tools.GetFixedRandomNum over
        // the last row. Cells of the last row with no role stay empty. Logs and returns without
        // pieces when no colors are given.
        GameObject virtualPropStateEffectObj = (GameObject)Resources.Load(publicPrefabsPathName + "propStateEffectObj");
        Object virtualPrefab = virtualCube;
        GameObject gameObj = null;

        Dictionary<int, int> resColorCube = GetInitColorCubeByLevel(level);
        if (resColorCube.Count <= 0)
        {
            ScreenLog.Log("initialize cube error!");
            return;
        }
        // Each PropCube's count is used up as props are placed. The count can be decremented
        // through the enumerator only because PropCube is a reference type.
        Dictionary<int, PropCube> resPropCube = GetInitPropCubeCount(CubeConst.LEVEL_IN_CUBE_PROP_COUNT);

        //random
        int beginNum = CubeConst.cols * CubeConst.rows + 1 - CubeConst.cols;

        // The last row's names run from beginNum to endNum. With 24 columns and 11 rows that is
        // 241 to 264.
        int endNum = CubeConst.cols * CubeConst.rows;
        //get person fixed random cell name
        Dictionary<int, int> resPerson = Tools.GetFixedRandomNum(beginNum, endNum);

        int cubeNum = CubeConst.cols * CubeConst.rows;

        for (int cubeName = 1; cubeName <= cubeNum; cubeName++)
        {
            //var property
            int colorIndex = -1;
            int roleType = -1;
            int roleIndex = -1;
            int loseType = 0;

            int pos_x = (cubeName - 1) % CubeConst.cols;
            int pos_z = (cubeName - 1) / CubeConst.cols;

            int leftMoveCellNums = 0;
            int tempRow = Tools.GetRow(cubeName);
            // Tools.GetRow is 1-based here, so equality with CubeConst.rows picks the last row.
            if (tempRow == CubeConst.rows)
            {
                //create
                if (resPerson.ContainsKey(cubeName))
                {
                    // The random map gives each chosen cell its role index.
                    resPerson.TryGetValue(cubeName, out roleIndex);
                    leftMoveCellNums = GetJumpLayerNum(roleIndex);
                    colorIndex = -1;
                    if (roleIndex == 1)
                    {
                        int randomNum = UnityEngine.Random.Range(1, 3);
                        if (randomNum == 2)
                        {
                            roleIndex = 5;
                        }
                    }
                    virtualPrefab = roleList[roleIndex];
                    roleType = 2;
                }
                else
                {
                    colorIndex = -2;
                    continue;
                }
            }
            else
            {
                // TryGetValue writes 0 for a missing key, so a cell absent from resColorCube
                // becomes a color-0 cube. Only an explicit -1 entry marks a prop cell.
                resColorCube.TryGetValue(cubeName, out colorIndex);
                if (colorIndex == -1)
                {
                    // The first prop kind with a positive count is given to this cell and its
                    // count drops by one. Kinds are therefore handed out until each is used up.
                    foreach (KeyValuePair<int, PropCube> item in resPropCube)
                    {
                        if (item.Value.count <= 0)
                        {
                            continue;
                        }

                        loseType = item.Key;
                        --item.Value.count;
                        break;
                    }
                    colorIndex = -1;
                    roleType = 3;

                    switch (loseType)
                    {
                        case 1:
                            {
                                virtualPrefab = virtualBombsProp;
                                break;
                            }
                        case 2:
                            {
                                virtualPrefab = virtualStarProp;
                                break;
                            }
                        case 4:
                            {
                                virtualPrefab = virtualFlameProp;
                                break;
                            }
                        case 3:
                            {
                                virtualPrefab = virtualLightningProp;
                                break;
                            }
                    }
                }
                else if (colorIndex >= 0)
                {
                    if (colorIndex == 4)
                    {
                        virtualPrefab = virtualIceCube;
                    }
                    else
                    {
                        virtualPrefab = virtualCube;
                    }
                    roleType = 1;
                }
            }

            if (colorIndex != -2)
            {
                //instance
                gameObj = GetInstance(virtualPrefab, colorIndex, cubeName, pos_z, pos_x);
                if (roleIndex >= 0)
                {
                    // Roles start one of "run1" to "run4", because the int overload of
                    // Random.Range excludes its maximum of 5. The blend takes 0.5 s.
                    gameObj.transform.animation.CrossFade("run" + (UnityEngine.Random.Range(1, 5)).ToString() + "", 0.5f);
                }

                //update value
                var temp = new CubeInfo(colorIndex, 0, gameObj, roleType, leftMoveCellNums, loseType, roleIndex);

                Vector3 oPos = gameObj.transform.position;
                Vector3 vec = GetFrontPosition(oPos, 0.3f);
                // Same prop offset and state effect as in level mode. Bombs (loseType 1) keep
                // their grid position.
                switch (loseType)
                {
                    case 2:
                    case 3:
                    case 4:
                        gameObj.transform.position = new Vector3(vec.x, vec.y - 0.5f, vec.z);
                        Vector3 newObjPos = GetFrontPosition(oPos, 0.5f);
                        GameObject tempEffectObj = (GameObject)Object.Instantiate(virtualPropStateEffectObj, newObjPos, virtualPropStateEffectObj.transform.rotation);
                        tempEffectObj.transform.parent = gameObj.transform;
                        break;
                }
                //Add Cube
                AddToAllCube(cubeName, temp);
            }

        }
    }

    /// <summary>
    /// 根据记忆数据初始化挑战模式的方块
    /// </summary>
    /// <param name="virtualCube"></param>
    /// <param name="virtualIceCube"></param>
    /// <param name="virtualBombsProp"></param>
    /// <param name="virtualStarProp"></param>
    /// <param name="virtualLightningProp"></param>
    /// <param name="virtualFlameProp"></param>
    /// <param name="roleList"></param>
    public bool InitContinueChallengeModeOfGame(Object virtualCube, Object virtualIceCube,
        Object virtualBombsProp, Object virtualStarProp, Object virtualLightningProp, Object virtualFlameProp, List<UnityEngine.Object> roleList)
    {
        // Rebuilds a challenge board from the saved setting. It restores level and score, sets the
        // row count from level data capped at level 20, and instantiates each saved piece by type.
        // Returns false without changes when nothing is saved.
        GameObject virtualPropStateEffectObj = (GameObject)Resources.Load(publicPrefabsPathName + "propStateEffectObj");

        Object virtualPrefab = virtualCube;
        GameObject gameObj = null;

        Dictionary<int, CubeInfo> resColorCube = null;
        int level = 0;
        int score = 0;
        GetLevelChallenge(out level, out score, out resColorCube);
        // These three values are set together only by the empty-data branch of GetLevelChallenge.
        if (level == -1 || score == -1 || resColorCube == null)
        {
            return false;
        }

        CubeConst.level = level;
        CubeConst.SCORE = score;
        // Levels above 20 reuse level 20's row count. Rows must be set before Tools.GetRow and
        // Tools.GetCol split the saved keys.
        CubeConst.rows = GetChallengeDataByLevel(Mathf.Min(level, 20)).rows; // the board's size is not saved with it

        int roleCount = 0;
        foreach (KeyValuePair<int, CubeInfo> item in resColorCube)
        {
            // Keys are 1-based cell names. Row and column are made 0-based for GetInstance.
            int rowt = Tools.GetRow(item.Key) - 1;

            int cols = Tools.GetCol(item.Key) - 1;

            int propType = item.Value.propType;
            int role_type = item.Value.role_type;

            int colortemp = item.Value.color;
            int escapeCellNumtemp = item.Value.escapeCellNum;
            int posttemp = item.Key;
            int typetemp = item.Value.type;

            // Saved types: 1 is a colored cube, 2 is a role, 3 is a prop. Decoded color, jump
            // count and prop data are normalized for each type before instantiating.
            switch (typetemp)
            {
                case 1://1.cube
                    {
                        virtualPrefab = virtualCube;
                        if (colortemp == 4)
                        {
                            virtualPrefab = virtualIceCube;
                        }
                        // Restored cubes get escapeCellNum -1, while freshly built boards use 0
                        // for non-roles.
                        escapeCellNumtemp = -1;

                        break;
                    }
                case 2://2.person
                    {
                        // role_type selects the prefab and the jump count, as in the other
                        // builders.
                        virtualPrefab = roleList[role_type];
                        escapeCellNumtemp = GetJumpLayerNum(role_type);

                        colortemp = -1;
                        roleCount++;
                        break;
                    }
                case 3://3.prop
                    {
                        escapeCellNumtemp = -1;
                        colortemp = -1;
                        switch (item.Value.propType)
                        {
                            case 1:
                                {
                                    virtualPrefab = virtualBombsProp;
                                    break;
                                }
                            case 2:
                                {
                                    virtualPrefab = virtualStarProp;
                                    break;
                                }
                            case 4:
                                {
                                    virtualPrefab = virtualFlameProp;
                                    break;
                                }
                            case 3:
                                {
                                    virtualPrefab = virtualLightningProp;
                                    break;
                                }
                        }
                        break;
                    }
            }

            gameObj = GetInstance(virtualPrefab, colortemp, posttemp, rowt, cols);

            // propType is passed as the loseType of a fresh build, and role_type as the role
            // index. A restored cube or prop therefore has role index 0, not -1.
            var temp = new CubeInfo(colortemp, 0, gameObj, typetemp, escapeCellNumtemp, propType, role_type);

            Vector3 oPos = gameObj.transform.position;
            Vector3 vec = GetFrontPosition(oPos, 0.3f);
            switch (propType)
            {
                case 2:
                case 3:
                case 4:
                    gameObj.transform.position = new Vector3(vec.x, vec.y - 0.5f, vec.z);
                    Vector3 newObjPos = GetFrontPosition(oPos, 0.5f);
                    GameObject tempEffectObj = (GameObject)Object.Instantiate(virtualPropStateEffectObj, newObjPos, virtualPropStateEffectObj.transform.rotation);
                    tempEffectObj.transform.parent = gameObj.transform;
                    break;
            }
            // Restored pieces start with SelectSameColorFlag cleared.
            temp.SelectSameColorFlag = false;

            //Add Cube
            AddToAllCube(item.Key, temp);
        }
        // roleCount is set from the roles actually restored, not carried over from a previous
        // board.
        CubeConst.roleCount = roleCount;//load roleCount
        return true;
    }

    /// <summary>
    /// Generates a 24 × 11 test board. It places roles on the last row and props at names from
    /// GetPropCubeNameNum. Other cells get random colors, with one re-roll when
    /// Tools.IsValidOfColor rejects a color. Roles are not turned into role 5, and props get no
    /// offset or state effect.
    /// </summary>
    public void InitChallengeModeOfGameTest(Object virtualCube, Object virtualIceCube, Object virtualPerson,
        Object virtualBombsProp, Object virtualStarProp, Object virtualLightningProp, Object virtualFlameProp, List<Object> roleList, int level)
    {
        Object virtualPrefab = virtualCube;
        GameObject gameObj = null;

        // Fixes the board size, so it overrides any size already in CubeConst.
        CubeConst.cols = 24;
        CubeConst.rows = 11;
        //cell num
        int cubeNum = CubeConst.cols * CubeConst.rows;

        //random
        int beginNum = CubeConst.cols * CubeConst.rows + 1 - CubeConst.cols;
        int endNum = CubeConst.cols * CubeConst.rows;

        // roleCount is set to 5 up front, not counted as roles are placed.
        CubeConst.roleCount = 5;
        //get person fixed random cell name
        Dictionary<int, int> resPerson = Tools.GetFixedRandomNum(beginNum, endNum);

        Dictionary<int, PropCube> resPropCube = GetInitPropCubeCount(3);
        // Props go on the names in this map. The kind comes from the first of three shared counts
        // that is not yet used up.
        Dictionary<int, int> resPropCubeName = GetPropCubeNameNum(CubeConst.level);

        for (int cubeName = 1; cubeName <= cubeNum; cubeName++)
        {
            //var property
            int colorIndex = -1;
            int roleType = -1;
            int roleIndex = -1;
            int loseType = 0;

            int pos_x = (cubeName - 1) % CubeConst.cols;
            int pos_z = (cubeName - 1) / CubeConst.cols;

            int leftMoveCellNums = 0;
            int tempRow = Tools.GetRow(cubeName);
            if (tempRow == CubeConst.rows)
            {
                //create
                if (resPerson.ContainsKey(cubeName))
                {
                    resPerson.TryGetValue(cubeName, out roleIndex);
                    leftMoveCellNums = GetJumpLayerNum(roleIndex);
                    colorIndex = -1;
                    virtualPrefab = roleList[roleIndex];
                    roleType = 2;
                }
                else
                {
                    colorIndex = -2;
                    continue;
                }
            }
            else if (resPropCubeName.ContainsKey(cubeName))//2.prop
            {
                foreach (KeyValuePair<int, PropCube> item in resPropCube)
                {
                    if (item.Value.count <= 0)
                    {
                        continue;
                    }

                    loseType = item.Key;
                    --item.Value.count;
                    break;
                }
                colorIndex = -1;
                roleType = 3;

                switch (loseType)
                {
                    case 1:
                        {
                            virtualPrefab = virtualBombsProp;
                            break;
                        }
                    case 2:
                        {
                            virtualPrefab = virtualStarProp;
                            break;
                        }
                    case 4:
                        {
                            virtualPrefab = virtualFlameProp;
                            break;
                        }
                    case 3:
                        {
                            virtualPrefab = virtualLightningProp;
                            break;
                        }
                }

            }
            else//1.cube
            {
                colorIndex = GetMaterialRandomIndex(CubeConst.level, 0);

                //byCol
                bool returnFlag = Tools.IsValidOfColor(cubeName, colorIndex, colorTempDic);
                // A rejected color is drawn again once, with the rejected index passed in. The
                // second draw is used without another check.
                if (!returnFlag)
                {
                    colorIndex = GetMaterialRandomIndex(CubeConst.level, colorIndex);
                }
                if (colorIndex == 4)
                {
                    virtualPrefab = virtualIceCube;
                }
                else
                {
                    virtualPrefab = virtualCube;
                }
                roleType = 1;
            }

            if (colorIndex != -2)
            {
                //instance
                gameObj = GetInstance(virtualPrefab, colorIndex, cubeName, pos_z, pos_x);
                if (roleIndex >= 0)
                {
                    gameObj.transform.animation.CrossFade("run" + (UnityEngine.Random.Range(1, 5)).ToString() + "", 0.5f);
                }

                //update value
                var temp = new CubeInfo(colorIndex, 0, gameObj, roleType, leftMoveCellNums, loseType, roleIndex);
                //Add Cube
                AddToAllCube(cubeName, temp);

                // Only colored cubes are recorded, so IsValidOfColor checks later cells against
                // cube colors alone.
                if (colorIndex >= 0)
                {
                    colorTempDic.Add(cubeName, colorIndex);
                }
            }

        }
        return;
    }

    /// <summary>
    /// Gives each role index its jump layer count: 0 → 3, 1, 2 and 5 → 1, 3 → 4, 4 → 2. Any other
    /// index gives 0. Every builder stores this as the role's move or escape count.
    /// </summary>
    private int GetJumpLayerNum(int roleIndex)
    {
        switch (roleIndex)
        {
            case 0:
                return 3;
            case 1:
                return 1;
            case 2:
                return 1;
            case 3:
                return 4;
            case 4:
                return 2;
            case 5:
                return 1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// get instance
    /// </summary>
    /// <param name="virtualPrefab">prefab</param>
    /// <param name="materialIndex">material index</param>
    /// <param name="cubeName">instance name</param>
    /// <param name="row">row</param>
    /// <param name="col">column</param>
    /// <returns>instance</returns>
    private GameObject GetInstance(Object virtualPrefab, int materialIndex, int cubeName, int row, int col)
    {


        //girded coordinate
        Vector3 position = Tools.GetRotatePos(col);
        // The column sets the base position. The prefab's own rotation is used until the outward
        // turn below.
        GameObject instance = (GameObject)Object.Instantiate(virtualPrefab, position, ((GameObject)virtualPrefab).transform.rotation);

        //calculate cube height
        instance.transform.position = new Vector3(instance.transform.position.x, instance.transform.position.y + row,
            instance.transform.position.z);

        //random blocks
        bool rateFlag = Tools.CheckRate(30);
        // When Tools.CheckRate(30) returns true, the piece is nudged 0.16 forward. This keeps the
        // stack from looking perfectly even.
        if (rateFlag)
        {
            int randomNum = UnityEngine.Random.Range(1, 2);
            switch (randomNum)
            {
                case 1:
                    instance.transform.position = GetFrontPosition(instance.transform.position, 0.16f);
                    break;
                case 2:
                    instance.transform.position = GetFrontPosition(instance.transform.position, -0.16f);
                    break;
            }

        }

        //the cube center
        Vector3 sourcePosition = new Vector3(0, instance.transform.position.y, 0);
        //instance current position
        Vector3 curPos = instance.transform.position;
        //calculate position vector
        Vector3 vector = curPos + (curPos - sourcePosition).normalized * 1;
        // Looks toward a point one unit further from the vertical axis at the same height, so the
        // piece faces outward. A piece at (3, 7, 0) looks at (4, 7, 0).
        instance.transform.LookAt(vector);

        // Colors -1 (roles and props) and 4 (ice) keep their prefab's material.
        if (materialIndex >= 0 && materialIndex != 4)
        {
            instance.transform.renderer.material = materialDefine[materialIndex];
        }
        // The instance's name is its cube name as text, the same number used as its key in
        // AddToAllCube.
        instance.name = "" + cubeName;
        return instance;
    }
}
