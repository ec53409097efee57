/*
 * Runs a single level. The camera scrolls downward at the level's speed, and a distance counter
 * counts down as it descends. The level's platform prefabs are built up front, and a score is
 * given when the level is passed. Global holds static flags shared with other components;
 * ResetStatus clears the per-level ones, including isReady, and Update does nothing while isReady
 * is false. Every platform is instantiated at start, deactivated and recorded in two lists kept
 * index-for-index. When the distance reaches zero, the skill controller is told once that the
 * level has ended.
 */
using System.Collections.Generic;
using UnityEngine;

public class Global {
    public static int currentLevelNum;
    public static int eatCandyNum = 0;
    
    public static bool isLevelDataLoaded = false;
    public static bool isQuitObjLoaded = false;
    public static bool isFreeReviveUsed = false;
    public static bool isPauseByVideoAd = false;
    public static bool isReady = false;
    public static bool isDead = false;
    public static bool isPause = false;
    public static bool isCameraPause = false;
    public static bool isJumpLock;
    public static bool isLevelEnd = false;
    public static bool isIgnoreJP = false;
    public static string loadSceneName = null;
}

public class GameManager : MonoBehaviour 
{
    public UILabel distanceLabel;
    public UILabel eggLabel;
    public UILabel coinLabel;
    public UILabel levelNumLabel;
    
    private ButtonEvent btnEvent;
    private Transform mainCameraTransform;
    private Player player;
    private ControllerSkills controllerSkills;
    private GameAudioManager gameAudioMgr;

    /// <summary>
    /// Starts at 1, not 0, so that Update neither ends the level on the first frame nor skips the
    /// first distance update. It is recomputed from totalDistance once the camera descends.
    /// </summary>
    private int currentDistance = 1;
    private float cameraSpeed = 5f;
    private float startPosY;
    private float camPosY;
    private Vector3 cameraPos;
    /// <summary>
    /// Zero until CameraSpeed is first assigned. After that it holds the speed that non-positive
    /// assignments restore.
    /// </summary>
    private float originalCameraSpeed;

    private List<NFNDPlatform> ltCurrentLevelData;
    private Dictionary<string, int> dtPropNum = new Dictionary<string, int>();
    private List<string> ltAllObjsPath = new List<string>();
    private List<GameObject> ltGameObjects = new List<GameObject>();
    private int totalDistance;
    private int endStatus;
    
    public List<string> ListAllObjsPath
    {
        get { return ltAllObjsPath; }
    }
    public List<GameObject> ListGameObjects
    {
        get { return ltGameObjects; }
    }
    public int TotalDistance 
    {
        get { return totalDistance; }
        set { totalDistance = value; }
    }
    public ControllerSkills ControllerSkills 
    { 
        get { return controllerSkills; } 
    }
    public int CurrentDistance 
    {
        get { return currentDistance; }
        set { currentDistance = value; }
    }
    public int EndStatus
    {
        get { return endStatus; }
        set { endStatus = value; }
    }

    public float CameraSpeed 
    {
        get { return cameraSpeed; } 
        set { 
            // Example: assigning 3.6 first stores 3.6 in both fields. Assigning 7 next sets only
            // cameraSpeed, and assigning 0 or a negative value restores 3.6. If the first value is
            // 0, the baseline stays unset and the next assignment is treated as the first.
            if(originalCameraSpeed == 0)
            {
                cameraSpeed = value;
                originalCameraSpeed = cameraSpeed;
            }
            else if(value > 0)
            {
                cameraSpeed = value;
            }
            else
            {
                cameraSpeed = originalCameraSpeed;
            }
        }
    }

