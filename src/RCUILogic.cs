/*
 * Shared UI helper singleton. It keeps a list of IUpdateInfo listeners and pushes each new
 * PlayerData to them; removals asked for during a pass are queued and applied when the pass ends,
 * so the list never shrinks while it is looped over. It also writes large decimals with suffixes
 * from k to ae, and offers static helpers to get-or-add a component and to load a sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class RCUILogic : SingletonNoMono<RCUILogic>
{
    //数据锁
    private bool mLockData = false;

    /// <summary>
    /// Last player data given to SetPlayerData, passed to every listener.
    /// </summary>
    private PlayerData mPlayerData;


    /// <summary>
    /// Listeners in registration order; RegisterNotify keeps out duplicates.
    /// </summary>
    private List<IUpdateInfo> mNotifyListData = new List<IUpdateInfo>();

    /// <summary>
    /// Removals asked for while mLockData is set, applied by EndNotifyData.
    /// </summary>
    private List<IUpdateInfo> mPendingListData = new List<IUpdateInfo>();

    /// <summary>
    /// Suffix thresholds, each 1000 times the next: kNum is 10^3 and aeNum is 10^27.
    /// </summary>
    private decimal aeNum = 1000000000000000000000000000m;
    private decimal adNum = 1000000000000000000000000m;
    private decimal acNum = 1000000000000000000000m;
    private decimal abNum = 1000000000000000000;
    private decimal aaNum = 1000000000000000;
    private decimal tNum = 1000000000000;
    private decimal bNum = 1000000000;
    private decimal mNum = 1000000;
    private decimal kNum = 1000;


    /// <summary>
    /// -1 marks a level not fetched yet, which makes the getter call its refresh method.
    /// </summary>
    private int mCurDisCountLvl = -1;
    private int mCurBufferLvl = -1;

    /// <summary>
    /// Returns the T already on trans or adds one; a null trans logs an error and returns null.
    /// </summary>
    public static T AddGetComponent<T>(Transform trans) where T : MonoBehaviour
    {
        T _t = null;

        if (trans == null)
        {
            Debug.LogError("Trans is Null");
            return null;
        }

        _t = trans.GetComponent(typeof(T)) as T;
        if (_t == null)
        {
            _t = trans.gameObject.AddComponent(typeof(T)) as T;
        }
        return _t;
    }

    public static Sprite GetSprite(string path)
    {
        Sprite sprite = null;

        // path must name a SpriteHolder asset under a Resources folder.
        sprite = Resources.Load<SpriteHolder>(path).pSprite;
        return sprite;
    }

    public void RegisterNotify(IUpdateInfo notify)
    {
        if (!mNotifyListData.Contains(notify))
        {
            mNotifyListData.Add(notify);
        }
    }

    /// <summary>
    /// While a notify pass runs, the removal is queued instead, once per listener.
    /// </summary>
    public void UnregisterNotify(IUpdateInfo notify)
    {
        //答，锁数据了就要放进待删除列表
        if (!mLockData)
        {
            if (mNotifyListData.Contains(notify))
            {
                mNotifyListData.Remove(notify);
            }
        }
        else if (!mPendingListData.Contains(notify))
        {
            mPendingListData.Add(notify);
        }
    }

    //答，设置玩家数据
    public void SetPlayerData(PlayerData pd)
    {
        mPlayerData = pd;
        mPlayerData.Save();     // 暂时任何角色信息改变都保存一次
        NotifyPlayerInfoUpdate();
    }

    //答，显示更新主城UI
    private void NotifyPlayerInfoUpdate()
    {
        // The listener count is read once before the loop, so a listener registered during the
        // pass is first called on the next one.
        BeginNotifyData();
        //显示更新主城
        for (int i = 0, imax = mNotifyListData.Count; i < imax; i++)
        {
            mNotifyListData[i].UpdatePlayerInfo(mPlayerData);
        }
        EndNotifyData();
    }

    //答，在通知活动列表之前加锁
    private void BeginNotifyData()
    {
        mLockData = true;
    }

    //答，释放锁，清理无效数据(加入到需要清理的列表中)
    private void EndNotifyData()
    {
        //答，开启锁之后延迟删除
        if (mPendingListData.Count > 0)
        {
            // Each queued listener still registered is removed, then the queue is cleared and the
            // lock lifted.
            for (int i = 0; i < mPendingListData.Count; i++)
            {
                if (mNotifyListData.Contains(mPendingListData[i]))
                {
                    mNotifyListData.Remove(mPendingListData[i]);
                }
            }
            mPendingListData.Clear();
        }
        mLockData = false;
    }

    /// <summary>
    /// Picks the largest threshold not above bigNum, e.g. 2,340,000 gives "2.34m". Anything below
    /// 1000, zero and negatives included, becomes a plain integer with its fraction dropped, e.g.
    /// 999.9 gives "999". Values past 10^27 keep the ae suffix with a growing integer part, e.g.
    /// 10^30 gives "1000ae".
    /// </summary>
    public string ChangeBigNumToKMB(decimal bigNum)
    {
        string str = string.Empty;
        if (bigNum >= aeNum)
        {
            str = CalCulateNum(str, bigNum, aeNum) + "ae";
        }
        else if (bigNum >= adNum)
        {
            str = CalCulateNum(str, bigNum, adNum) + "ad";
        }
        else if (bigNum >= acNum)
        {
            str = CalCulateNum(str, bigNum, acNum) + "ac";
        }
        else if (bigNum >= abNum)
        {
            str = CalCulateNum(str, bigNum, abNum) + "ab";
        }
        else if (bigNum >= aaNum)
        {
            str = CalCulateNum(str, bigNum, aaNum) + "aa";
        }
        else if (bigNum >= tNum)
        {
            str = CalCulateNum(str, bigNum, tNum) + "t";
        }
        else if (bigNum >= bNum)
        {
            str = CalCulateNum(str, bigNum, bNum) + "b";
        }
        else if (bigNum >= mNum)
        {
            str = CalCulateNum(str, bigNum, mNum) + "m";
        }
        else if (bigNum >= kNum)
        {
            str = CalCulateNum(str, bigNum, kNum) + "k";
        }
        else
        {
            str = ((int)bigNum).ToString();
        }
        return str;
    }

    /// <summary>
    /// 计算每一个数的得到的结果
    /// </summary>
    private string CalCulateNum(string str, decimal bigNum, decimal levelNum)
    {
        // The integer part before the suffix, then the remainder as a fraction of levelNum.
        str = ((int)(bigNum / levelNum)).ToString();
        // The remainder runs from 0 up to but not including levelNum; exact multiples such as 3000
        // leave 0 and give "3k".
        decimal num = bigNum % levelNum;

        if (num == 0)
        {
            return str;
        }

        // Keeps a dot plus at most two digits of the fraction, cut off: 1500 gives "1.5k", 1050
        // gives "1.05k" and 1005 gives "1.00k".
        string numStr = (num / levelNum).ToString(System.Globalization.CultureInfo.InvariantCulture).Substring(1);
        // The invariant culture keeps the separator a dot whatever the device locale, so the
        // substring offsets hold.
        if (numStr.Length >= 3)
        {
            str += numStr.Substring(0, 3);
        }
        else
        {
            str += numStr;
        }

        return str;
    }

    /// <summary>
    /// 获得当前折扣
    /// </summary>
    /// <returns></returns>
    public int GetCurDisCountLvl()
    {
        // Computed on the first call through the refresh method, then served from the cached
        // field.
        if (mCurDisCountLvl == -1)
        {
            RefreshCurDisCountLvl();
        }
        return mCurDisCountLvl;
    }

    /// <summary>
    /// 刷新折扣
    /// </summary>
    public void RefreshCurDisCountLvl()
    {
        
    }

    /// <summary>
    /// 获得当前Buffer等级
    /// </summary>
    /// <returns></returns>
    public int GetCurBufferLvl()
    {
        // Same lazy pattern as GetCurDisCountLvl.
        if (mCurBufferLvl == -1)
        {
            RefreshCurBufferLvl();
        }
        return mCurBufferLvl;
    }

    /// <summary>
    /// 刷新Buffer等级
    /// </summary>
    public void RefreshCurBufferLvl()
    {
        
    }
}
