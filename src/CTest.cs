/*
 * Debug panel for tuning and rating stages. Create copies the ball speed, jump power, level and
 * current stage into input fields. The buttons write parsed values back or restore the defaults of
 * 1.5 and 10, and OnClickbtn_StageChange switches level and stage, then reloads the game. Stage
 * ratings are stored in PlayerPrefs as StageInfo JSON keyed by the level number, with 1000 entries
 * created on first use. The toggles choose a rating from 1 to mptogg.Length, which StageSave
 * stores and Set_Togg displays.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class CTest : MonoBehaviour
{
    public CInGame mpInGame;

    public InputField mpSpeed;
    public InputField mpJump;
    public StageInfo stageInfo;
    public InputField mpLevel;
    public InputField mpStage;

    public GameObject Togg;
    public Toggle[] mptogg;
    public Button[] mpSave;

    private System.Text.StringBuilder sb;

    private float mSpeed = 1.5f;
    private float mJump = 10.0f;
    public void Create()
    {
        mpSpeed.text = mpInGame.mpBall._speed.ToString();
        mpJump.text = mpInGame.mpBall._jumpPower.ToString();
        mpLevel.text =mpInGame.mLevel.ToString();
        mpStage.text = CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage.ToString();
        
        StageInfoLoad();
    }

    public void reload()
    {
        mpLevel.text = mpInGame.mLevel.ToString();
        mpStage.text = CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage.ToString();
    }

    public void OnClickbtn_ChangeJump()
    {
        // The same value sets both the normal and the crush jump power.
        mpInGame.mpBall._jumpPower = float.Parse(mpJump.text.ToString());
        mpInGame.mpBall._CrushJumpPower = float.Parse(mpJump.text.ToString());
    }

    public void OnClickbtn_ChangeSpeed()
    {
        mpInGame.mpBall._speed = float.Parse(mpSpeed.text.ToString());
    }

    public void OnClickbtn_initSpeed()
    {
        mpInGame.mpBall._speed = mSpeed;
    }

    public void OnClickbtn_initJump()
    {
        mpInGame.mpBall._jumpPower = mJump;
        mpInGame.mpBall._CrushJumpPower = mJump;
    }

    public void OnClickbtn_StageChange()
    {
       // In map-test mode, the level file must exist under Data/ and the stage must pass StageChk;
       // otherwise the level file must exist under Data/Stage/. Short-circuiting means the stage
       // text is parsed only after the resource check succeeds.
       if(mpInGame.mIsMapTest)
        {
            if (Resources.Load("Data/level" + mpLevel.text) != null
                && mpInGame.StageChk(int.Parse(mpStage.text)))
            {
                mpInGame.mLevel = int.Parse(mpLevel.text);
                CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage = int.Parse(mpStage.text);
                StageInfoLoad();
                Set_Togg();
            }
        }else
        {
            // Casting a Unity Object to bool yields false when the load returned null.
            if((bool)Resources.Load("Data/Stage/level" + mpLevel.text))
            {
                mpInGame.mLevel = int.Parse(mpLevel.text);
                CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage = int.Parse(mpStage.text);
                StageInfoLoad();
                Set_Togg();
            }
        }
        
        // Data is reloaded and reinitialized even when the new level was rejected, which reloads
        // the current one.
        mpInGame.DataLoad();
        mpInGame.Init();
        StageInfoLoad();
    }

    public void StageInfoLoad()
    {
        // The key is the level number as a string, so level 3 uses "3".
        if (PlayerPrefs.HasKey(mpInGame.mLevel.ToString()))
        {
            stageInfo = JsonUtility.FromJson<StageInfo>(PlayerPrefs.GetString(mpInGame.mLevel.ToString()));
        }
        else
        {
            stageInfo = new StageInfo();
            stageInfo.data = new StageInfo.Data();
            stageInfo.data.stageData = new List<StageInfo.StageData>();

            // Builds entries for stages "1" to "1000" with score "0", the range the other loops
            // read.
            for (int a = 0; a < 1000; a++)
            {
                StageInfo.StageData _stageData = new StageInfo.StageData();
                _stageData.Stage = (a+1).ToString();
                _stageData.Score = 0.ToString();
                stageInfo.data.stageData.Add(_stageData);
            }

            PlayerPrefs.SetString(mpInGame.mLevel.ToString(), JsonUtility.ToJson(stageInfo));
        }
    }


    public void StageSave(bool tIsClear)
    {
        int _stage = 0;

        // When tIsClear is true, the entry one below the current stage is rated, so a current
        // stage of 12 updates stage 11.
        if (tIsClear)
            _stage = 1;
        for(int a = 0; a<1000; a++)
        {
            if(int.Parse(stageInfo.data.stageData[a].Stage) == CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage - _stage)
            {
                for(int b = 0; b<mptogg.Length; b++)
                {
                    // The last checked toggle wins, and its position plus one becomes the score,
                    // so the third toggle stores "3". With no toggle on, the score is left
                    // unchanged.
                    if(mptogg[b].isOn)
                    {
                        stageInfo.data.stageData[a].Score = (b + 1).ToString();
                    }
                }
                break;
            }
        }
        
        Clear_Close();

        PlayerPrefs.SetString(mpInGame.mLevel.ToString(), JsonUtility.ToJson(stageInfo));
    }

    public void Clear_Open()
    {
        Set_Togg();
        Togg.SetActive(true);
        // A clear shows the second save button; noClear_Open shows the first.
        mpSave[0].gameObject.SetActive(false);
        mpSave[1].gameObject.SetActive(true);
    }
    public void noClear_Open()
    {
        Set_Togg();
        Togg.SetActive(true);
        mpSave[0].gameObject.SetActive(true);
        mpSave[1].gameObject.SetActive(false);
    }

    public void Clear_Close()
    {
        Togg.SetActive(false);
        mpSave[0].gameObject.SetActive(false);
        mpSave[1].gameObject.SetActive(false);
    }

    public void TestModeBtn()
    {
        if (mpInGame.mIsTest)
            mpInGame.mIsTest = false;
        else
            mpInGame.mIsTest = true;
    }

    /// <summary>
    /// Matches the stage text exactly, so "7" matches but "07" does not. A score of "0", or one
    /// outside the toggle range, turns every toggle off.
    /// </summary>
    public void Set_Togg()
    {
        for (int a = 0; a < 1000; a++)
        {
            if(stageInfo.data.stageData[a].Stage.Equals(mpStage.text))
            {
                for (int b = 0; b < mptogg.Length; b++)
                {
                    if (stageInfo.data.stageData[a].Score.Equals((b + 1).ToString()))
                    {
                        mptogg[b].isOn = true;
                    }
                    else
                    {
                        mptogg[b].isOn = false;
                    }
                }
            }
        }
    }

}

/// <summary>
/// Serialized shape of the per-level PlayerPrefs JSON. This file never sets Level or Dec.
/// </summary>
[Serializable]
public class StageInfo
{
    // Json파일 만들때 사용하는 Data class입니다.
    [Serializable]
    public class Data
    {
        public int Level;
        public List<StageData> stageData;
    }

    [Serializable]
    public class StageData
    {
        public string Stage;
        public string Score;
        public string Dec;
    }

    // Data class를 받는 변수
    public Data data;
}
