/*
 * Camera rig that, each LateUpdate, takes the target's rotation (turned 180° about y in mode 2)
 * and sits distance behind that facing and height above it. It does nothing while target is null.
 */
using UnityEngine;

/// <summary>
/// 主相机：跟随车辆，前进时在车后，倒车时在车前
/// </summary>
public class SmoothFollow : MonoSingleton<SmoothFollow>
{
    public Transform target;
    public float distance = 8f;
    public float height = 4f;

    private int mFollowType = 1;

    public override void Init()
    {
        gameObject.AddComponent<Camera>();
    }

    /// <summary>
    /// 1 follows behind the car, 2 in front of it.
    /// </summary>
    public void FollowCarMove(int type)
    {
        mFollowType = type;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Quaternion look = mFollowType == 2 ? target.rotation * Quaternion.Euler(0, 180, 0) : target.rotation;
        transform.rotation = look;
        // With the target at the origin facing +z: mode 1 puts the camera at (0,4,-8), mode 2 at
        // (0,4,8).
        transform.position = target.position - look * Vector3.forward * distance + Vector3.up * height;
    }
}
