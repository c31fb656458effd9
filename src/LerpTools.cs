/*
 * Moves and rotates a transform between begin and end vectors, either for one component or for
 * every component sharing a group number. Start caches the transform and registers the component
 * in a static dictionary keyed by group, and LerpByGroud walks that group's list. Setting T stores
 * the value and applies it immediately.
 */
using System.Collections.Generic;
using UnityEngine;

public class LerpTools : MonoBehaviour
{

    public int group;

    public Vector3 position_begin;
    public Vector3 position_end;

    public Vector3 rotation_begin;
    public Vector3 rotation_end;

    public Transform myTransform;

    /// <summary>
    /// Shared by all instances. Entries are added in Start and stay until Remove is called.
    /// </summary>
    static Dictionary<int, List<LerpTools>> list = new Dictionary<int, List<LerpTools>>();

    [SerializeField]
    private float t;
    public float T
    {
        get
        {
            return t;
        }
        set
        {
            t = value;
            // Applies the interpolation straight away. This needs Start to have assigned
            // myTransform first.
            Lerp(t);
        }
    }
    public bool isMovePos = true;
    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        Add();
    }
    /// <summary>
    /// 按组改变插值
    /// </summary>
    /// <param name="Group">组别</param>
    /// <param name="t">插值大小</param>
    public static void LerpByGroud(int Group, float t)
    {
        // Does nothing for a group that has never been registered.
        if (!list.ContainsKey(Group))
        {
            return;
        }
        foreach (LerpTools i in list[Group])
        {
            i.Lerp(t);
        }
    }
    /// <summary>
    /// 单项改变插值
    /// </summary>
    /// <param name="t">插值大小</param>
    public void Lerp(float t)
    {
        if (isMovePos)
        {
            // Vector3.Lerp clamps t to 0..1. For example, begin (0,0,0), end (2,0,0) and t 0.5
            // give (1,0,0).
            myTransform.localPosition = Vector3.Lerp(position_begin, position_end, t);
        }
        // Euler angles are interpolated per component, and this runs even when isMovePos is false.
        myTransform.localEulerAngles = Vector3.Lerp(rotation_begin, rotation_end, t);
    }
    /// <summary>
    /// 添加当前组件到对应的组中
    /// </summary>
    public void Add()
    {
        if (!list.ContainsKey(group))
        {
            list[group] = new List<LerpTools>();
        }
        list[group].Add(this);
    }
    /// <summary>
    /// 将当前组件从对应组中移除
    /// </summary>
    public void Remove()
    {
        // Looks up the list by the current group value, so that key must exist or the indexer
        // throws.
        list[group].Remove(this);
    }
}