    private void Start()
    {
        gameAudioMgr = GameObject.Find("AudioManager").GetComponent<GameAudioManager>();
        btnEvent = GameObject.FindWithTag("UICamera").GetComponent<ButtonEvent>();
        mainCameraTransform = GameObject.FindWithTag("MainCamera").transform;
        GameObject playerObj = GameObject.FindWithTag("Player");
        player = playerObj.GetComponent<Player>();
        controllerSkills = playerObj.GetComponent<ControllerSkills>();
        cameraPos = mainCameraTransform.position;
        camPosY = startPosY = cameraPos.y;
        
        GameAnalysis.StartLevel();
        // LoadPropNum must come before loadPrefabResources, whose fence and prop paths index
        // dtPropNum. SetCurrentLevel must also load the level data before loadPrefabResources
        // walks it.
        LoadPropNum();
        ResetStatus();
        SetCurrentLevel();
        loadPrefabResources();
        AdManager.Instance.DisableAd();
    }
    
    private void Update ()
    {
        if(Global.isPause || !Global.isReady)
            return ;
        CameraMove();
        
        // Distance only updates when the camera reaches a new lowest point. It drops 0.4 per world
        // unit descended: with totalDistance 60 and a descent of 50 units, 60 - 20 = 40.
        if(mainCameraTransform.position.y < camPosY && 
                        currentDistance > 0)
        {
            camPosY = mainCameraTransform.position.y;
            currentDistance = totalDistance - (int)((startPosY - camPosY) * 0.4f); 
            distanceLabel.text = currentDistance.ToString();
        }
        
        // isLevelEnd makes this branch run once; the flag stays set until ResetStatus runs again.
        if(currentDistance <= 0 && !Global.isLevelEnd)
        {
            AdManager.Instance.EnableAd();
            Global.isLevelEnd = true;
            controllerSkills.LevelEndHandler();
        }
    }

    void OnDestroy() 
    {
        //clear the object in scene and the ahendler in memory
        for(int i=0,l=ltGameObjects.Count;i<l; i++)
        { 
            if(ltGameObjects[i])
                Destroy(ltGameObjects[i]);
            ltGameObjects[i] = null;
        }
        // Runs after the instances are destroyed, so that prefabs loaded with Resources.Load and
        // no longer referenced can be freed.
        Resources.UnloadUnusedAssets();  
    }

    private void LoadPropNum()
    {
        // Dictionary.Add throws on a repeated key, so this runs once per instance, from Start.
        dtPropNum.Add("BG", 5);  //small bridge
        dtPropNum.Add("FH", 4);  //spitfire
        dtPropNum.Add("FT", 11);  //feather
        dtPropNum.Add("JG", 6);  //superJump
        dtPropNum.Add("MC", 5);  //megaphone
        dtPropNum.Add("MN", 5);  //madMoker
        dtPropNum.Add("PT", 5);  //propellor
        dtPropNum.Add("WM", 6);  //wingMember
        dtPropNum.Add("CLP", 7);  //cholers path
        dtPropNum.Add("ICE", 4);  //ICE
        dtPropNum.Add("MRP", 4);  //mosaic path
        dtPropNum.Add("MRR", 5);   //mosaic road
        dtPropNum.Add("SNK", 7);   //snake
        dtPropNum.Add("THO", 6);   //thousand cancle
    }
    
    private void CameraMove()
    {
        if(Global.isCameraPause)
            return ;
        
        // The target is cameraSpeed units below the current y. Lerping by deltaTime moves
        // cameraSpeed × deltaTime each frame, about cameraSpeed units per second downward, while x
        // and z ease toward the values captured in Start.
        cameraPos.y = mainCameraTransform.position.y - cameraSpeed;
        mainCameraTransform.position = Vector3.Lerp(mainCameraTransform.position,
                cameraPos,Time.deltaTime);
    }
    
    private void SetCurrentLevel()
    {
        int lvlNum = Global.currentLevelNum;
        // There are ten levels per chapter. Level 23 shows "level 3 - 3", and level 20 shows
        // "level 2 - 10" because a levelInChapter of 0 maps to 10.
        int chapter = (lvlNum - 1)/10 + 1;
        int levelInChapter = lvlNum % 10;
        if(levelInChapter == 0) levelInChapter = 10;
        levelNumLabel.text = "level " + chapter.ToString() + " - " + levelInChapter.ToString();
        
        // The level data and both tables need entries for lvlNum. The first CameraSpeed assignment
        // here becomes the baseline speed.
        ltCurrentLevelData = GameData.GetLevelData(lvlNum);
        CameraSpeed = GameData.GetLevelSpeed(lvlNum);
        SetLevelDistance(GameData.GetLevelLength(lvlNum));
        SetEggNumber(GameData.EasterEggsNumber);
        SetGoldCoinNumber(GameData.GoldCoinNumber);
    }
    
