/*
 * Lists five vehicle kinds with explicit integer values zero through four.
 */
using DG.Tweening;
using UnityEngine;

public enum CarType
{
    Excavator = 0,
    Crane = 1,
    Trucks = 2,
    Transport = 3,
    ToyRacingCar = 4
}
