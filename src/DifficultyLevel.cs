/*
 * Serializable record of one difficulty tier's ranges and building prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets Unity serialize these public fields for Inspector editing.
/// </summary>
[System.Serializable]
public class DifficultyLevel
{
    public string InformativeName;
    public int LowerLimit;
    public int HigherLimit;

    public int DistanceMin;
    public int DistanceMax;

    public List<GameObject> BuildingsToBeSpawned;
}