    //clear teh game status and vode sime level object states
    private void ResetStatus()
    {
        Global.isReady = false;
        Global.isPause = false;
        Global.isDead = false;
        Global.isCameraPause = false;
        Global.isJumpLock = true;
        Global.isLevelEnd = false;
        Global.isIgnoreJP = false;
        Global.isFreeReviveUsed = false;
        Global.eatCandyNum = 0;
    }
    
    private void loadPrefabResources()
    {
        // Each NFNDPlatform becomes one inactive instance. An unknown platform type, or a space
        // skill with no mapping, logs an error and creates nothing, so the lists can hold fewer
        // entries than the level data.
        for(int i=0,count = ltCurrentLevelData.Count; i < count; i++){
            NFNDPlatform platform = ltCurrentLevelData[i];
            string path = string.Empty;
            switch(platform.platformType){
            case "SPACE":
                path = GenerateSpace(platform.skillType); break;
            case "CANDY":
                // Random.Range with ints excludes the maximum, so candy picks 0–48, gold 0–22 and
                // moving platforms 0–31.
                path = "platform_candy/CD_" + Random.Range(0,49); break;
            case "GOLD":
                path = "platform_glod/GD_" + Random.Range(0,23); break;
            case "MOVE":
                path = "platform_move/MV_" + Random.Range(0,32); break;
            case "FENCE":
                path = GenerateFence(platform.skillType); break;
            case "PROPS":
                path = GenerateProps(platform.skillType); break;
            default:
                Debug.LogError("platform type not exist! ---loadPrefabResources"); break;
            }
            if(path != string.Empty){
                InstantiatePlatform(path, platform.skillType);//load object and set visible = false
            }else{
                Debug.LogError("platform prefab path is null, platformType: "   
                        + platform.platformType + " SkillType: " + platform.skillType);
            }
        }
    }
    
    private string GenerateFence(string skillType)
    {
        // Variant numbers run from 1 to one less than the table count; for example "FT" (11) gives
        // 1–10. A skill code missing from dtPropNum throws KeyNotFoundException.
        return "platform_fence/" + skillType + "_" + Random.Range(1,dtPropNum[skillType]);
    }
    private string GenerateProps(string skillType)
    {
        return "platform_props/" + skillType + "_" + Random.Range(1,dtPropNum[skillType]);
    }
    private string GenerateSpace(string skillType)
    {
        string path = "SpacePlatform/";
        switch(skillType){
        case "CAD":
        case "DP":
            path += "SPCandy"; break;
        case "GD":
            path += "SPGold"; break;
        case "BG":
        case "FT":
        case "WM":
        case "JG":
        case "MC":
        case "MN":
        case "PT":
        case "FH":
            path += "SPProps"; break;
        case "ICE":
        case "MRP":
        case "MRR":
        case "SNK":
        case "CLP":
        case "THO":
            path += "SPFence"; break;
        default:
            path = string.Empty; break;
        }
        return path;
    }
    
    private void InstantiatePlatform(string path,string skilltype="")
    {
        GameObject instanceObj = Instantiate(Resources.Load(path),Vector3.one,Quaternion.identity) as GameObject;
        // Each space group shares one prefab, so the skill type is appended after '@' to keep
        // recorded paths distinct, e.g. "SpacePlatform/SPGold@GD".
        if(path.IndexOf("Space") != -1){
            instanceObj.GetComponent<SpacePlatform>().GenerateSpace(skilltype);
            path = path + "@" + skilltype;
        }
        // Both lists are appended together, so index i in ltAllObjsPath matches index i in
        // ltGameObjects.
        ltAllObjsPath.Add(path);
        instanceObj.SetActive(false);
        ltGameObjects.Add(instanceObj);
    }
    
