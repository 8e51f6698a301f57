/*
 * Runs one stage of a game in which a vertical column of rings turns under the player's horizontal
 * swipes. Stage rows are read from CSV data grouped by stage number, and the rings for a stage are
 * drawn from per-type pools. The class also tracks combo, fever level, score and gold. Create
 * resets the combo, score and item state and then calls Init. Init picks a bonus or normal layout,
 * builds the rings through RenderLoad or BonusRenderLoad, and restores saved progress for normal
 * stages. DataLoad (for data2) and BonusMapDataLoad (for mBonusMapData2) must run before Init.
 * Update feeds swipe input into currentAngle every frame and coasts the column's rotation toward
 * rest.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;
using GooglePlayGames;
public class CInGame : MonoBehaviour
{
    public CTest mpTest;
    [HideInInspector]
    private readonly int mMaxStage = 501;

    public bool mIsMapTest;
    public int mLevel;
    [HideInInspector]
    public int mCircleCnt;
    public GameObject mpCircleListObj;
    public List<CCircle> mpCircleList;
    public CCamera mpCamera;
    private Vector2 mTouchDownPos;

    public float mSpeed;
    public int mCombo = 1;

    public CBall mpBall;

    public CEnemy mPFEnemy;
    public int mFeverBlockCnt;
    public List<CEnemy> mpEnemyList;
    /// <summary>
    /// Holds one pool per prefab in CPfMgr's mpPFCircleObj, indexed by ring type. mCurrentCnt
    /// counts how many of the pool's rings are handed out for the current layout, and the next free
    /// ring sits at that index.
    /// </summary>
    private List<CCirclePull> mpCirclePullList;
    public List<GameObject> mpItemList;
    public Transform mpEnemyPos;
    public Transform mpItemPos;
    public CMainUI mpMainUI;
    public bool mIsCrash;
    public CEnemyBody[] mPFEnemyArray;




    public List<Dictionary<string, object>> data;
    public List<Dictionary<string, object>> Pattern_data;
    List<Dictionary<string, object>> data1;
    /// <summary>
    /// Maps a stage number to its ordered rows, one per ring from top to bottom. The rows are read
    /// by the keys BlockType, Random, Fix, LeftAngle and RightAngle. Filled by DataLoad from data1.
    /// </summary>
    public Dictionary<int, List<Dictionary<string, object>>> data2;

    public int mCurrentIndex;
    public int mFever_Level;
    public int mFever_count;
    public bool mIsGameStart;
    public bool mIsGamePause;

    //---------------------------------------------------------------
    // Score
    [HideInInspector]
    public long mScore;
    [HideInInspector]
    public long mPrev_Score;
    [HideInInspector]
    public float mGold_Score;
    [HideInInspector]
    public int mBestCombo;
    [HideInInspector]
    public bool mIsContinue;
    public ItemActive misItemActive;
    public int mTotalCombo;

    //---------------------------------
    [HideInInspector]
    public bool mIsTest;
    [HideInInspector]
    public bool mIsBonusStage;
    List<Dictionary<string, object>> mBonusMapData;
    Dictionary<int, List<Dictionary<string, object>>> mBonusMapData2;


    [HideInInspector]
    public int mBonusGold;

    //-----------------
    public CFX mpblock_explosion;
    public GameObject mpSky;
    public List<CFX> mpBlock_explosionPullList;
    public Transform mpFx_Pull;
    public GameObject fx_tutorial;


    void Awake()
    {
        // The history list is created here because Init clears it, and Init runs later through
        // Create.
        speedHistory = new List<float>();
    }
    //---------------------------------
    // ## 스코어 관련 
    public void Score_Init()
    {
        mScore = 0;
        mPrev_Score = 0;
        mGold_Score = 0;
        mTotalCombo = 0;
    }

    /// <summary>
    /// Pushes the accumulated gold to the end screen, truncated toward zero, so 12.7 shows as 12.
    /// </summary>
    public void Score_calculate(bool mIsFinal)
    {
        mpMainUI.mpGameEndUI.SetGoldText((int)mGold_Score);
    }

    /// <summary>
    /// Each call appends three more inactive explosion effects under mpFx_Pull and records that
    /// parent, so Fx_Active can clone into it later. The tutorial effect is created only once and
    /// placed 0.23 units up locally.
    /// </summary>
    public void Fx_Create()
    {
        if (mpBlock_explosionPullList == null)
        {
            mpBlock_explosionPullList = new List<CFX>();
        }

        for (int i = 0; i < 3; i++)
        {
            var tempObj = Instantiate(mpblock_explosion, mpFx_Pull);
            tempObj.mpParent = mpFx_Pull;
            tempObj.gameObject.SetActive(false);
            mpBlock_explosionPullList.Add(tempObj);
        }

        if (fx_tutorial == null)
        {
            fx_tutorial = Instantiate(CPfMgr.GetInst().mpTutorial_fx, transform);

            fx_tutorial.transform.localPosition = new Vector3(0, 0.23f, fx_tutorial.transform.localPosition.z);
            fx_tutorial.SetActive(true);
        }
    }

    /// <summary>
    /// Reuses the first inactive effect in the list. If every effect is active, it clones the first
    /// one under its recorded parent and adds the clone, so the pool grows on demand. The list must
    /// not be empty, because the clone source is element 0.
    /// </summary>
    public void Fx_Active(List<CFX> _FxList, Transform _transform, Vector3 _Pos)
    {
        bool mIsChk = false;
        for (int i = 0; i < _FxList.Count; i++)
        {
            if (!_FxList[i].gameObject.activeInHierarchy)
            {
                // The effect is reparented before it is activated and positioned, so it appears at
                // the world position under its new parent.
                _FxList[i].transform.SetParent(_transform);
                _FxList[i].gameObject.SetActive(true);
                _FxList[i].transform.position = _Pos;
                mIsChk = true;
                break;
            }
        }

        if (!mIsChk)
        {
            var obj = Instantiate(_FxList[0], _FxList[0].mpParent);
            _FxList.Add(obj);
            obj.transform.SetParent(_transform);
            obj.transform.position = _Pos;
            obj.gameObject.SetActive(true);
        }
    }


    // 콤보 레벨 
    public void FeverInit()
    {
        if (mpBall != null)
        {
            // At level 0, and always on bonus stages, every fever text is closed. Otherwise only
            // the text for the current level is shown, at index level minus 1.
            if (mFever_Level == 0 || mIsBonusStage)
            {
                for (int j = 0; j < mpBall.mpFever_font.Count; j++)
                {
                    mpBall.mpFever_font[j].Close();
                }
            }
            else
            {
                mpBall.mpFever_font[mFever_Level - 1].gameObject.SetActive(true);
            }
        }

        // Sets how many combo hits are needed to rise a level: 3 at level 0, 4 at level 1, 5 at
        // level 2 and 6 at the cap of 3.
        mFever_count = mFever_Level + 3;

        mpMainUI.mpTopUI.SetFeverLv_text();
    }

    /// <summary>
    /// Fires only when the combo count exactly equals mFever_count and the ball is not already in
    /// fever time. It resets the combo count and raises the level, capped at 3, closing the
    /// previous level's text first. FeverInit then computes the new threshold. Without a booster,
    /// the ball is stopped and flagged for fever time, and FeverTime turns the upcoming rings.
    /// </summary>
    public void FeverChk(bool tIsBooster)
    {
        if (CPlayerDataMgr.GetInst().mComboCount == mFever_count && !mpBall.mIsFeverTime)
        {
            CPlayerDataMgr.GetInst().mComboCount = 0;


            if (mFever_Level < 3)
            {
                if (mFever_Level != 0)
                {
                    mpBall.mpFever_font[mFever_Level - 1].Close();
                }

                mFever_Level++;
            }

            mpMainUI.mpTopUI.FeverLv_fxOn();

            FeverInit();
            if (!tIsBooster)
            {
                mpBall.mIsStart = false;
                mpBall.mIsFeverTime = true;
                FeverTime();
            }
            mpMainUI.mpTopUI.SetComboBar();
        }



    }
    //-------------------------

    public void Create()
    {
        mpCirclePullList = null;
        mpCircleList = null;
        mpEnemyList = null;

        misItemActive = null;
        mpItemList = null;
        // The explosion template is instantiated once and kept inactive as the source for
        // Fx_Create's copies.
        if (mpblock_explosion == null)
        {
            mpblock_explosion = Instantiate(CPfMgr.GetInst().Explosion);
            mpblock_explosion.gameObject.SetActive(false);

        }
        Fx_Create();


        ComBo_Init();
        Score_Init();
        Item_Init();
        Init();
        Sky_Init();
        // Must follow Fx_Create, because it restyles the pool that Fx_Create fills.
        block_explosion_Init();

        mpMainUI.mpTopUI.SetBest();

        mpTest = mpMainUI.mpTest;

    }


    /// <summary>
    /// Allocates the item state on first use, and otherwise only clears the booster and shield
    /// flags. It also clears the continue flag.
    /// </summary>
    public void Item_Init()
    {
        if (misItemActive == null)
        {
            misItemActive = new ItemActive();
        }
        else
        {
            misItemActive.mBooster = false;
            misItemActive.mShield = false;
        }
        mIsContinue = false;
    }

    // 콤보 이팩트 초기화
    public void ComBo_Init()
    {

        mCombo = 0;
        CPlayerDataMgr.GetInst().mComboCount = 0;


        mFever_Level = 0;
        FeverInit();

        mpMainUI.mpTopUI.SetComboBar();
    }

    /// <summary>
    /// Resumes a run from the saved clear info when mIsClearData is set. It skips the title, marks
    /// the game as started, restores score, gold, fever level and combo, and reapplies the shield.
    /// The fever text and threshold for the restored level are refreshed by the FeverInit call that
    /// follows in Init.
    /// </summary>
    public void StageTempDataLoad()
    {
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.mIsClearData)
        {
            if (mpMainUI.mpGameTitle != null)
            {
                mpMainUI.mpGameTitle.CloseTrigger();
            }
            mIsGameStart = true;
            mpBall.mCurrentBlockType = 1;
            mPrev_Score = CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Prev_Score;
            mGold_Score = CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Gold_Score;
            mScore = CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Score;

            mFever_Level = CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Fever_Level;
            CPlayerDataMgr.GetInst().mComboCount = CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.ComboCount;
            mCombo = CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Combo;

            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.mIsShield)
            {
                mpBall.Shield();
            }
            // The combo panel is shown only for a positive combo.
            if (mCombo > 0)
            {
                mpMainUI.mpTopUI.mpPFCombo.Open();
                mpMainUI.mpTopUI.mpPFCombo.mpComboText.text = mCombo.ToString();
            }
            else
            {
                mpMainUI.mpTopUI.mpPFCombo.Close();
            }
            mpMainUI.mpTopUI.SetComboBar();
            // With the "#,###" format, a score of 0 prints as an empty string and 12345 prints as
            // 12,345.
            mpMainUI.mpTopUI.mpScore.text = mpMainUI.mpInGame.mScore.ToString("#,###");
            mpMainUI.mpTopUI.Score_On();
        }
    }

    /// <summary>
    /// Order matters here. Rotation state and the column's rotation are reset before rings are
    /// placed. The old rings are turned off and the list is replaced, so new rings fill the list
    /// from index 0. The pool counts are zeroed so RenderLoad reuses pooled rings first.
    /// </summary>
    public void Init()
    {
        mIsGamePause = false;
        mpMainUI.mpTopUI.Score_Off();

        mCurrentIndex = 0;

        currentAngle = 0.0f;
        currentAngleSpeed = 0.0f;
        speedHistory.Clear();
        mpMainUI.mpTopUI.StageBarInit();


        mpCircleListObj.transform.localRotation = Quaternion.identity;

        mpCamera.Init();





        // On reuse, the old rings are deactivated but kept in their pools. Only the list that
        // references them is replaced.
        if (mpCircleList == null)
        {
            mpCircleList = new List<CCircle>();
        }
        else
        {
            CircleAllOff();
            CircleListClear();
        }

        if (mpCirclePullList == null)
        {

            mpCirclePullList = new List<CCirclePull>();
            for (int i = 0; i < CPfMgr.GetInst().mpPFCircleObj.Length; i++)
            {
                var cCirclePull = new CCirclePull();
                cCirclePull.mpCircleList = new List<CCircle>();
                mpCirclePullList.Add(cCirclePull);
            }

        }
        else
        {
            // Resetting mCurrentCnt to 0 marks every pooled ring as free without destroying any.
            for (int j = 0; j < CPfMgr.GetInst().mpPFCircleObj.Length; j++)
            {
                mpCirclePullList[j].mCurrentCnt = 0;
            }
        }


        if (mpEnemyList == null)
        {
            mpEnemyList = new List<CEnemy>();

        }
        else
        {
            // Enemies and items are turned off and moved back under their holder transforms,
            // detaching them from the rings.
            EnemyAllOff();

        }

        if (mpItemList == null)
        {
            mpItemList = new List<GameObject>();

        }
        else
        {
            ItemAllOff();

        }
        CreateChar();

        // A bonus stage is chosen when the stage just cleared is the next event stage. For
        // example, if mNextEvent_Stage is 10 and mCurrentStage is 11, the stage is a bonus. Saved
        // progress is restored only in the normal branch.
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage - 1 == CPlayerDataMgr.GetInst().mPlayerSaveData.mStageClearEventData.mNextEvent_Stage)
        {

            mIsBonusStage = true;
            mBonusGold = 0;
            mpMainUI.mpGameEndUI.mpBonusGem.text = mpMainUI.mpInGame.mBonusGold.ToString();
            BonusRenderLoad();

            mpMainUI.mpTopUI.BonusStageUI();

            mpMainUI.obBonusStage.SetActive(true);
            mpMainUI.mpBonusStage.gameObject.SetActive(true);


        }
        else
        {
            mpMainUI.mpBonusStage.gameObject.SetActive(false);
            mpMainUI.obBonusStage.SetActive(false);
            mIsBonusStage = false;
            mpMainUI.mpTopUI.BonusStageUI();
            RenderLoad();

            StageTempDataLoad();

        }

        FeverInit();

        // At least one ring must have been built, because the camera starts on ring 0.
        mpCamera.target = mpCircleList[0].transform;


        mpMainUI.mpTopUI.SetStageInfo();
        mpMainUI.mpTopUI.SetCoin();
        mpMainUI.mpTopUI.SetCash();
        mpMainUI.mpTopUI.SetShield();

    }



    /// <summary>
    /// Reuses the ball if one exists. Otherwise it instantiates the ball once under this transform
    /// and gives it this instance. In both cases the ball is left inactive after Create.
    /// </summary>
    public void CreateChar()
    {
        if (mpBall != null)
        {
            mpBall.gameObject.SetActive(false);
            mpBall.Create();
        }
        else
        {
            mpBall = Instantiate(CPfMgr.GetInst().mpPFChar, transform);
            mpBall.SetInGame(this);
            mpBall.gameObject.SetActive(false);
            mpBall.Create();
        }

        mpMainUI.mpTest.Create();
    }

    /// <summary>
    /// A false argument starts a new run: it closes the start UI, grants a shield, zeroes the score
    /// and shows it unformatted as "0", and enables the gem and gold boxes. A true argument only
    /// closes the bottom UI if it is visible.
    /// </summary>
    public void GameStart(bool misStart)
    {
        if (!misStart)
        {

            mpMainUI.mpBottom.GameStart_Close_UI();
            mpBall.Shield();
            mIsGameStart = true;
            mpMainUI.mpInGame.Score_Init();
            mpMainUI.mpMiddleUI.mpClose.gameObject.SetActive(false);

            mpMainUI.mpTopUI.mpScore.text = mpMainUI.mpInGame.mScore.ToString();
            mpMainUI.mpTopUI.Score_On();
            mpMainUI.mpBottom.Btn_Open(5);
            mpMainUI.mpBottom.mpGemBox.interactable = true;
            mpMainUI.mpBottom.mpGoldBox.interactable = true;
        }
        else
        {
            if (mpMainUI.mpBottom.gameObject.activeInHierarchy)
            {
                mpMainUI.mpBottom.GameStart_Close_UI();
            }
        }
    }

    /// <summary>
    /// Empties the old list, then replaces it with a new one. The rings themselves stay in their
    /// pools.
    /// </summary>
    public void CircleListClear()
    {
        mpCircleList.Clear();
        mpCircleList = null;
        mpCircleList = new List<CCircle>();
    }


    /// <summary>
    /// Converts horizontal pointer motion since the last sample into yaw. The distance is clamped
    /// to maxRotateSpeed pixels and then divided by the screen width. For example, on a
    /// 1080-pixel-wide screen, dragging 108 px to the right with rotateSpeed 360 gives a fraction
    /// of 0.1 and an angleDelta of -36 degrees. The sign is flipped, so a rightward drag lowers the
    /// angle.
    /// </summary>
    public void MouseInput2()
    {

        var deltaPos = new Vector3(Input.mousePosition.x, 0, 0) - new Vector3(startPosition.x, 0, 0);
        var dist = Mathf.Clamp(deltaPos.magnitude, 0, maxRotateSpeed);
        float distPercent = Screen.width;
        var currentPercent = dist / distPercent;
        var angleDelta = -Mathf.Sign(Input.mousePosition.x - startPosition.x) * currentPercent * rotateSpeed;

        // Swipes steer the column only outside fever time and ball events, and only when the
        // pointer is not over UI. During fever time or an event, holding the button just cancels
        // the coasting speed and re-anchors the pointer.
        if (mpBall.mIsFeverTime == false && mpBall.mIsEvent == false)
        {
            if (!IsPointerOverUIObject(Input.mousePosition))
            {
                // ----- STARTED AN INPUT -----
                if (Input.GetMouseButtonDown(0))
                {
                    speedHistory.Clear();
                    currentAngleSpeed = 0.0f;
                    startPosition = Input.mousePosition;
                }
                // ----- INPUT IS IN PROGRESS -----
                else if (Input.GetMouseButton(0))
                {
                    // While the button is held, the drag sets the angle directly and coasting is
                    // zeroed. Moves below minSwipeDistX, measured as a fraction of screen width,
                    // are recorded as 0. Only the last four deltas are kept, and the anchor moves
                    // every frame so the next delta is incremental.
                    currentAngleSpeed = 0.0f;
                    if (currentPercent > minSwipeDistX)
                    {
                        speedHistory.Add(angleDelta);
                    }
                    else
                    {
                        speedHistory.Add(0);
                    }

                    if (speedHistory.Count > 4)
                    {
                        speedHistory.RemoveAt(0);
                    }

                    currentAngle += angleDelta;
                    startPosition = Input.mousePosition;
                }
                // ----- ENDED AN INPUT -----'
                else if (Input.GetMouseButtonUp(0))
                {
                    // On release, dist is the clamped pixel distance from the last sample, and
                    // that is what is compared with minSwipeDistX. The flick speed is 6 times the
                    // sum of the kept deltas. For example, deltas of -10, -12, -8 and -6 sum to
                    // -36 and give -216 degrees per second.
                    if (dist > minSwipeDistX)
                    {
                        float tTemp = 0;
                        // 스와이프 동작 멈출 때 스와이프 스피드 보정.
                        for (int i = 0; i < speedHistory.Count; i++)
                        {
                            tTemp += speedHistory[i];
                        }
                        currentAngleSpeed = 6 * tTemp;
                        startPosition = Input.mousePosition;
                    }
                }
            }
        }
        else if (mpBall.mIsFeverTime == true)
        {
            if (Input.GetMouseButton(0))
            {
                speedHistory.Clear();
                currentAngleSpeed = 0.0f;
                startPosition = Input.mousePosition;
            }
        }
        else
        {
            if (mpBall.mIsEvent && Input.GetMouseButton(0))
            {
                speedHistory.Clear();
                currentAngleSpeed = 0.0f;
                startPosition = Input.mousePosition;
            }
        }
    }

    /// <summary>
    /// Raycasts through every raycaster of the current EventSystem at the given position. It
    /// returns true when any hit object is on layer 5, Unity's built-in UI layer.
    /// </summary>
    public bool IsPointerOverUIObject(Vector2 touchPos)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = touchPos;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        for (int i = 0; i < results.Count; i++)
        {
            if (results[i].gameObject.layer == 5)
            {
                return true;
            }
        }

        return false;
    }

    private float mBGM_Time_Chk = 0.5f;
    private bool bPaused = false;

    /// <summary>
    /// Pausing stops both input and coasting, but Escape is still handled. Each frame the speed
    /// decays by lerping toward zero with the factor 5 times deltaTime. At 60 fps that is about 8
    /// percent per frame. The speed is then integrated into currentAngle, which is applied as yaw
    /// to the whole column.
    /// </summary>
    private void Update()
    {
        if (!mIsGamePause)
        {
            MouseInput2();
            // Coast rotation
            currentAngleSpeed = Mathf.Lerp(currentAngleSpeed, 0.0f, 5f * Time.deltaTime);
            currentAngle += currentAngleSpeed * Time.deltaTime;
            mpCircleListObj.transform.localRotation = Quaternion.Euler(new Vector3(0, currentAngle, 0));
        }



        // Escape closes the exit popup if it is showing. Otherwise it plays a click sound and
        // opens the popup.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mpMainUI.mpExitPopup.gameObject.activeInHierarchy)
            {
                mpMainUI.mpExitPopup.Cancel();
            }
            else
            {
                CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
                mpMainUI.mpExitPopup.Open();
            }
        }
    }


    /// <summary>
    /// Returns true for any nonzero value.
    /// </summary>
    public bool Chk(float Ttemp)
    {
        if (Ttemp == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// Reads the single bonus data file and groups its rows by stage into mBonusMapData2. This must
    /// run before BonusRenderLoad.
    /// </summary>
    public void BonusMapDataLoad()
    {
        mBonusMapData = CSVReader.Read("Data/Stage/bonus0");
        mBonusMapData2 = CSVReader.Read3(mBonusMapData);
    }


    /// <summary>
    /// Picks the data file for the current stage. In map tests it uses mLevel. At stage 501 and
    /// above it uses level100. Otherwise it uses the index (stage - 1) / 100, so stages 1 to 100
    /// read level0 and stage 250 reads level2. The chosen index is stored in mLevel.
    /// </summary>
    public void DataLoad()
    {
        if (mIsMapTest)
        {
            data1 = CSVReader.Read("Data/level" + mLevel);
        }
        else if (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage >= mMaxStage)
        {
            data1 = CSVReader.Read("Data/Stage/level100");
            mLevel = 100;
        }
        else
        {
            int tTemp = (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage - 1) / 100;
            data1 = CSVReader.Read("Data/Stage/level" + tTemp);
            mLevel = tTemp;
        }


        data2 = CSVReader.Read3(data1);

    }


    /// <summary>
    /// Reports whether the loaded data holds rows for the given stage number.
    /// </summary>
    public bool StageChk(int tIndex)
    {
        if (data2.ContainsKey(tIndex))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Builds the rings for a normal stage from data2, placing one ring per row at local heights 0,
    /// -1, -2 and so on. The ring list must start empty, because mpCircleList[j] is assumed to be
    /// the ring just added for row j.
    /// </summary>
    public void RenderLoad()
    {


        float tempYpos = 0f;
        // Beyond the last numbered stage, a random key from 1 to 100 is used, since the upper
        // bound of Random.Range for ints is exclusive.
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage >= mMaxStage)
        {
            mtemp_CurrentStage = Random.Range(1, 101);
        }
        else
        {
            mtemp_CurrentStage = CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage;
        }

        {
            for (int j = 0; j < data2[mtemp_CurrentStage].Count; j++)
            {


                int tTemp = 0;

                // The last row always keeps type 0. A BlockType of 0 means a random type from 1 to
                // 6.
                if (j != data2[mtemp_CurrentStage].Count - 1)
                {
                    if ((int)data2[mtemp_CurrentStage][j]["BlockType"] == 0)
                    {
                        tTemp = Random.Range(1, 7);
                    }
                    else
                    {
                        tTemp = (int)data2[mtemp_CurrentStage][j]["BlockType"];
                    }
                }

                // If every pooled ring of this type is already in use, a new one is instantiated
                // under the column and added to the pool. Otherwise the next free pooled ring is
                // reused. Either way the in-use count rises by one.
                if (mpCirclePullList[tTemp].mpCircleList.Count <= mpCirclePullList[tTemp].mCurrentCnt)
                {
                    CCircle mCircle = Instantiate(CPfMgr.GetInst().mpPFCircleObj[tTemp], mpCircleListObj.transform);
                    mCircle.mpInGame = this;
                    mCircle.Create();
                    mCircle.mType = tTemp;
                    mCircle.mTypeIndex = mpCirclePullList[tTemp].mCurrentCnt;
                    mpCirclePullList[tTemp].mpCircleList.Add(mCircle);
                    mpCircleList.Add(mpCirclePullList[tTemp].mpCircleList[mpCirclePullList[tTemp].mCurrentCnt]);
                    mpCirclePullList[tTemp].mCurrentCnt += 1;
                }
                else
                {
                    mpCircleList.Add(mpCirclePullList[tTemp].mpCircleList[mpCirclePullList[tTemp].mCurrentCnt]);
                    mpCirclePullList[tTemp].mCurrentCnt += 1;
                }
                mpCircleList[j].mIndex = j;



                mpCircleList[j].transform.localPosition = new Vector3(0, tempYpos, 0);

                // The top ring's angle step comes from Fix, or from a random value in [LeftAngle,
                // RightAngle). Each step is 10.8 degrees, so a step of 5 gives 54 degrees.
                if (j == 0)
                {
                    if ((int)data2[mtemp_CurrentStage][j]["Random"] == 0)
                    {
                        temp = (int)data2[mtemp_CurrentStage][j]["Fix"];
                    }
                    else
                    {
                        temp = Random.Range((int)data2[mtemp_CurrentStage][j]["LeftAngle"], (int)data2[mtemp_CurrentStage][j]["RightAngle"]);
                    }
                    mpCircleList[j].mAngel = temp;
                    mpCircleList[j].mDisable_Piece[0].gameObject.layer = 16;
                    mpCircleList[j].mEnable_Piece[0].gameObject.layer = 10;
                    mpCircleList[j].transform.rotation = Quaternion.Euler(0, temp * 10.8f, 0);
                }
                else if (j == data2[mtemp_CurrentStage].Count - 1)
                {
                    mpCircleList[j].mDisable_Piece[0].gameObject.layer = 15;
                    mpCircleList[j].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    // Middle rings are placed relative to the ring above. Types 4 to 6 fold onto 1
                    // to 3, and the angle becomes prevAngle - (prevType - curType) + step. For
                    // example, with the ring above of type 5 (folded to 2) at angle 7, and a
                    // current ring of type 1 with step 3, the angle is 7 - 1 + 3 = 9, a rotation
                    // of 97.2 degrees.
                    if ((int)data2[mtemp_CurrentStage][j]["Random"] == 0)
                    {
                        temp = (int)data2[mtemp_CurrentStage][j]["Fix"];
                    }
                    else
                    {
                        temp = Random.Range((int)data2[mtemp_CurrentStage][j]["LeftAngle"], (int)data2[mtemp_CurrentStage][j]["RightAngle"]);
                    }

                    mpCircleList[j].mEnable_Piece[0].gameObject.layer = 10;

                    int mtempPrevType;
                    int mtempType;
                    if (mpCircleList[j - 1].mType > 3)
                    {
                        mtempPrevType = mpCircleList[j - 1].mType - 3;
                    }
                    else
                    {
                        mtempPrevType = mpCircleList[j - 1].mType;
                    }

                    if (mpCircleList[j].mType > 3)
                    {
                        mtempType = mpCircleList[j].mType - 3;
                    }
                    else
                    {
                        mtempType = mpCircleList[j].mType;
                    }

                    int temp2 = mtempPrevType - mtempType;
                    temp = mpCircleList[j - 1].mAngel - temp2 + temp;


                    mpCircleList[j].mAngel = temp;
                    // Layer 9 matches COLLIDER_LAYER.Circle.
                    mpCircleList[j].mDisable_Piece[0].gameObject.layer = 9;
                    mpCircleList[j].transform.rotation = Quaternion.Euler(0, temp * 10.8f, 0);
                }
                tempYpos -= 1f;
                CircleOn(j);
            }
        }
        // When the help record is for this stage and its count is at least 2, an item is placed on
        // a random ring from 10 to 19. This requires at least 20 rings.
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mpHelp.mStage == CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage && CPlayerDataMgr.GetInst().mPlayerSaveData.mpHelp.mCount >= 2)
        {
            mpCircleList[Random.Range(10, 20)].CreateItem();
        }

        Block_Init();
        BlockChk();
    }

    /// <summary>
    /// Builds the rings the same way as RenderLoad, but from a random bonus stage key from 1 to
    /// Count, so the keys must run contiguously from 1. It uses the bonus collider layers and
    /// places no help item.
    /// </summary>
    public void BonusRenderLoad()
    {
        float tempYpos = 0f;
        int mtemp_BonusStage = Random.Range(1, mBonusMapData2.Count + 1);


        for (int j = 0; j < mBonusMapData2[mtemp_BonusStage].Count; j++)
        {
            int tTemp = 0;

            if (j != mBonusMapData2[mtemp_BonusStage].Count - 1)
            {
                if ((int)mBonusMapData2[mtemp_BonusStage][j]["BlockType"] == 0)
                {
                    tTemp = Random.Range(1, 7);
                }
                else
                {
                    tTemp = (int)mBonusMapData2[mtemp_BonusStage][j]["BlockType"];
                }
            }

            if (mpCirclePullList[tTemp].mpCircleList.Count <= mpCirclePullList[tTemp].mCurrentCnt)
            {


                CCircle mCircle = Instantiate(CPfMgr.GetInst().mpPFCircleObj[tTemp], mpCircleListObj.transform);
                mCircle.mpInGame = this;
                mCircle.Create();
                mCircle.mType = tTemp;
                mCircle.mTypeIndex = mpCirclePullList[tTemp].mCurrentCnt;
                mpCirclePullList[tTemp].mpCircleList.Add(mCircle);
                mpCircleList.Add(mpCirclePullList[tTemp].mpCircleList[mpCirclePullList[tTemp].mCurrentCnt]);
                mpCirclePullList[tTemp].mCurrentCnt += 1;
            }
            else
            {
                mpCircleList.Add(mpCirclePullList[tTemp].mpCircleList[mpCirclePullList[tTemp].mCurrentCnt]);
                mpCirclePullList[tTemp].mCurrentCnt += 1;
            }
            mpCircleList[j].mIndex = j;

            mpCircleList[j].transform.localPosition = new Vector3(0, tempYpos, 0);

            if (j == 0)
            {
                if ((int)mBonusMapData2[mtemp_BonusStage][j]["Random"] == 0)
                {
                    temp = (int)mBonusMapData2[mtemp_BonusStage][j]["Fix"];
                }
                else
                {
                    temp = Random.Range((int)mBonusMapData2[mtemp_BonusStage][j]["LeftAngle"], (int)mBonusMapData2[mtemp_BonusStage][j]["RightAngle"]);
                }
                mpCircleList[j].mAngel = temp;
                mpCircleList[j].mDisable_Piece[0].gameObject.layer = 16;
                mpCircleList[j].mEnable_Piece[0].gameObject.layer = 21;
                mpCircleList[j].transform.rotation = Quaternion.Euler(0, temp * 10.8f, 0);
            }
            else if (j == mBonusMapData2[mtemp_BonusStage].Count - 1)
            {
                mpCircleList[j].mDisable_Piece[0].gameObject.layer = 22;
                mpCircleList[j].transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                if ((int)mBonusMapData2[mtemp_BonusStage][j]["Random"] == 0)
                {
                    temp = (int)mBonusMapData2[mtemp_BonusStage][j]["Fix"];
                }
                else
                {
                    temp = Random.Range((int)mBonusMapData2[mtemp_BonusStage][j]["LeftAngle"], (int)mBonusMapData2[mtemp_BonusStage][j]["RightAngle"]);
                }

                mpCircleList[j].mEnable_Piece[0].gameObject.layer = 21;

                int mtempPrevType;
                int mtempType;
                if (mpCircleList[j - 1].mType > 3)
                {
                    mtempPrevType = mpCircleList[j - 1].mType - 3;
                }
                else
                {
                    mtempPrevType = mpCircleList[j - 1].mType;
                }

                if (mpCircleList[j].mType > 3)
                {
                    mtempType = mpCircleList[j].mType - 3;
                }
                else
                {
                    mtempType = mpCircleList[j].mType;
                }

                int temp2 = mtempPrevType - mtempType;
                temp = mpCircleList[j - 1].mAngel - temp2 + temp;


                mpCircleList[j].mAngel = temp;
                mpCircleList[j].mDisable_Piece[0].gameObject.layer = 20;
                mpCircleList[j].transform.rotation = Quaternion.Euler(0, temp * 10.8f, 0);
            }
            tempYpos -= 1f;
            CircleOn(j);
        }


        Block_Init();
        BlockChk();
    }






    /// <summary>
    /// Sets every explosion piece to the selected hero's disable material. BI values below 10 are
    /// zero-padded, so BI 3 loads disable_03 and BI 12 loads disable_12.
    /// </summary>
    public void block_explosion_Init()
    {
        for (int i = 0; i < mpBlock_explosionPullList.Count; i++)
        {
            SkinnedMeshRenderer[] temp = mpBlock_explosionPullList[i].GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int j = 0; j < temp.Length; j++)
            {
                if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"] < 10)
                {
                    temp[j].material = Resources.Load<Material>("Prefabs/Block/disable_0" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]);
                }
                else
                {
                    temp[j].material = Resources.Load<Material>("Prefabs/Block/disable_" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]);
                }
            }
        }
    }

    /// <summary>
    /// Applies the selected hero's sky material, zero-padding BGI values below 10 in the same way.
    /// </summary>
    public void Sky_Init()
    {
        if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BGI"] < 10)
        {
            mpSky.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Prefabs/Sky/sky_0" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BGI"]);
        }
        else
        {
            mpSky.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Prefabs/Sky/sky_" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BGI"]);
        }
    }

    /// <summary>
    /// Gives every ring's enable and disable pieces the selected hero's enable and disable
    /// materials. A material is assigned only when the renderer's current material differs from the
    /// loaded asset.
    /// </summary>
    public void Block_Init()
    {
        for (int i = 0; i < mpCircleList.Count; i++)
        {
            for (int j = 0; j < mpCircleList[i].mEnable_Piece.Length; j++)
            {
                if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"] < 10)
                {
                    if (mpCircleList[i].mEnable_Piece[j].mpMeshRenderer.material != Resources.Load<Material>("Prefabs/Block/enable_0" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]))
                    {
                        mpCircleList[i].mEnable_Piece[j].mpMeshRenderer.material = Resources.Load<Material>("Prefabs/Block/enable_0" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]);
                    }
                }
                else if (mpCircleList[i].mEnable_Piece[j].mpMeshRenderer.material != Resources.Load<Material>("Prefabs/Block/enable_" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]))
                {
                    mpCircleList[i].mEnable_Piece[j].mpMeshRenderer.material = Resources.Load<Material>("Prefabs/Block/enable_" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]);
                }
            }

            for (int j = 0; j < mpCircleList[i].mDisable_Piece.Length; j++)
            {
                if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"] < 10)
                {
                    if (mpCircleList[i].mDisable_Piece[j].GetComponent<MeshRenderer>().material != Resources.Load<Material>("Prefabs/Block/disable_0" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]))
                    {
                        mpCircleList[i].mDisable_Piece[j].GetComponent<MeshRenderer>().material = Resources.Load<Material>("Prefabs/Block/disable_0" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]);
                    }
                }
                else if (mpCircleList[i].mDisable_Piece[j].GetComponent<MeshRenderer>().material != Resources.Load<Material>("Prefabs/Block/disable_" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]))
                {
                    mpCircleList[i].mDisable_Piece[j].GetComponent<MeshRenderer>().material = Resources.Load<Material>("Prefabs/Block/disable_" + CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["BI"]);
                }
            }
        }
    }

    /// <summary>
    /// Calls PointActive on every ring except the top one, that is on indices 1 to Count - 1.
    /// </summary>
    public void BlockChk()
    {
        for (int i = 0; i < mpCircleList.Count; i++)
        {
            if (mpCircleList.Count - 1 > i)
            {
                mpCircleList[i + 1].PointActive();
            }
        }
    }







    /// <summary>
    /// Resets each enemy and parks it inactive under mpEnemyPos.
    /// </summary>
    public void EnemyAllOff()
    {
        for (int i = 0; i < mpEnemyList.Count; i++)
        {
            mpEnemyList[i].Init();
            mpEnemyList[i].gameObject.SetActive(false);
            mpEnemyList[i].transform.SetParent(mpEnemyPos);
        }
    }

    public void EnemyOn(int tIndex)
    {
        mpEnemyList[tIndex].gameObject.SetActive(true);
    }

    public void ItemAllOff()
    {
        for (int i = 0; i < mpItemList.Count; i++)
        {
            mpItemList[i].gameObject.SetActive(false);
            mpItemList[i].transform.SetParent(mpItemPos);
        }
    }

    /// <summary>
    /// Activates the item and its first child, so the item must have at least one child.
    /// </summary>
    public void ItemOn(int tIndex)
    {
        mpItemList[tIndex].gameObject.SetActive(true);
        mpItemList[tIndex].transform.GetChild(0).gameObject.SetActive(true);
    }

    public void CircleAllOff()
    {
        for (int i = 0; i < mpCircleList.Count; i++)
        {
            CircleOff(i);
        }
    }


    /// <summary>
    /// Sets the number of rings turned during fever to the level plus 2. Each ring then rotates
    /// over 0.4 s to a yaw chosen by its type: 6, 12 or 17.3 degrees for types 1/4, 2/5 and 3/6.
    /// Type 0 is left unchanged.
    /// </summary>
    public void FeverTime()
    {
        mFeverBlockCnt = mFever_Level + 2;
        // Near the bottom, the range is cut to the rings after mCurrentIndex and below index 29.
        // For example, at index 26 and level 2 the count is 4, and 26 + 4 reaches 30, so only
        // rings 27 and 28 turn. At index 10 and level 1, rings 11 to 13 turn.
        if (mCurrentIndex + mFeverBlockCnt >= 30)
        {
            for (int i = mCurrentIndex + 1; i < 29; i++)
            {
                switch (mpCircleList[i].mType)
                {
                    case 1:
                        mpCircleList[i].transform.DORotate(new Vector3(0, 6f, 0), 0.4f);
                        break;
                    case 2:
                        mpCircleList[i].transform.DORotate(new Vector3(0, 12f, 0), 0.4f);
                        break;
                    case 3:
                        mpCircleList[i].transform.DORotate(new Vector3(0, 17.3f, 0), 0.4f);
                        break;
                    case 4:
                        mpCircleList[i].transform.DORotate(new Vector3(0, 6f, 0), 0.4f);
                        break;
                    case 5:
                        mpCircleList[i].transform.DORotate(new Vector3(0, 12f, 0), 0.4f);
                        break;
                    case 6:
                        mpCircleList[i].transform.DORotate(new Vector3(0, 17.3f, 0), 0.4f);
                        break;
                }
            }
        }
        else
        {
            for (int i = 1; i < mFeverBlockCnt + 1; i++)
            {
                switch (mpCircleList[mCurrentIndex + i].mType)
                {
                    case 1:
                        mpCircleList[mCurrentIndex + i].transform.DORotate(new Vector3(0, 6f, 0), 0.4f);
                        break;
                    case 2:
                        mpCircleList[mCurrentIndex + i].transform.DORotate(new Vector3(0, 12f, 0), 0.4f);
                        break;
                    case 3:
                        mpCircleList[mCurrentIndex + i].transform.DORotate(new Vector3(0, 17.3f, 0), 0.4f);
                        break;
                    case 4:
                        mpCircleList[mCurrentIndex + i].transform.DORotate(new Vector3(0, 6f, 0), 0.4f);
                        break;
                    case 5:
                        mpCircleList[mCurrentIndex + i].transform.DORotate(new Vector3(0, 12f, 0), 0.4f);
                        break;
                    case 6:
                        mpCircleList[mCurrentIndex + i].transform.DORotate(new Vector3(0, 17.3f, 0), 0.4f);
                        break;
                }
            }
        }
    }
    public void CircleOn(int tIndex)
    {
        mpCircleList[tIndex].mIsActive = true;
        mpCircleList[tIndex].gameObject.SetActive(true);
    }

    public void CircleOff(int tIndex)
    {
        mpCircleList[tIndex].mIsActive = false;
        mpCircleList[tIndex].gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves the camera to the next ring, or to this transform when the last ring goes. It lowers
    /// the in-use count of the ring's type and records the index as current. It then hides the ring
    /// and the one above it, and updates the stage bar.
    /// </summary>
    public void Destroy_Circle(int tIndex)
    {

        if (mpCircleList.Count - 1 > tIndex)
        {
            mpCamera.target = mpCircleList[tIndex + 1].transform;
        }
        else
        {
            mpCamera.target = transform;
        }
        CEffectMgr.GetInst().Play(CEnums.eSound.BLOCK_DESTROY);
        mpCirclePullList[mpCircleList[tIndex].mType].mCurrentCnt -= 1;
        mCurrentIndex = tIndex;
        CircleOff(tIndex);
        Destroy_chk(tIndex - 1);
        mpMainUI.mpTopUI.SetStageBar();
    }

    /// <summary>
    /// Ignores negative indices, which occur when the top ring is destroyed, and hides the ring
    /// only if it is still active.
    /// </summary>
    public void Destroy_chk(int tIndex)
    {
        if (tIndex >= 0)
        {

            if (mpCircleList[tIndex].mIsActive)
            {
                CircleOff(tIndex);
            }

        }
    }


    /// <summary>
    /// Every branch advances both the current and maximum stage by one and then saves. The branches
    /// differ only in whether the data file is reloaded. For example, after clearing stage 100 the
    /// data lacks key 101, so DataLoad reads level1. After clearing stage 500 it reads level100.
    /// From then on the presence of key 100 prevents further reloads.
    /// </summary>
    public void StageClear()
    {
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage + 1 > mMaxStage)
        {
            if (data2.ContainsKey(100))
            {
                CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage += 1;

                CPlayerDataMgr.GetInst().mPlayerSaveData.mMaxStage += 1;

            }
            else
            {
                CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage += 1;

                CPlayerDataMgr.GetInst().mPlayerSaveData.mMaxStage += 1;
                DataLoad();

            }
        }
        else if (data2.ContainsKey(CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage + 1))
        {
            CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage += 1;

            CPlayerDataMgr.GetInst().mPlayerSaveData.mMaxStage += 1;

        }
        else
        {
            CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage += 1;

            CPlayerDataMgr.GetInst().mPlayerSaveData.mMaxStage += 1;
            DataLoad();
        }

        CPlayerDataMgr.GetInst().Player_Save();
    }
    /// <summary>
    /// Computes 2 plus 0.1 for every full ten stages, using integer division. Stage 37 gives 2.3,
    /// and stage 9 gives 2.0.
    /// </summary>
    public float GetGoldChk()
    {
        float a = 0;
        a = 2f + ((CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage / 10) * 0.1f);
        return a;
    }

    /// <summary>
    /// A perfect hit scores stage * 2 + stage * (combo + 1) and earns double gold. A normal hit
    /// scores stage + stage * (combo + 1). Any fever level then multiplies the score. For example,
    /// at stage 5 with combo 3, a perfect hit scores 10 + 20 = 30, and at fever level 2 it becomes
    /// 120.
    /// </summary>
    public void SetScore(bool tIsPerfect)
    {
        long tTempScore = 0;

        float tTempGold = 0;
        if (tIsPerfect)
        {
            tTempScore = (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage * 2) + (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage * (mCombo + 1));
            tTempGold = GetGoldChk() * 2;
        }
        else
        {
            tTempScore = CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage + (CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage * (mCombo + 1));
            tTempGold = GetGoldChk();
        }

        if (mFever_Level > 0)
        {
            tTempScore = (long)(tTempScore * FeverLevelScore(mFever_Level));
            mScore += tTempScore;
        }
        else
        {
            mScore += tTempScore;
        }
        mGold_Score += tTempGold;
        mpMainUI.mpMiddleUI.InstScore((int)tTempScore);
        mpMainUI.mpTopUI.mpScore.text = ((long)mScore).ToString("#,###");
    }

    /// <summary>
    /// Returns 2 to the power of the level, so levels 1, 2 and 3 give 2, 4 and 8. Levels of 1 or
    /// less return 2.
    /// </summary>
    public int FeverLevelScore(int tLv)
    {
        //처음2배 곱하기 
        // 2 , 4 , 8 , 16 , 32
        // 1 ,2, 3 , 4, 5
        int tScore = 2;
        for (int i = 1; i < tLv; i++)
        {
            tScore *= 2;
        }
        return tScore;
    }


    /// <summary>
    /// On a new best score, it stores the score, keeps the larger best combo, refreshes the
    /// display, reports the score to the leaderboard and returns true. Otherwise it only updates
    /// the best combo if that was beaten and returns false. Neither branch saves the data.
    /// </summary>
    public bool SetBestScore()
    {
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mBestScore < mScore)
        {
            CPlayerDataMgr.GetInst().mPlayerSaveData.mBestScore = mScore;
            CPlayerDataMgr.GetInst().mPlayerSaveData.mBestCombo = Mathf.Max(CPlayerDataMgr.GetInst().mPlayerSaveData.mBestCombo, mBestCombo);
            mpMainUI.mpTopUI.SetBest();

            ReportScore(mScore);
            return true;
        }
        else
        {
            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mBestCombo < mBestCombo)
            {
                CPlayerDataMgr.GetInst().mPlayerSaveData.mBestCombo = mBestCombo;
                mpMainUI.mpTopUI.SetBest();
            }
            return false;
        }

    }




    /// <summary>
    /// Submits the score to a Google Play Games leaderboard. The success flag is ignored.
    /// </summary>
    public void ReportScore(long _Score)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(_Score, "YOUR_LEADERBOARD_ID", (bool success) =>
        {
        });
    }

    /// <summary>
    /// Records in bPaused whether the app is currently in the background.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            bPaused = true;
        }
        else
        {
            if (bPaused)
            {
                bPaused = false;
            }
        }
    }

    void OnApplicationQuit()
    {
    }
    private float mBGM_Current_Time;
    /// <summary>
    /// Holds at most the four latest per-frame angle deltas, which are summed into the flick speed
    /// on release.
    /// </summary>
    public List<float> speedHistory;
    Vector2 startPosition;

    /// <summary>
    /// Clamps the per-sample pointer distance, in pixels.
    /// </summary>
    public float maxRotateSpeed;
    /// <summary>
    /// Degrees of yaw produced by a drag across the full screen width.
    /// </summary>
    public float rotateSpeed;
    /// <summary>
    /// Coasting speed in degrees per second, decayed toward zero in Update.
    /// </summary>
    public float currentAngleSpeed;
    public float currentAngle;
    /// <summary>
    /// Compared against the screen-width fraction while dragging, and against the clamped pixel
    /// distance on release.
    /// </summary>
    public float minSwipeDistX;
    public float minSwipeDistY;



    float tHeight;
    /// <summary>
    /// Carries the last ring's angle step between iterations of the build loops.
    /// </summary>
    int temp;
    int mtemp_CurrentStage;

    /// <summary>
    /// Circle is the layer given to middle rings' disable pieces in normal stages.
    /// </summary>
    public enum COLLIDER_LAYER
    {
        Circle = 9,
        Item = 18
    }
}
