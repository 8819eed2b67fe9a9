/*
 * Enumerates three serializable mouse-axis options, stored as ints 0, 1 and 2.
 */
using UnityEngine;

[System.Serializable]
public enum RotationAxes  : int
{
   MouseXAndY = 0,
   MouseX = 1,
   MouseY = 2, }
