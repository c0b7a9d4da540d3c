/*
 * Chooses the next building prefab and the gap before it from the difficulty level whose score
 * bounds contain the current score, picking at random within that level.
 */
using System.Collections.Generic;
using UnityEngine;

public class DifficultyManager : MonoBehaviour {

	public List<DifficultyLevel> difficultyLevel;
   
    public GameObject NextBuildingToSpawn(int currentScore) {
        GameObject BuildingToSpawn;
        int difficultyLevelIndex = DecideLevelofDifficulty(currentScore);
        // Integer Random.Range excludes the count, so any building in the level can be picked; the
        // level's list must not be empty.
        int buildingIndex = Random.Range(0, difficultyLevel[difficultyLevelIndex].BuildingsToBeSpawned.Count);
        BuildingToSpawn = difficultyLevel[difficultyLevelIndex].BuildingsToBeSpawned[buildingIndex];
        return BuildingToSpawn;
    }
    public float NextDistanceforBuilding(int currentScore) {
        float Distance;
        int difficultyLevelIndex = DecideLevelofDifficulty(currentScore);
        float distance = Random.Range(difficultyLevel[difficultyLevelIndex].DistanceMin, difficultyLevel[difficultyLevelIndex].DistanceMax);
        Distance = distance;
        return Distance;
    }
    /// <summary>
    /// The bounds are strict and later matches win. With levels (0,10) and (5,20), score 7 gives
    /// index 1, while score 20 matches neither level and falls back to index 0.
    /// </summary>
    int DecideLevelofDifficulty(int currentScore) {
        int temp = 0;
        for (int i = 0; i < difficultyLevel.Count; i++) {
            if (difficultyLevel[i].LowerLimit < currentScore && difficultyLevel[i].HigherLimit > currentScore) {
                temp = i;
            }
        }
        return temp;
    }
}