    private int GetLevelScore()
    {
        int levelLength = GameData.GetLevelLength(Global.currentLevelNum);
        float levelSpeed = GameData.GetLevelSpeed(Global.currentLevelNum);
        // For level 20 the target is 6.0 × 1.5 + 220 × 0.01 - 1 = 10.2, truncated to 10. Then 10
        // or fewer candies earn 3 stars, 11–15 earn 2, 16–20 earn 1, and more earn 0.
        int target = (int)(levelSpeed * 1.5f + levelLength * 0.01f - 1);
       
        Debug.Log("Base Value: " + target);
        int score = 0;
        if(Global.eatCandyNum <= target)
        {
            score = 3;
        }else if(Global.eatCandyNum <= target + 5)
        {
            score = 2;
        }else if(Global.eatCandyNum <= target + 10)
        {
            score = 1;
        }
        return score;
    }

    public void HideAllObjects()
    {
        for(int i=0,count = ltGameObjects.Count; i < count; i++){
            if(ltGameObjects[i])
                ltGameObjects[i].SetActive(false);
        }
    }
    
    public void GamePause()
    {
        Global.isPause = true;
        Time.timeScale = 0;
        gameAudioMgr.SetSoundStatus(true);
    }
    public void GamePlay()
    {
        Global.isPause = false;
        Time.timeScale = 1;
        gameAudioMgr.SetSoundStatus(false);
    }
    public void SetEggNumber(int num)
    {
        eggLabel.text = num.ToString();
    }
    public void SetGoldCoinNumber(int n)
    {
        coinLabel.text = n.ToString();
    }
    public void SetLevelDistance(int dis)
    {
        totalDistance = dis;
        distanceLabel.text = dis.ToString();
    }
    public void SetPowerProcess(float factor) //[0~1]
    {
        btnEvent.HandlePowerProgressBar(factor);
    }
    public void PassLevelHandler()
    {
        string levelScore = GameData.LevelScore;
        int newscore = GetLevelScore();
        // A level that already has a score keeps its digit unless the new score is higher. A level
        // beyond the end of the string has its score appended.
        if(Global.currentLevelNum <= levelScore.Length)
        {
            if(int.Parse(levelScore[Global.currentLevelNum - 1].ToString()) < newscore)
            {
                levelScore = levelScore.Remove((Global.currentLevelNum - 1),1);
                GameData.LevelScore = levelScore.Insert(Global.currentLevelNum - 1, newscore.ToString());
            }
            
        }else{
            GameData.LevelScore = GameData.LevelScore + newscore.ToString();
        }
        
        // The next level is unlocked only when the level just passed is the furthest one unlocked,
        // so replays leave progress unchanged.
        if(Global.currentLevelNum == GameData.CurrentLevelNum){
            GameData.CurrentLevelNum ++;
        }
        Global.isPause = true;
        endStatus = 1;
        btnEvent.GameEndUIEnable(newscore);
    }
    
    public void ShowTeachTips(string tex_path)
    {
        Transform tipsModal = GameObject.FindWithTag("TeachTips").transform;
        GameObject tipsBg = tipsModal.FindChild("Teach").gameObject;
        GameObject tipsMask = tipsModal.FindChild("Mask").gameObject;
        
        tipsBg.SetActive(true);
        tipsMask.SetActive(true);
        tipsBg.GetComponent<UITexture>().mainTexture = Resources.Load(tex_path) as Texture;
        Global.isPause = true;
        // Unlike GamePause, this leaves sound unchanged. A timeScale of 0 stops time-scaled motion
        // until something restores it, such as GamePlay.
        Time.timeScale = 0;
    }
    
    public void SocialShare()
    {
        gameAudioMgr.BtnSoundPlay();
        transform.GetComponent<SocialTwitter> ().PostMessageWithImageNative ();
    }
}
