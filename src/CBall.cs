/*
 * Drives the player ball. Instead of letting the Rigidbody move it, FixedUpdate uses mState to
 * pick a vertical arc and writes the position directly, then spins the character model according
 * to the combo. Collisions with numbered layers choose the next state and restart the arc from the
 * current height, while triggers count combos and coins. Game counters live on the CInGame passed
 * to SetInGame, and stored data lives on the CPlayerDataMgr singleton, so SetInGame must come
 * before Create, which builds the effects and ends with Init. Death checks are deferred with
 * Invoke so that a crush in the same moment can change the state first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CBall : MonoBehaviour
{
    /// <summary>
    /// Assigned only by SetInGame. Almost every method dereferences it, so it must be set before
    /// Create or Init runs.
    /// </summary>
    private CInGame mpInGame;
    private Rigidbody mpRigidbody;
    private CapsuleCollider mpCapsuleCollider;
    /// <summary>
    /// Character models keyed by selected character index. Char_Init instantiates one only when its
    /// key is missing, and switching characters hides the old model instead of destroying it, so
    /// each index is created at most once.
    /// </summary>
    public Dictionary<int, CCharacter_info> mpDic_Character_info;

    /// <summary>
    /// Parent of the character model. Char_rotator spins it and Scale squashes it, which lets the
    /// model itself keep the local transform cached in Char_Init.
    /// </summary>
    public Transform mChar_Rotation;
    /// <summary>
    /// Handle to the running Scale coroutine, kept so StartJump can stop it before starting a new
    /// one.
    /// </summary>
    private Coroutine co_JumpAni;
    private bool mDieChk;

    /// <summary>
    /// Combo counts a hit only when this is already 1. After it is reset to 0, the first combo
    /// trigger just arms it.
    /// </summary>
    public int mCurrentBlockType;
    /// <summary>
    /// Set by Combo and read by StartCrushJump to decide whether the combo survives the crush.
    /// ComboChkInit clears it 0.05 s after a counted hit, and StartCrushJump clears it after every
    /// crush.
    /// </summary>
    private bool mIsComboChk;
    public GameObject mpShield;
    public GameObject mpShield_End;


    public GameObject mpChar_Fx;
    public GameObject mpPF_Fx_mesh_touch;
    public GameObject mpBooster_Fx;

    /// <summary>
    /// When true, StartJump and StartCrushJump turn the next bounce into a super jump, and layer 10
    /// hits start a fever jump instead of a crush.
    /// </summary>
    public bool mIsFeverTime;
    /// <summary>
    /// Set true by the first layer 10 or layer 21 hit. Only while it is true do layer 9 and layer
    /// 20 hits become fatal and does StartJump break the combo.
    /// </summary>
    public bool mIsStart;

    /// <summary>
    /// Booster flight time, advanced by Booster_Event. The collision handlers treat an exact 0 as
    /// the booster having ended, which works because every reset writes 0 literally.
    /// </summary>
    private float mCurrnetBoosterTime;
    /// <summary>
    /// Length of booster flight, measured in _speed-scaled seconds.
    /// </summary>
    private float mBoosterTime = 1.5f;
    /// <summary>
    /// True from a layer 18 pickup until Booster_Start finishes climbing. While it is set,
    /// StartJump leaves mState unchanged.
    /// </summary>
    private bool boosterChk;

    /// <summary>
    /// Chooses which arc Char_Move applies on each physics step. IDLE applies none, so the script
    /// leaves the position alone.
    /// </summary>
    public enum STATE
    {
        IDLE,
        JUMP,
        CRUSH,
        FEVER,
        SUPERJUMP,
        BOOSTER,
        BONUSJUMP,
    }

    /// <summary>
    /// Raises the ball 0.1 units every 0.03 s until it is 3 units above where it began, which takes
    /// about 30 steps or at least 0.9 s. Booster has already set IDLE, so no arc competes with the
    /// climb. Only after the climb does it spend one booster item, zero the timer and enter
    /// BOOSTER.
    /// </summary>
    IEnumerator Booster_Start()
    {
        Fever_OnMaterial();
        mpBooster_Fx.SetActive(true);
        float tTempY = this.transform.localPosition.y + 3f;
        while (this.transform.localPosition.y < tTempY)
        {
            // Local x and z are forced to 0 on every climbing step.
            transform.localPosition = new Vector3(0, transform.localPosition.y + 0.1f, 0);
            yield return new WaitForSeconds(0.03f);
        }

        CPlayerDataMgr.GetInst().mPlayerSaveData.mItemData.mBooster--;
        mCurrnetBoosterTime = 0;
        // Clearing this lets StartJump change the state again once booster flight has begun.
        boosterChk = false;
        mState = STATE.BOOSTER;
        yield return null;
    }

    /// <summary>
    /// Acts only while the booster item flag is set and the object is active, because a coroutine
    /// cannot start on an inactive object. It drops fever, re-seats the arc through CreateJump,
    /// idles the state and clears the flag, so a second call falls through. Without the flag it
    /// just returns to JUMP.
    /// </summary>
    public void Booster()
    {
        if (mpInGame.misItemActive.mBooster)
        {
            if (gameObject.activeInHierarchy)
            {
                mIsFeverTime = false;
                mpChar_Fx.SetActive(false);
                mIsStart = false;
                CreateJump();
                STATEInit();
                StartCoroutine(Booster_Start());
                mpInGame.misItemActive.mBooster = false;
            }
        }
        else
        {
            mState = STATE.JUMP;

        }
    }

    /// <summary>
    /// Resets the ball for a new run: clears the flags, restores the model through Char_Init,
    /// zeroes velocity, applies the base material and sets JUMP. It places the ball at local y = 3
    /// - mCurrentIndex, so index 5 gives y = -2.
    /// </summary>
    public void Init()
    {
        mIsFeverTime = false;
        mIsComboChk = false;
        mIsClear = false;
        mIsEvent = false;

        if (mpChar_Fx == null)
        {
            // The effect is created once from the first character effect prefab and parented 1.8
            // above the ball, and later calls reuse it.
            mpChar_Fx = Instantiate(CPfMgr.GetInst().mpPFChar_Fx[0], transform);
            mpChar_Fx.transform.localPosition = new Vector3(0, 1.8f, 0);
        }
        gameObject.SetActive(true);
        Char_Init();
        mIsStart = false;
        mChar_Rotation.localScale = new Vector3(1f, 1f, 1f);
        mChar_Rotation.rotation = Quaternion.identity;
        // Leftover Rigidbody motion is cleared so it does not carry into the new run alongside the
        // hand-written arc.
        mpRigidbody.velocity = new Vector3(0, 0, 0);
        transform.localPosition = new Vector3(0, 3 - mpInGame.mCurrentIndex, 0);

        Fever_OffMaterial();
        STATEInit();

        mState = STATE.JUMP;


        // Re-activates the selected model after Char_Init, which already activated it.
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].gameObject.SetActive(true);


        gameObject.SetActive(true);
    }

    /// <summary>
    /// Arms the shield only outside a continue and only when at least one shield item is owned. The
    /// item is not spent here but in First_Jump, when a fatal hit is absorbed.
    /// </summary>
    public void Shield()
    {
        if (!mpInGame.mIsContinue)
        {
            if (CPlayerDataMgr.GetInst().mPlayerSaveData.mItemData.mShield > 0)
            {
                mpShield.SetActive(true);
                mpInGame.misItemActive.mShield = true;
                CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.mIsShield = true;
            }
        }
    }

    /// <summary>
    /// Creates the selected character on first use. It caches the model's first child as the body,
    /// records that body's original local scale and rotation, and parents the model under
    /// mChar_Rotation. Every call restores those cached values, undoing any change made during
    /// play. It then recomputes the jump powers from the hero table for the selected index.
    /// </summary>
    public void Char_Init()
    {
        mChar_Rotation.rotation = Quaternion.identity;
        if (!mpDic_Character_info.ContainsKey(CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum))
        {
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum] = Instantiate(CPfMgr.GetInst().mpCharatcters[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]);
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mpBody = mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).gameObject;
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLocalPosition = new Vector3(0, 0, 0);
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLocalScale = mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mpBody.transform.localScale;
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLocalRotation = mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mpBody.transform.localRotation;
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.SetParent(mChar_Rotation);
        }

        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].gameObject.SetActive(true);
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.localScale = new Vector3(1, 1, 1);
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.localPosition = new Vector3(0, -0.5f, 0);
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.localRotation = Quaternion.identity;
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mpBody.transform.localPosition = mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLocalPosition;
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mpBody.transform.localRotation = mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLocalRotation;
        mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mpBody.transform.localScale = mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLocalScale;

        CreateJump();


        int result = 0;
        // The table value is boxed. Its text decides whether it is read as int or float, because
        // unboxing to a different numeric type throws.
        if (int.TryParse(CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpPower"].ToString(), out result))
        {
            // 입력받은 정수형 데이터
            _CrushJumpPower = JumpCalculation((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpPower"]);
            // Normal and crush jumps both use the same table value plus the level bonus from
            // JumpCalculation.
            _jumpPower = JumpCalculation((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpPower"]);
        }
        else
        {
            // 입력받은 실수형 데이터
            _CrushJumpPower = JumpCalculation((float)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpPower"]);
            _jumpPower = JumpCalculation((float)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpPower"]);
        }

        if (int.TryParse(CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["SuperJump"].ToString(), out result))
        {
            // _SuperJump is a multiplier applied to _jumpPower in SuperJump_Event and gets no
            // level bonus.
            _SuperJump = (int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["SuperJump"];
        }
        else
        {
            _SuperJump = (float)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["SuperJump"];
        }

        // Prefab that layer 16 hits use to spawn a touch effect.
        mpPF_Fx_mesh_touch = CPfMgr.GetInst().mpPFChar_Fx[1];
    }

    /// <summary>
    /// Adds 0.1 per hero level to the base power. For example, level 3 with a base of 5 gives 0.3 +
    /// 5 = 5.3.
    /// </summary>
    public float JumpCalculation(float tJump)
    {
        float ttemp = 0;
        ttemp = CPlayerDataMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].mLevel * 0.1f;
        ttemp += tJump;
        return ttemp;
    }

    /// <summary>
    /// Does nothing when the index is already selected. Otherwise it hides the old model, switches
    /// the saved selection, rebuilds the new model and has CInGame rebuild the sky, blocks and
    /// block explosions.
    /// </summary>
    public void Char_Change(int tIndex)
    {
        if (CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum != tIndex)
        {
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].gameObject.SetActive(false);
            CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum = tIndex;
            Char_Init();
            mpInGame.Sky_Init();
            mpInGame.Block_Init();
            mpInGame.block_explosion_Init();
        }
    }

    /// <summary>
    /// Spins the model about one axis chosen by the hero's JumpType: 30 and up spins around x, 20
    /// to 29 around z, 10 to 19 around y, and below 10 there is no spin. The rate is -400 degrees
    /// per second times the combo capped at 6, or a fixed 6 in booster, so a combo of 0 gives no
    /// spin. With combo 2 and a 0.02 s fixed step, each step turns -16 degrees.
    /// </summary>
    public void Char_rotator()
    {
        if (mChar_Rotation != null)
        {
            if (mState == STATE.BOOSTER)
            {
                if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpType"] >= 30)
                {
                    mChar_Rotation.transform.Rotate(new Vector3(-400 * Time.deltaTime * 6, 0f, 0f));
                }
                else if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpType"] >= 20)
                {
                    mChar_Rotation.transform.Rotate(new Vector3(0f, 0f, -400 * Time.deltaTime * 6));
                }
                else if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpType"] >= 10)
                {
                    mChar_Rotation.transform.Rotate(new Vector3(0f, -400 * Time.deltaTime * 6, 0f));
                }
            }
            else
            {
                float ttemp = mpInGame.mCombo;
                if (ttemp > 6)
                {
                    ttemp = 6;
                }
                if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpType"] >= 30)
                {
                    mChar_Rotation.transform.Rotate(new Vector3(-400 * Time.deltaTime * ttemp, 0f, 0f));
                }
                else if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpType"] >= 20)
                {
                    mChar_Rotation.transform.Rotate(new Vector3(0f, 0f, -400 * Time.deltaTime * ttemp));
                }
                else if ((int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["JumpType"] >= 10)
                {
                    mChar_Rotation.transform.Rotate(new Vector3(0f, -400 * Time.deltaTime * ttemp, 0f));
                }
            }
        }

    }

    /// <summary>
    /// Squash speeds for Scale, in scale units per second.
    /// </summary>
    public float ScaleXZ = 2;
    public float ScaleY = 6;
    /// <summary>
    /// Squash-and-stretch. It widens x and z by ScaleXZ and flattens y by ScaleY per second until x
    /// reaches 1.2, then reverses until x drops to 1 and snaps back to 1. With the defaults,
    /// widening takes about 0.1 s and y falls to roughly 0.4.
    /// </summary>
    IEnumerator Scale()
    {
        bool tIsbool = false;
        while (true)
        {
            if (!tIsbool)
            {
                mChar_Rotation.transform.localScale = new Vector3(mChar_Rotation.transform.localScale.x + Time.deltaTime * ScaleXZ, mChar_Rotation.localScale.y - Time.deltaTime * ScaleY, mChar_Rotation.localScale.z + Time.deltaTime * ScaleXZ);

                if (mChar_Rotation.transform.localScale.x >= 1.2f)
                {
                    tIsbool = true;
                }
            }
            else
            {
                mChar_Rotation.localScale = new Vector3(mChar_Rotation.localScale.x - Time.deltaTime * ScaleXZ, mChar_Rotation.localScale.y + Time.deltaTime * ScaleY, mChar_Rotation.localScale.x - Time.deltaTime * ScaleXZ);

                if (mChar_Rotation.localScale.x <= 1)
                {
                    mChar_Rotation.localScale = new Vector3(1, 1, 1);
                    break;
                }
            }

            // Steps once per rendered frame, so the rates above use that frame's delta time.
            yield return null;
        }
    }

    /// <summary>
    /// Multiplier on the clock of every arc and on the booster timer. A value of 1 runs them at
    /// real time.
    /// </summary>
    public float _speed = 1;
    /// <summary>
    /// Spin and arc movement pause while mIsEvent is set, for example during DestroyShield, so the
    /// ball holds still.
    /// </summary>
    private void FixedUpdate()
    {
        if (!mIsEvent)
        {
            Char_rotator();
            Char_Move();
        }
    }

    public STATE GetSTATE()
    {
        return mState;
    }

    /// <summary>
    /// Each arc handler advances its own _jumpTime, while IDLE writes nothing.
    /// </summary>
    public void Char_Move()
    {
        switch (mState)
        {
            case STATE.IDLE:
                break;
            case STATE.JUMP:
                Jump_Event();
                break;
            case STATE.CRUSH:
                CrushJump_Event();
                break;
            case STATE.FEVER:
                FeverJump_Event();
                break;
            case STATE.SUPERJUMP:
                SuperJump_Event();
                break;
            case STATE.BOOSTER:
                Booster_Event();
                break;
            case STATE.BONUSJUMP:
                BonusJump_Event();
                break;
        }
    }

    private void Awake()
    {
        // Cached before Init zeroes the Rigidbody's velocity.
        mpRigidbody = GetComponent<Rigidbody>();
        mpCapsuleCollider = GetComponent<CapsuleCollider>();
    }

    public void SetInGame(CInGame tpInGame)
    {
        mpInGame = tpInGame;
    }

    /// <summary>
    /// Builds the ball's effects. The shield, shield-end and booster objects are instantiated only
    /// when missing and otherwise just hidden, and one fever font effect is made per font prefab.
    /// It ends with Init, so SetInGame must already have been called.
    /// </summary>
    public void Create()
    {
        if (mpDic_Character_info == null)
        {
            mpDic_Character_info = new Dictionary<int, CCharacter_info>();
        }

        if (mpShield == null)
        {
            mpShield = Instantiate(CPfMgr.GetInst().mpshield_Fx);
            mpShield.transform.SetParent(transform);
            mpShield.transform.localPosition = new Vector3(0, 0, 0);
            mpShield.SetActive(false);
        }


        if (mpShield_End == null)
        {
            mpShield_End = Instantiate(CPfMgr.GetInst().mpshield_end_Fx);
            mpShield_End.transform.SetParent(transform);
            mpShield_End.transform.localPosition = new Vector3(0, 0, 0);
            mpShield_End.SetActive(false);
        }
        else
        {
            mpShield_End.SetActive(false);
        }

        if (mpBooster_Fx == null)
        {
            mpBooster_Fx = Instantiate(CPfMgr.GetInst().mpBooster_Fx);
            mpBooster_Fx.transform.SetParent(transform);
            mpBooster_Fx.transform.localPosition = new Vector3(0, 0, 0);
            mpBooster_Fx.SetActive(false);
        }
        else
        {
            mpBooster_Fx.SetActive(false);
        }



        // Built only when the list is empty, so calling Create again does not duplicate the fonts.
        if (mpFever_font.Count == 0)
        {
            mpFever_font = new List<CFX>();
            for (int i = 0; i < CPfMgr.GetInst().mpFont.Length; i++)
            {
                CFX tFont = Instantiate<CFX>(CPfMgr.GetInst().mpFont[i], transform);
                tFont.mpParent = transform;
                tFont.gameObject.SetActive(false);
                mpFever_font.Add(tFont);
            }
        }
        Init();
    }

    public void STATEInit()
    {
        mState = STATE.IDLE;
    }

    /// <summary>
    /// Timed shield break. After 0.1 s movement pauses through mIsEvent. At 0.3 s a sound plays and
    /// the shield is swapped for its end effect. At 0.6 s the effect hides and movement resumes.
    /// </summary>
    public IEnumerator DestroyShield()
    {
        yield return new WaitForSeconds(0.1f);
        mIsEvent = true;
        yield return new WaitForSeconds(0.2f);
        CEffectMgr.GetInst().Play(4);
        mpShield.SetActive(false);
        mpShield_End.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        mpShield_End.SetActive(false);
        mIsEvent = false;
    }

    /// <summary>
    /// Runs 0.03 s after a layer 9 hit while started. If the state is still JUMP, the hit is fatal
    /// unless a shield is active, in which case the shield is spent on a super jump instead.
    /// First_Crush is scheduled 0.02 s after its hit, so a crush in the same moment switches to
    /// CRUSH first and this check does nothing. Fever is skipped the same way, because StartJump
    /// has already chosen SUPERJUMP.
    /// </summary>
    public void First_Jump()
    {
        if (mIsStart)
        {
            if (mState == STATE.JUMP)
            {
                if (mpInGame.misItemActive.mShield)
                {
                    mState = STATE.SUPERJUMP;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mItemData.mShield--;
                    mpInGame.mpMainUI.mpTopUI.SetShield();
                    mpInGame.misItemActive.mShield = false;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.mIsShield = false;
                    StartCoroutine(DestroyShield());
                }
                else
                {
                    CEffectMgr.GetInst().Play(3);
                    GameObject tggm = Instantiate(CPfMgr.GetInst().mpChar_die_Fx);
                    tggm.transform.localPosition = gameObject.transform.localPosition;
                    tggm = null;
                    gameObject.SetActive(false);

                    mCurrentBlockType = 0;

                    // The saved clear record is zeroed before Player_Save, so the save records a
                    // failed run.
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.mIsClearData = false;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.ClearStage = 0;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Combo = 0;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.ComboCount = 0;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Fever_Level = 0;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Score = 0;

                    CPlayerDataMgr.GetInst().Player_Save();
                    // Without a prior continue, the end screen offers a continue. After one has
                    // been used, it skips straight to the no-clear result.
                    if (!mpInGame.mIsContinue)
                    {
                        mpInGame.mpMainUI.mpGameEndUI.Init();

                        mpInGame.mpMainUI.mpGameEndUI.Open();
                        mpInGame.mpMainUI.mpGameEndUI.Start_Continue_Event();
                    }
                    else
                    {
                        mpInGame.mpMainUI.mpGameEndUI.OnClickbtn_Skip();
                        mpInGame.mpMainUI.mpTest.noClear_Open();
                    }
                }
            }
        }
    }

    public void First_JumpChk()
    {
        Invoke("First_Jump", 0.03f);
    }

    /// <summary>
    /// Only upgrades from JUMP, so it never overrides a fever or super jump set in the meantime.
    /// </summary>
    public void First_Crush()
    {
        if (mState == STATE.JUMP)
        {
            mState = STATE.CRUSH;
        }
    }

    public void First_CrushChk()
    {
        Invoke("First_Crush", 0.02f);
    }

    /// <summary>
    /// Called 0.1 s after a bounce chose SUPERJUMP. It ends fever and clears the started flag, so
    /// the next layer 9 hit only bounces, and it refreshes the combo bar and fever effects.
    /// </summary>
    public void SuperJump_()
    {
        if (mState != STATE.SUPERJUMP)
        {
            mState = STATE.SUPERJUMP;
        }
        mIsStart = false;
        mIsFeverTime = false;
        mpChar_Fx.SetActive(false);
        mpInGame.mpMainUI.mpTopUI.SetComboBar();
        mpInGame.mpMainUI.mpTopUI.FeverLvUp_fxOff();

    }

    public void SuperJumpChk()
    {
        Invoke("SuperJump_", 0.1f);
    }

    /// <summary>
    /// The layer number chooses the reaction, and most cases restart an arc from the current
    /// height. In BOOSTER, a nonzero booster timer means the ball ploughs through: the arc
    /// restarts, score is added and the piece is destroyed. A zero timer ends the booster instead.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        switch (collision.gameObject.layer)
        {
            case 9:
                if (mState != STATE.BOOSTER)
                {
                    if (!mIsStart)
                    {
                        // Before the first crush, layer 9 hits are harmless bounces.
                        StartJump();
                        return;
                    }
                    else
                    {
                        // The order matters: StartJump sets the state now, and the deferred check
                        // judges that state 0.03 s later.
                        First_JumpChk();
                        StartJump();
                    }
                }
                else
                {
                    if (mCurrnetBoosterTime == 0)
                    {
                        mState = STATE.JUMP;
                        StartJump();
                    }
                    else
                    {
                        StartBooster();
                        mpInGame.SetScore(true);
                        collision.transform.GetComponent<CCircle_Piece>().Destroy_Event();
                    }
                }
                break;
            case 10:
                // Called on every layer 10 hit, passing CInGame's own game-started flag.
                mpInGame.GameStart(mpInGame.mIsGameStart);
                if (mState != STATE.BOOSTER)
                {
                    mDieChk = false;
                    collision.transform.GetComponent<CCircle_Piece>().Destroy_Event();
                    if (mIsFeverTime)
                    {
                        StartFeverJump();
                    }
                    else
                    {
                        // The first crush marks the run as started, which makes later layer 9 and
                        // layer 20 hits dangerous.
                        mIsStart = true;
                        First_CrushChk();
                        StartCrushJump();
                    }
                }
                else
                {
                    if (mCurrnetBoosterTime == 0)
                    {
                        StartCrushJump();
                        // When the booster ends on a layer 10 hit, the ball crush-jumps but keeps
                        // the booster material.
                        Fever_OnMaterial();
                    }
                    else
                    {
                        StartBooster();
                        mpInGame.SetScore(true);
                        collision.transform.GetComponent<CCircle_Piece>().Destroy_Event();
                    }
                }
                break;
            case 14:
                StartJump();
                break;
            case 15:
                if (mpInGame.mIsTest)
                {
                    if (!mIsClear)
                    {
                        // mIsClear makes the analytics event and the clear bookkeeping run once
                        // per run, even if the ball touches again.
                        mIsClear = true;

                        // Firebase event with Layer, Score and Gold sent as 0, and the local date
                        // and time sent as text.
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("Play", new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                               new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                               new Firebase.Analytics.Parameter("Layer", 0),
                               new Firebase.Analytics.Parameter("Score", 0),
                               new Firebase.Analytics.Parameter("Gold", 0),
                               new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));



                        mpInGame.StageClear();
                        mpInGame.mpMainUI.mpTest.Clear_Open();
                    }

                    // These steps are outside the mIsClear guard, so in test mode every touch
                    // hides the ball and resets combo, fever and items.
                    GameObject tggm = Instantiate(CPfMgr.GetInst().mpChar_die_Fx);
                    tggm.transform.localPosition = gameObject.transform.localPosition;
                    tggm = null;
                    gameObject.SetActive(false);

                    mpInGame.SetBestScore();

                    mpInGame.mpMainUI.mpGameEndUI.TestMode();
                    mpInGame.mCombo = 0;
                    CPlayerDataMgr.GetInst().mComboCount = 0;
                    mCurrentBlockType = 0;
                    mpInGame.mFever_Level = 0;
                    mpInGame.FeverInit();
                    mpInGame.mpMainUI.mpTopUI.SetComboBar();
                    mpChar_Fx.SetActive(false);
                    mpInGame.Item_Init();
                }
                else
                {
                    if (!mIsClear)
                    {
                        CEffectMgr.GetInst().Play(5);

                        mIsClear = true;

                        Firebase.Analytics.FirebaseAnalytics.LogEvent("Play", new Firebase.Analytics.Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
                               new Firebase.Analytics.Parameter("Stage", CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
                               new Firebase.Analytics.Parameter("Layer", 0),
                               new Firebase.Analytics.Parameter("Score", 0),
                               new Firebase.Analytics.Parameter("Gold", 0),
                               new Firebase.Analytics.Parameter("Day", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                new Firebase.Analytics.Parameter("Time", System.DateTime.Now.ToString("HH:mm:ss")));


                        // Run stats are copied into the saved clear record and marked valid before
                        // StageClear runs.
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Prev_Score = mpInGame.mPrev_Score;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Gold_Score = mpInGame.mGold_Score;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Score = mpInGame.mScore;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Fever_Level = mpInGame.mFever_Level;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.ComboCount = CPlayerDataMgr.GetInst().mComboCount;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.Combo = mpInGame.mCombo;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.ClearStage = CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage;
                        CPlayerDataMgr.GetInst().mPlayerSaveData.mpClearInfo.mIsClearData = true;
                        mpInGame.StageClear();

                        mpInGame.mpMainUI.mpTest.Clear_Open();
                        mIsStart = false;
                        mState = STATE.JUMP;
                        mpInGame.mpMainUI.mpGameEndUI.Init();
                        mpInGame.mpMainUI.mpTopUI.TopItemGroup_Off();

                        StartCoroutine(mpInGame.mpMainUI.mpTopUI.Clear_On());
                        mpInGame.Item_Init();
                    }


                }
                // Runs in both modes. StartJump skips the squash coroutine when the ball has just
                // been deactivated.
                StartJump();
                // The clear effect is placed on the last circle in CInGame's list, 2.5 above it.
                GameObject fx = Instantiate(CPfMgr.GetInst().mpPFCircle_Fx[1], mpInGame.mpCircleList[mpInGame.mpCircleList.Count - 1].transform);
                        fx.transform.localPosition = new Vector3(0, 2.5f, 0f);
                break;
            case 16:
                if (mState != STATE.BOOSTER)
                {

                    StartJump();
                    // The touch effect is parented to the piece's parent and stored on the piece's
                    // circle through mpTouch_Fx.
                    GameObject fx_p = Instantiate(mpPF_Fx_mesh_touch, collision.gameObject.transform.parent);
                    fx_p.transform.rotation = Quaternion.identity;
                    fx_p.SetActive(true);
                    collision.transform.GetComponent<CCircle_Piece>().mpCircle.mpTouch_Fx = fx_p;
                }
                else
                {
                    StartBooster();
                    mpInGame.SetScore(true);
                    collision.transform.GetComponent<CCircle_Piece>().Destroy_Event();
                }
                break;
            case 18:
                // Booster pickup. boosterChk and the item flag are set before calling Booster, so
                // Booster takes its active branch and StartJump cannot overwrite the coming
                // BOOSTER state.
                collision.transform.GetComponent<CCircle_Piece>().Destroy_Event();
                mpInGame.FeverChk(true);
                mIsStart = false;
                boosterChk = true;
                mpInGame.misItemActive.mBooster = true;
                Booster();
                break;
            case 20:
                // Once started, this hit is fatal immediately, with no shield check and no reset
                // of the clear record. Before the start it only bounces.
                if (mIsStart)
                {
                    CEffectMgr.GetInst().Play(3);
                    GameObject tggm = Instantiate(CPfMgr.GetInst().mpChar_die_Fx);
                    tggm.transform.localPosition = gameObject.transform.localPosition;
                    tggm = null;
                    gameObject.SetActive(false);
                    mpChar_Fx.SetActive(false);

                    if (!mpInGame.mIsContinue)
                    {
                        mpInGame.mpMainUI.mpGameEndUI.Init();
                        mpInGame.mpMainUI.mpGameEndUI.Open();
                        mpInGame.mpMainUI.mpGameEndUI.Start_Continue_Event();
                    }
                    else
                    {
                        mpInGame.mpMainUI.mpGameEndUI.OnClickbtn_Skip();
                        mpInGame.mpMainUI.mpTest.noClear_Open();
                    }
                        
                }
                else
                {
                    StartJump();
                }
                break;
            case 21:
                // Each bonus hit marks the run started, adds 10 bonus gold and begins a bonus arc.
                if (!mIsStart)
                {
                    mIsStart = true;
                }
                mpInGame.GameStart(mpInGame.mIsGameStart);
                collision.transform.GetComponent<CCircle_Piece>().Destroy_Event();
                mpInGame.mBonusGold += 10;
                mpInGame.mpMainUI.mpTopUI.SetBonusStageGold();
                StartBonusJump();
                break;
            case 22:
                // Bonus end, handled once per run: pushes the next event stage 10 further and
                // saves.
                if (!mIsClear)
                {
                    mIsClear = true;
                    mIsStart = false;
                    CPlayerDataMgr.GetInst().mPlayerSaveData.mStageClearEventData.mNextEvent_Stage += 10;
                    StartCoroutine(mpInGame.mpMainUI.mpTopUI.Clear_On());
                    mpInGame.mpMainUI.mpGameEndUI.BonusEnd();
                    CPlayerDataMgr.GetInst().Player_Save();
                }
                StartJump();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Layer 11 ends the run and shows the retry button, also hiding the other object if it is
    /// tagged bomb. Layer 13 collects one coin and refreshes the coin text. Layer 17 counts a combo
    /// outside bonus stages.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.layer)
        {

            case 11:
                if (other.gameObject.tag.Equals("bomb"))
                {
                    other.gameObject.SetActive(false);
                }
                gameObject.SetActive(false);
                mpInGame.mpMainUI.mpGameEndUI.ReTryBtnOn();
                break;
            case 13:
                other.gameObject.SetActive(false);
                CPlayerDataMgr.GetInst().SetCoin(1);
                mpInGame.mpMainUI.mpCoinText.text = CPlayerDataMgr.GetInst().GetCoin().ToString();
                break;
            case 17:
                if (!mpInGame.mIsBonusStage)
                {
                    Combo();
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// While true, FixedUpdate skips both spin and arcs.
    /// </summary>
    public bool mIsEvent;

    /// <summary>
    /// Fever font effects parented to the ball and created hidden by Create.
    /// </summary>
    public List<CFX> mpFever_font;

    /// <summary>
    /// Current movement mode, read each physics step by Char_Move and Char_rotator.
    /// </summary>
    protected STATE mState;
    #region
    /// <summary>
    /// Caches the transform that every arc uses and snaps world y to 3 - mCurrentIndex with
    /// _jumpTime at 0. It must run before StartJump or any arc, because they read _transform.
    /// </summary>
    public void CreateJump()
    {
        _transform = transform;

        _isFeverJumping = false;
        _isCrushJumping = false;
        _isJumping = true;

        _posY = 3 - mpInGame.mCurrentIndex;
        transform.position = new Vector3(transform.position.x,
            _posY, transform.position.z);

        _jumpTime = 0;
    }

    /// <summary>
    /// Restarts the arc from the current height and replays the squash, then decides the next state
    /// and whether the combo survives.
    /// </summary>
    public void StartJump()
    {
        mpChar_Fx.SetActive(false);
        _jumpTime = 0;
        _posY = _transform.position.y;
        // Collision handlers may have just deactivated the ball, and a coroutine cannot start on
        // an inactive object.
        if (gameObject.activeInHierarchy)
        {
            if (co_JumpAni == null)
            {
                co_JumpAni = StartCoroutine(Scale());
            }
            else
            {
                // The previous squash is stopped so two coroutines do not change the scale at
                // once.
                StopCoroutine(co_JumpAni);
                co_JumpAni = StartCoroutine(Scale());
            }
        }


        // A crush keeps the combo. Any other bounce after the start, outside fever, ends the combo
        // and folds it into the best and total combo.
        if (mState != STATE.CRUSH)
        {
            if (mIsStart && !mIsFeverTime)
            {
                if (mpInGame.mBestCombo < mpInGame.mCombo)
                {
                    mpInGame.mBestCombo = mpInGame.mCombo;
                }
                mpInGame.mTotalCombo += mpInGame.mCombo;
                mpInGame.mCombo = 0;
                CPlayerDataMgr.GetInst().mComboCount = 0;
                mpInGame.mFever_Level = 0;
                mpInGame.FeverInit();
                mpInGame.mpMainUI.mpTopUI.SetComboBar();
            }

            // In fever the bounce becomes a super jump, and SuperJump_ ends fever 0.1 s later.
            if (mIsFeverTime)
            {
                mState = STATE.SUPERJUMP;
                SuperJumpChk();
            }
            else
            {
                // While a booster pickup is climbing, the state set by Booster is left alone.
                if (!(boosterChk))
                    mState = STATE.JUMP;
            }


        }
        else
        {
            if (!(boosterChk))
                mState = STATE.JUMP;
        }

    }

    public void ComboChkInit()
    {
        mIsComboChk = false;
    }
    /// <summary>
    /// Outside booster and fever, it spawns a hit effect at the circle at mCurrentIndex. It counts
    /// a combo only when mCurrentBlockType is already 1; otherwise it just arms it.
    /// </summary>
    public void Combo()
    {
            if (mState != STATE.BOOSTER)
            {
                if (!mIsFeverTime)
                {
                    mIsComboChk = true;
                    GameObject gg = Instantiate(CPfMgr.GetInst().mpPFCircle_Fx[0]);
                    gg.transform.position = mpInGame.mpCircleList[mpInGame.mCurrentIndex].transform.position;
                    if (mCurrentBlockType == 1)
                    {
                        mpInGame.mCombo++;
                        mpInGame.mpMainUI.mpTopUI.Combo_FxOn();
                        // mIsComboChk stays set for 0.05 s so a crush arriving right after keeps
                        // the combo.
                        Invoke("ComboChkInit", 0.05f);
                        if (mState != CBall.STATE.FEVER)
                        {
                            CPlayerDataMgr.GetInst().mComboCount++;
                            mpInGame.mpMainUI.mpTopUI.SetComboBar();
                        }
                        if (mpInGame.mCombo > 0)
                        {
                            if (!mpInGame.mpMainUI.mpTopUI.mpPFCombo.GetOpen())
                            {
                                mpInGame.mpMainUI.mpTopUI.mpPFCombo.Init();
                                mpInGame.mpMainUI.mpTopUI.mpPFCombo.Open();
                            }
                            mpInGame.mpMainUI.mpTopUI.mpPFCombo.SetCnt(mpInGame.mCombo);
                        }
                        else
                        {
                            mpInGame.mpMainUI.mpTopUI.mpPFCombo.Close();
                        }
                    }
                    else
                    {
                        mCurrentBlockType = 1;
                    }
                }
            }
    }

    /// <summary>
    /// Swaps the body's first child to the booster material. If that child has no Renderer, it uses
    /// the first SkinnedMeshRenderer under it. Fever_OffMaterial restores the atlas material the
    /// same way.
    /// </summary>
    public void Fever_OnMaterial()
    {
        if (mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).GetComponent<Renderer>() == null)
        {
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).GetComponentInChildren<SkinnedMeshRenderer>().material = Resources.Load<Material>("Materials/" + "_booster");
        }
        else
        {
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).GetComponent<Renderer>().material = Resources.Load<Material>("Materials/" + "_booster");
        }
    }

    public void Fever_OffMaterial()
    {
        if (mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).GetComponent<Renderer>() == null)
        {
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).GetComponentInChildren<SkinnedMeshRenderer>().material = Resources.Load<Material>("Materials/" + "_ModelAltlas");
        }
        else
        {
            mpDic_Character_info[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum].transform.GetChild(0).GetComponent<Renderer>().material = Resources.Load<Material>("Materials/" + "_ModelAltlas");
        }
    }

    /// <summary>
    /// Restarts the arc from the current height in BONUSJUMP, with no combo or score changes.
    /// </summary>
    public void StartBonusJump()
    {
        _jumpTime = 0;
        _posY = _transform.position.y;
        mState = STATE.BONUSJUMP;
    }

    /// <summary>
    /// Effect 1 plays only if it is not already playing, so repeated fever hits do not restart it.
    /// </summary>
    public void StartFeverJump()
    {

        Fever_OnMaterial();
        mpInGame.mpMainUI.mpTopUI.FeverLvUp_fxOn();
        if (!CEffectMgr.GetInst().IsPlaying(1))
        {
            CEffectMgr.GetInst().Play(1);
        }
        if (!(mpChar_Fx.activeInHierarchy))
            mpChar_Fx.SetActive(true);
        mpInGame.SetScore(true);
        _jumpTime = 0;
        _posY = _transform.position.y;
        mState = STATE.FEVER;

    }

    /// <summary>
    /// Outside fever, a crush without a recent combo hit resets the combo, block type and fever and
    /// scores false. With a recent hit it scores true. Fever always scores true and turns the crush
    /// into a super jump.
    /// </summary>
    public void StartCrushJump()
    {
        if (!mIsFeverTime)
        {
            if (!mIsComboChk)
            {
                if (mpInGame.mBestCombo < mpInGame.mCombo)
                {
                    mpInGame.mBestCombo = mpInGame.mCombo;
                }
                mpInGame.mTotalCombo += mpInGame.mCombo;
                mpInGame.mCombo = 0;
                CPlayerDataMgr.GetInst().mComboCount = 0;
                mCurrentBlockType = 0;
                mpInGame.mFever_Level = 0;
                mpInGame.mpMainUI.mpTopUI.mpPFCombo.Close();
                mpInGame.FeverInit();
                mpInGame.mpMainUI.mpTopUI.SetComboBar();
                mpInGame.SetScore(false);
            }
            else
            {
                mpInGame.SetScore(true);
            }
            Fever_OffMaterial();
        }
        else
        {
            mpInGame.SetScore(true);
        }

        mIsComboChk = false;


        _jumpTime = 0;
        _posY = _transform.position.y;
        if (mIsFeverTime)
        {
            mpChar_Fx.SetActive(false);
            mIsFeverTime = false;
            mState = STATE.SUPERJUMP;
            SuperJumpChk();
        }
        else
        {
            mState = STATE.CRUSH;
        }
        // Runs after the state is chosen, on every crush.
        mpInGame.FeverChk(false);
    }

    /// <summary>
    /// Only restarts the arc. The state and booster timer are left unchanged.
    /// </summary>
    public void StartBooster()
    {
        _jumpTime = 0;
        _posY = _transform.position.y;
    }
    /// <summary>
    /// Arc parameters: height above _posY = -gravity·t²/2 + power·t, where t is _jumpTime.
    /// </summary>
    public float _gravity;
    public float _jumpPower;
    public float _CrushJumpPower;
    public float _FeverJumpPower;
    public float _BoosterPower;
    public float _SuperJump;
    /// <summary>
    /// Scaled time since the current arc began. Every Start method resets it to 0.
    /// </summary>
    public float _jumpTime;

    /// <summary>
    /// For example, with gravity 20 and power 10 the ball peaks at t = 0.5 with a height of 2.5 and
    /// returns to _posY at t = 1.
    /// </summary>
    public void Jump_Event()
    {
        float move = _jumpTime * _jumpTime * -_gravity / 2f + _jumpTime * (_jumpPower);
        _transform.position = new Vector3(_transform.position.x, _posY + move,
            _transform.position.z);
        _jumpTime += Time.deltaTime * _speed;
    }

    public void SuperJump_Event()
    {
        // The launch speed is _jumpPower times _SuperJump. A multiplier of 2 doubles both the time
        // to the peak and the time to return.
        float move = _jumpTime * _jumpTime * -_gravity / 2f + _jumpTime * (_jumpPower * _SuperJump);
        _transform.position = new Vector3(_transform.position.x, _posY + move,
            _transform.position.z);
        _jumpTime += Time.deltaTime * _speed;
    }

    public void FeverJump_Event()
    {
        float move = _jumpTime * _jumpTime * -_gravity / 2f + _jumpTime * (_FeverJumpPower);
        _transform.position = new Vector3(_transform.position.x, _posY + move,
            _transform.position.z);
        _jumpTime += Time.deltaTime * _speed;
    }

    public void CrushJump_Event()
    {
        float move = _jumpTime * _jumpTime * -_gravity / 2f + _jumpTime * (_CrushJumpPower);

        _transform.position = new Vector3(_transform.position.x, _posY + move,
            _transform.position.z);
        _jumpTime += Time.deltaTime * _speed;
    }

    public void BonusJump_Event()
    {
        // Starts moving down at 3 units per second. With gravity 20, at t = 0.1 it is 0.01·-10 -
        // 0.3 = -0.4 below _posY.
        float move = _jumpTime * _jumpTime * -_gravity / 2f + _jumpTime * (-3);

        _transform.position = new Vector3(_transform.position.x, _posY + move,
            _transform.position.z);
        _jumpTime += Time.deltaTime * _speed;
    }

    /// <summary>
    /// Counts booster time while the effect is shown, until mBoosterTime. After that it hides the
    /// effect and zeroes the timer, and because the effect is then hidden, the timer stays 0 until
    /// Booster_Start runs again.
    /// </summary>
    public void Booster_Event()
    {
        if (mpBooster_Fx.activeSelf && mCurrnetBoosterTime < mBoosterTime)
        {
            mCurrnetBoosterTime += Time.deltaTime * _speed;
        }
        else
        {
            mpBooster_Fx.SetActive(false);
            mCurrnetBoosterTime = 0;
        }

        float move = _jumpTime * _jumpTime * -_gravity / 2f + _jumpTime * (_BoosterPower);
        _transform.position = new Vector3(_transform.position.x, _posY + move,
            _transform.position.z);
        _jumpTime += Time.deltaTime * _speed;
    }

    /// <summary>
    /// Cached by CreateJump and used by every arc and Start method.
    /// </summary>
    private Transform _transform;

    private bool _isJumping;
    private bool _isFeverJumping;
    private bool _isCrushJumping;
    /// <summary>
    /// Height the current arc is measured from, reset to the current y by each Start method.
    /// </summary>
    public float _posY;
    /// <summary>
    /// Guards the one-time clear handling on layers 15 and 22. Init resets it for the next run.
    /// </summary>
    private bool mIsClear;
    #endregion
}
