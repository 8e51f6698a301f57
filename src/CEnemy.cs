/*
 * Controls one pooled enemy. Create picks a body model by type and places it at ten times the
 * given point. Update first grows the body from half scale to full; after that, each frame it runs
 * Jump (the cooldown timer) before Move (spin and vertical hop). It also turns the body to face
 * the circle horizontally. Init resets the scale, the flags and the model so the enemy can be
 * reused.
 */
using UnityEngine;
using DG.Tweening;

public class CEnemy : MonoBehaviour
{
    public CInGame mpInGame;
    public bool mIsActive;
    public bool mIsMove;
    public bool mIsJump;
    
    public float mMoveSpeed;
    public float mJumpHeight;
    public float mJumpSpeed;
    float mAngle;

    float deRad;
    float sinValue;
    float cosValue;
    float z;
    float x;
    float fr = 0.4f;

    /// <summary>
    /// Seconds between jumps; mCurrentJumpCool counts it down.
    /// </summary>
    public float mJumpCool;
    float mCurrentJumpCool;
    /// <summary>
    /// Ground height the hop falls back to. It is set in Create and refreshed each time a jump
    /// starts.
    /// </summary>
    float mInitY;
    /// <summary>
    /// True while rising. Move clears it at mJumpHeight, and Jump sets it again.
    /// </summary>
    bool mIsJumpIng;

    public CEnemyBody mpGobj;
    Vector3 mPos;
    Vector3 mInitPos;

    int mEnemyImgType;
    public Transform mpCircle;
    public GameObject[] mpEnemyArray;

    private void Update()
    {
        if(mIsActive == true)
        {
            Jump();
            Move();
            // The target keeps the body's own y, so the body turns only in the horizontal plane,
            // with its right axis facing the circle.
            Vector3 mDir = new Vector3(mpCircle.position.x, mpGobj.transform.position.y, mpCircle.position.z) - mpGobj.transform.position;
            mpGobj.transform.right = mDir.normalized;

        }
        else
        {
            Ani_open();
        }
    }

    public void Ani_open()
    {
        // Grows by 0.05 per frame. Starting from Init's 0.5, it takes about ten frames to reach
        // full size, then snaps to exactly 1 and enables behaviour.
        if (mpGobj.transform.localScale.x < 1.0f)
        {
            mpGobj.transform.localScale =
                new Vector3(mpGobj.transform.localScale.x + 0.05f,
                mpGobj.transform.localScale.y + 0.05f,
                 mpGobj.transform.localScale.z + 0.05f);
        }
        else
        {
            mIsActive = true;
            mpGobj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    public void Init()
    {
        // Starting at half scale with mIsActive false makes Update play Ani_open before any
        // movement.
        mpGobj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        mIsActive = false;
        
        mIsMove = false;
        mIsJump = false;
        mpGobj.mpEnemyObj.gameObject.SetActive(false);
    }

    public void Create(Vector3 tVec3, int tType)
    {
        // Model and lift depend on type. For a local point (1,0,2) with a Ufo at body scale 0.5: y
        // = 0 + 0.5 × 0.2 = 0.1, and after the ×10 the body sits at (10,1,20).
        switch(tType)
        {
            case (int)CTable_LoadMgr.E_Type.Move:
                {
                    mpGobj.mpEnemyObj = mpEnemyArray[1];
                    mpGobj.mpEnemy = this;
                    mPos = new Vector3(tVec3.x, tVec3.y + (mpGobj.transform.localScale.y * 0.1f), tVec3.z);
                }
                break;

            case (int)CTable_LoadMgr.E_Type.Jump:
                {
                    mpGobj.mpEnemyObj = mpEnemyArray[2];
                    mpGobj.mpEnemy = this;
                    mPos = new Vector3(tVec3.x, tVec3.y, tVec3.z);
                }
                break;

            case (int)CTable_LoadMgr.E_Type.MoveJump:
                {
                    mpGobj.mpEnemyObj = mpEnemyArray[1];
                    mpGobj.mpEnemy = this;
                    mPos = new Vector3(tVec3.x, tVec3.y + (mpGobj.transform.localScale.y * 0.1f), tVec3.z);
                }
                break;
            case (int)CTable_LoadMgr.E_Type.Ufo:
                {
                    mpGobj.mpEnemyObj = mpEnemyArray[3];
                    mpGobj.mpEnemy = this;
                    mPos = new Vector3(tVec3.x, tVec3.y + (mpGobj.transform.localScale.y * 0.2f), tVec3.z);
                }
                break;

            default:
                {
                    mpGobj.mpEnemyObj = mpEnemyArray[0];
                    mpGobj.mpEnemy = this;
                    mPos = new Vector3(tVec3.x, tVec3.y, tVec3.z);
                }
                break;
        }
        mPos *= 10;
        mpGobj.transform.localPosition = mPos;

        mInitY = mPos.y;

        // The first jump waits a full cooldown.
        mCurrentJumpCool = mJumpCool;
        mAngle = GetDegree(Vector3.zero, this.transform.position);
        mpGobj.mpEnemyObj.gameObject.SetActive(true);
    }

    public void Move()
    {
        if(mIsMove)
        {
            // Spins this transform around y by mMoveSpeed degrees per second.
            float rot = this.transform.rotation.eulerAngles.y;
            rot += Time.deltaTime * mMoveSpeed;

            Quaternion _rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x, rot, this.transform.rotation.eulerAngles.z);
            this.transform.rotation = _rotation;
        }

        if(mIsJump)
        {
            if(mIsJumpIng)
            {
                // mJumpHeight is an absolute local y, not a height above mInitY. The body rises at
                // mJumpSpeed per second until it reaches that height, then falls and snaps to
                // mInitY.
                if (mPos.y < mJumpHeight)
                {
                    mPos.y += mJumpSpeed * Time.deltaTime;
                }
                else
                {
                    mIsJumpIng = false;
                }
            }
            else
            {
                if (mPos.y > mInitY)
                {
                    mPos.y -= mJumpSpeed * Time.deltaTime;
                }
                else
                {
                    mPos.y = mInitY;
                }
            }
            mpGobj.transform.localPosition = mPos;
        }
    }

    /// <summary>
    /// Angle of the vector in the x-y plane, in degrees from 0 to 360. For example, (0,1) gives 90,
    /// and (0,-1) gives -90 + 360 = 270.
    /// </summary>
    float GetDegree(Vector3 _from, Vector3 _to)
    {
        //Atan2함수를 이용해서 라디안값을 구합니다.
        Vector3 _v3 = _to - _from;
        float _float = Mathf.Atan2(_v3.y, _v3.x) * 180.0f / 3.1415926535f;

        if (_float < 0.0f)
        {
            _float += 360.0f;
        }

        return _float;
    }

    public void Jump()
    {
        if(mIsJump)
        {
            // The timer resets at the same moment the jump starts, so the cooldown keeps running
            // during the hop.
            if (mCurrentJumpCool <= 0.0f)
            {
                mInitY = mpGobj.transform.localPosition.y;
                mIsJumpIng = true;
                mCurrentJumpCool = mJumpCool;
            }
            else
            {
                mCurrentJumpCool -= (Time.deltaTime * 1.0f);
            }
        }
    }
}
