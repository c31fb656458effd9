/*
 * Lets any code show or hide the TrunCanvas child through a static call, which is skipped for
 * ToyRacingCar; Start must have run first to find the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowTrun : MonoBehaviour
{
    static GameObject TrunCanvas;
    
    public static bool isTrun;
    
    private void Start()
    {
        TrunCanvas = transform.Find("TrunCanvas").gameObject;
    }
    
    public static void ShowIt(bool isShow)
    {
        if (PlayerData.Instance.CarType != CarType.ToyRacingCar)
        {
            TrunCanvas.SetActive(isShow);
        }       
    }

}
