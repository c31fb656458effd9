/*
 * Gives the Coin and Diamond props fixed numeric IDs, 20004 and 20005.
 */
using UnityEngine;

public enum EGlobalPropID
{
    Coin = 20004,                //金币
    Diamond = 20005,             //钻石
}
