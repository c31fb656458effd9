using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡管理：按关卡搭建场景和车辆，计时评星并存档
/// </summary>
public class LevelManager : SingletonNoMono<LevelManager>
{
    /// <summary>
    /// The vehicle of each level; the crane levels are the ones HookLogin places props on.
    /// </summary>
    private static CarType[] mLevelCarType = new CarType[]
    {
        CarType.Excavator, CarType.Trucks, CarType.Transport, CarType.Excavator,
        CarType.Trucks, CarType.Crane, CarType.Transport, CarType.Crane,
        CarType.Excavator, CarType.Crane, CarType.Trucks, CarType.Crane,
        CarType.Transport, CarType.Excavator, CarType.Trucks, CarType.Crane
    };

    //本局隐藏的物体，下次开局重新显示
    private List<GameObject> mHideList = new List<GameObject>();
    private int mPlaceNum = 0;
    private float mStartTime = 0;

    /// <summary>
    /// Builds level id from the pool; the callers set curLevelId.
    /// </summary>
    public void InitLevel(int id)
    {
        for (int i = 0; i < mHideList.Count; i++)
        {
            mHideList[i].SetActive(true);
        }
        mHideList.Clear();
        mPlaceNum = 0;

        CarType type = mLevelCarType[id];
        PlayerData.Instance.CarType = type;
        GameObject level = ObjectPool.GetInstance().GetObj("Prefabs/Level/" + type, type.ToString());
        // The car names are the ones PrestrainObj gives, Car1 to Car4 in CarType order.
        string carName = "Car" + ((int)type + 1);
        GameObject car = ObjectPool.GetInstance().GetObj("Prefabs/Car/" + carName, carName);
        Transform carPos = level.transform.Find("CarPos");
        car.transform.position = carPos.position;
        car.transform.rotation = carPos.rotation;
        car.GetComponent<CarMove>().InitCar();
        CarMove.CarReset();
        CarMove.SpeedTime = 0;
        SmoothFollow.Instance.target = car.transform;

        UIManage.Instance.GetPanel("GamePanel").Show();
        mStartTime = Time.time;
    }

    public void rePlay(int id)
    {
        InitLevel(id);
    }

    /// <summary>
    /// Stars by game time since InitLevel: 30 s or less 3, 60 s or less 2, else 1; the best is kept.
    /// </summary>
    public void FinishTarget()
    {
        float useTime = Time.time - mStartTime;
        int starNum = useTime <= 30 ? 3 : (useTime <= 60 ? 2 : 1);
        PlayerData pd = PlayerData.Instance;
        pd.LevelPass[pd.curLevelId] = 1;
        if (starNum > pd.LevelStarNum[pd.curLevelId])
        {
            pd.LevelStarNum[pd.curLevelId] = starNum;
        }
        pd.Save();

        victoryPanel victory = (victoryPanel)UIManage.Instance.GetPanel("victoryPanel");
        victory.Show();
        victory.setData(true, starNum);
    }

    public void HideObject(GameObject obj)
    {
        mHideList.Add(obj);
    }

    /// <summary>
    /// One more prop placed; the level is won when num are placed.
    /// </summary>
    public void AddPlaceNum(GameObject obj, int num)
    {
        mPlaceNum++;
        if (mPlaceNum == num)
        {
            FinishTarget();
        }
    }
}
