/*
 * Enumerates four serializable spawn modes, stored as ints 0 through 3.
 */
using UnityEngine;

[System.Serializable]
public enum SpawnType  : int
{
   Normal = 0,
   Wave = 1,
   CTF = 2,
   Survival = 3, }
