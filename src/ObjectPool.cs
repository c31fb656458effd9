/*
 * Keeps inactive GameObjects in per-name lists so they can be reused instead of instantiated
 * again. GetObj hands out the first stored object for a name. When none is stored, it clones a
 * prefab that is loaded from Resources once and cached under that name. RecycleObj deactivates an
 * object and files it under its current name, so that name is the key tying the two together.
 * Until PrestrainObj runs, both parent transforms are null and objects sit at the scene root.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    // 单例模式：API全局唯一
    private static ObjectPool instance;
    private ObjectPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();
    }
    /// <summary>
    /// Creates the pool on the first call and returns that same object on every later call.
    /// </summary>
    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }
        return instance;
    }
    public Transform poolGetParent;
    private Transform poolRecParent;

    private Dictionary<string, List<GameObject>> pool;//存储对象的池子
    private Dictionary<string, GameObject> prefabs;//从Resources中加载出来的资源

    private Vector3 recyclePos = new Vector3(999f, 999f, 999f);//可根据需求自行设置

    /// <summary>
    /// 从对象缓存池中取对象   objPlace是物体在文件夹中的路径信息  objName是取这个物体的名字
    /// </summary>
    /// <returns></returns>
    public GameObject GetObj(string objPlace, string objName)
    {
        GameObject obj = null;
        // An entry can remain with an empty list after all its objects were handed out, so both
        // the key and the count are checked.
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            // Takes the oldest stored object; this overload leaves it at the position it had when
            // it was recycled.
            obj = pool[objName][0];
            obj.SetActive(true);//因为复用对象时要将其可见
            pool[objName].Remove(obj);//移除对象池的对象
            obj.transform.SetParent(poolGetParent);
            return obj;
        }
        else
        {
            //当缓存池中不存在该类型的对象时：从Resources加载目标预设体克隆，并在加载后缓存剩余预设体
            GameObject tempObj;
            // The prefab cache is keyed by objName, not objPlace, so a later call with the same
            // name and a different path still clones the first prefab.
            if (prefabs.ContainsKey(objName))
            {
                //prefabs中已经有干净的预设体，无需再次加载和缓存剩余预设体
                tempObj = prefabs[objName];
            }
            else
            {
                //prefabs中无干净预设体，执行加载操作
                tempObj = Resources.Load<GameObject>(objPlace);
                prefabs.Add(objName, tempObj);//缓存未经克隆的预设体
            }
            // Example: after PrestrainObj, the first GetObj for "Car1" takes the stored Car1 and
            // leaves the list empty, so a second call clones the cached prefab here.
            obj = (GameObject)GameObject.Instantiate(tempObj);
            // Instantiate appends "(Clone)" to the name, and resetting it keeps the key that
            // RecycleObj files the object under.
            obj.name = objName;
            obj.transform.SetParent(poolGetParent);
            return obj;
        }
    }
    /// <summary>
    /// Works like the two-argument overload but places the object at creatPos; on the pooled path
    /// the position is set before SetActive, so OnEnable code already sees the new position.
    /// </summary>
    public GameObject GetObj(string objPlace, string objName, Vector3 creatPos)
    {
        GameObject obj = null;
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            obj = pool[objName][0];
            obj.transform.position = creatPos;
            obj.SetActive(true);//因为复用对象时要将其可见
            pool[objName].Remove(obj);//移除对象池的对象
            obj.transform.SetParent(poolGetParent);
            return obj;
        }
        else
        {
            //当缓存池中不存在该类型的对象时：从Resources加载目标预设体克隆，并在加载后缓存剩余预设体
            GameObject tempObj;
            if (prefabs.ContainsKey(objName))
            {
                //prefabs中已经有干净的预设体，无需再次加载和缓存剩余预设体
                tempObj = prefabs[objName];
            }
            else
            {
                //prefabs中无干净预设体，执行加载操作
                tempObj = Resources.Load<GameObject>(objPlace);
                prefabs.Add(objName, tempObj);//缓存未经克隆的预设体
            }
            obj = (GameObject)GameObject.Instantiate(tempObj);
            obj.name = objName;
            obj.transform.position = creatPos;
            obj.transform.SetParent(poolGetParent);
            return obj;
        }
    }


    /// <summary>
    /// 回收对象
    /// </summary>
    /// <param name="obj">传入想被回收的物体</param>
    public void RecycleObj(GameObject obj)
    {
        // Deactivating fires OnDisable; for an ObjRecycle object, the SetActive(true) in GetObj
        // later restarts its timer.
        obj.SetActive(false);
        obj.transform.SetParent(poolRecParent);
        // Objects are filed by their current name, so one renamed after GetObj lands in a
        // different list. A name seen for the first time gets a new one-item list.
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);//将这个对象添加到对象池中
        }
        else
        {
            pool.Add(obj.name, new List<GameObject>() { obj });
        }
    }

    /// <summary>
    /// 预加载，创建具有目标名字的对象把它放在池中
    /// </summary>
    /// <param name="objPlace"></param>
    /// <param name="objName"></param>
    /// <returns></returns>
    public GameObject PrestrainPool(string objPlace, string objName)
    {
        // Loads and caches the prefab the same way GetObj does, then stores one extra clone so
        // that the first GetObj for that name finds it ready.
        GameObject obj = null;
        GameObject tempObj = null;
        if (prefabs.ContainsKey(objName))
        {
            obj = prefabs[objName];
        }
        else
        {
            obj = Resources.Load<GameObject>(objPlace);
            prefabs.Add(objName, obj);//传入的是最初资源，没有克隆过的
        }
        tempObj = GameObject.Instantiate(obj);
        tempObj.name = objName;
        tempObj.transform.SetParent(poolRecParent);
        RecycleObj(tempObj);//再创建在池中（其没有克隆，因此可沿用Recycle方法的名字）
        return tempObj;
    }

    /// <summary>
    /// 全体预加载  
    /// </summary>
    public void PrestrainObj()
    {
        //为了不污染游戏运行时的Hierarchy窗口，取和还  都放一起 把这个挂点建好
        if (poolGetParent == null)
        {
            // Only poolGetParent is checked, so repeated calls keep the existing parents; both are
            // kept across scene loads, and their children go with them.
            poolGetParent = new GameObject().transform;
            poolRecParent = new GameObject().transform;
            poolGetParent.name = "PoolGetParent";
            poolRecParent.name = "PoolRecParent";

            GameObject.DontDestroyOnLoad(poolGetParent.gameObject);
            GameObject.DontDestroyOnLoad(poolRecParent.gameObject);

        }

        // Each call adds one more stored clone, so calling PrestrainObj twice leaves two of each
        // car in the pool.
        PrestrainPool("Prefabs/Car/Car1", "Car1");
        PrestrainPool("Prefabs/Car/Car2", "Car2");
        PrestrainPool("Prefabs/Car/Car3", "Car3");
        PrestrainPool("Prefabs/Car/Car4", "Car4");

    }

    /// <summary>
    /// 回收场景上的所有对象
    /// </summary>
    public void RecycleAllObj()
    {
        // Child 0 is always recycled: RecycleObj reparents it under poolRecParent, which lowers
        // childCount until the loop ends. Only objects still parented under poolGetParent are
        // collected.
        while (poolGetParent.childCount > 0)
        {
            RecycleObj(poolGetParent.GetChild(0).gameObject);
        }
    }


}
