/*
 * Spawns at most one star per call, with a chance set by collectableChances. The star is placed on
 * the line from the previous building's bridge point toward the current building's target point,
 * parented under GameManager.StarParent and registered in genratedStars.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectableManager : MonoBehaviour {
    public GameObject StarPrefab;
    [Range(0, 10)]
    public int collectableChances = 0;
    public List<float> DistanceRatio;

    public void GenrateCollectables() {
        if (!CanGenrateStar(collectableChances)) {
            return;
        }
        GameObject star = Instantiate(StarPrefab);
        Vector3 pos;
        float height = 0.35f;
        Vector3 position1 = GameManager.me.PreviousBuilding.GetComponent<Building>().BridgePoint.transform.position - new Vector3(0, height, 0);
        Vector3 position2 = GameManager.me.CurrentBuilding.GetComponent<Building>().TargetPoint.transform.position - new Vector3(0, height, 0);
        float distance = Vector3.Distance(position1, position2);
        int index = Random.Range(0, DistanceRatio.Count);
        // The random ratio divides the gap to give a distance along it: a 4-unit gap with ratio 2
        // puts the star 2 units from position1, while a ratio below 1 puts it past position2.
        pos = LerpByDistance(position1, position2, distance / DistanceRatio[index]);
        star.transform.position = pos;
        star.transform.SetParent(GameManager.me.StarParent);
        // Add To List
        GameManager.me.genratedStars.Add(star);
    }
    /// <summary>
    /// x is a distance in world units, not a 0–1 fraction; the point is then dropped a further 0.5
    /// on y, on top of the 0.35 the caller already subtracted.
    /// </summary>
    public Vector3 LerpByDistance(Vector3 A, Vector3 B, float x) {
        Vector3 P = x * Vector3.Normalize(B - A) + A;
        Vector3 q = P - new Vector3(0, 0.5f, 0);
        return q;
    }
    bool CanGenrateStar(int probablaityNumber) {
        if (!GameManager.IsStarEnable) {
            return false;
        }
        // Random.Range with ints excludes the upper bound and returns 0–9, so the chance is
        // probablaityNumber in ten: 3 gives 30%, 10 always spawns and 0 never does.
        if (Random.Range(0, 10) < probablaityNumber) {
            return true;
        }
        else {
            return false;
        }
    }
}
