/*
 * Spawns and tracks two scrolling background layers: a repeated background patch, and a chain of
 * small buildings with a monument mixed in at a set interval. Each new piece is placed at the
 * NextGenPoint child of the previous piece in its layer. For that reason lastBackGround and
 * lastMonumentBuilding must be set before the chained generators run, and GenrateFirstTimeObjects
 * seeds both from fixed positions. Every spawned object is added to allBgObjects so that
 * RemoveAllObjects can destroy the whole set. The static me reference, set in Awake, lets other
 * scripts reach the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    #region Variables
    public static BackgroundManager me;

    [Header("Background Images")]
    [Space(10)]
    public Sprite[] backgroundImages;

    [Header("BackGround Building")]
    [Space(10)]
    public GameObject backgroundPrefab;
    public GameObject lastBackGround;

    public Transform BgBuildingParent;
    [Space(30)]
    [Header("Monuments Layer")]
    [Space(10)]
    public List<GameObject> smallBuildings;
    public List<GameObject> monuments;
    public GameObject lastMonumentBuilding;

    public Transform MonumentParent;
    [Range(1, 10)]
    public int MonumentDelay;

    public GameObject midPoint;

    public Color[] buildingColors;

    /// <summary>
    /// These are the next indices into smallBuildings and monuments. Each one wraps to 0 after the
    /// last entry, and Shuffle is then called on its list.
    /// </summary>
    int buildingGenrationCount = 0;
    int monumentGenrationCount = 0;

    [SerializeField]
    ParticleSystem fogParticle;

    //for first time genration
    public Vector3 firstBackgroundPos, firstMonumentBuilding;

    public List<GameObject> initialMonumentBuildings;
    public List<GameObject> allBgObjects = new List<GameObject>();
    #endregion

    #region Methods

    private void Awake()
    {
        me = this;
    }

    private void Start()
    {
        for (int i = 0; i < initialMonumentBuildings.Count; i++)
        {
        }
    }

    /// <summary>
    /// This Function is used to genrate new background patch which is spawned
    /// after reaching the was last generated bg
    /// </summary>
    public void GenrateNewBackground()
    {
        GameObject newBG = Instantiate(backgroundPrefab);
        newBG.transform.SetParent(BgBuildingParent);
        // Requires lastBackGround to have a child named NextGenPoint. The new patch then becomes
        // the anchor for the next call.
        newBG.transform.position = lastBackGround.transform.Find("NextGenPoint").transform.position;
        lastBackGround = newBG;
        newBG.name = "BGPatch";

        allBgObjects.Add(newBG);


    }

    /// <summary>
    /// Works like the chained overload but places the patch at a given position, which is used to
    /// seed the first patch.
    /// </summary>
    public void GenrateNewBackground( Vector3 pos)
    {
        GameObject newBG = Instantiate(backgroundPrefab);
        newBG.transform.SetParent(BgBuildingParent);
        newBG.transform.position = pos;
        lastBackGround = newBG;
        newBG.name = "BGPatch";
        allBgObjects.Add(newBG);

    }

    int totalGenrationCount
    {
        get
        {
            // This is the sum of both current indices plus one. Because each index resets to 0
            // when it wraps, the value is not a running total of spawns.
            return buildingGenrationCount + monumentGenrationCount + 1;
        }
        set { totalGenrationCount = value; }
    }

    /// <summary>
    /// This Function is used to genrate new monument layer patch which is spawned
    /// after reaching the was last generated monument
    /// </summary>
    public void GenrateNewMonumentBuilding()
    {
        //if Genration Moduelus of totalGenrationCount ==0 then genrate a big Monument Building

        if (totalGenrationCount % MonumentDelay == 0)
        {
            // A monument is placed when the sum is a multiple of MonumentDelay. For example, with
            // a delay of 3 and both indices at 0, the value goes 1 and 2 (two small buildings),
            // then 3, which spawns monuments[0].
            GenrateObject(monuments[monumentGenrationCount]);

            // After the last monument the index returns to 0 and Shuffle is called on the list, so
            // each pass walks through every entry once.
            if (monumentGenrationCount < monuments.Count-1)
            {
                monumentGenrationCount++;
            }
            else
            {
                monumentGenrationCount = 0;
                monuments.Shuffle();
            }
        }
        else
        {
            GenrateObject(smallBuildings[buildingGenrationCount]);
            // Small buildings use the same wrap-and-shuffle rule with their own index.
            if (buildingGenrationCount < smallBuildings.Count-1)
            {
                buildingGenrationCount++;
            }
            else
            {
                buildingGenrationCount = 0;
                smallBuildings.Shuffle();
            }

        }
    }

    /// <summary>
    /// Places the piece at the previous monument-layer piece's NextGenPoint and makes it the new
    /// anchor for the next call.
    /// </summary>
    void GenrateObject(GameObject objToGenrate)
    {
        GameObject newObj = Instantiate(objToGenrate);
        newObj.transform.SetParent(MonumentParent);
        newObj.transform.position = lastMonumentBuilding.transform.Find("NextGenPoint").transform.position;
        lastMonumentBuilding = newObj;
        newObj.name = "MonumentBuilding";

        allBgObjects.Add(newObj);
    }
    void GenrateObject(GameObject objToGenrate, Vector3 pos)
    {
        GameObject newObj = Instantiate(objToGenrate);

        // The local position is set before parenting. With no parent yet, local position equals
        // world position, and SetParent keeps the world position by default, so pos acts as a
        // world position.
        newObj.transform.localPosition = pos;   

        newObj.transform.SetParent(MonumentParent);
        lastMonumentBuilding = newObj;
        newObj.name = "MonumentBuilding";

        allBgObjects.Add(newObj);
    }

    public void RemoveAllObjects()
    {
        MyDebug.LogRed(allBgObjects.Count);
        // Entries already destroyed elsewhere, for example by CheckForDestroy, compare equal to
        // null under Unity's object equality and are skipped.
        for (int i = 0; i < allBgObjects.Count; i++)
        {
            if(allBgObjects[i] != null)
                Destroy(allBgObjects[i]);
           

        }
        allBgObjects.Clear();
    }
    
    public void GenrateFirstTimeObjects ()
    {
        //BackgroundGeneration
        GenrateNewBackground(firstBackgroundPos);
        // This must follow the positioned call, because the chained overload reads the
        // lastBackGround that the positioned call just set.
        GenrateNewBackground();
        //MonumentGeneration
        monuments.Shuffle(); Helper.Shuffle(smallBuildings);
        // Seeds the monument chain with a small building at a fixed position, and the five chained
        // calls below extend from it.
        GenrateObject(smallBuildings[0], firstMonumentBuilding);
        for (int i = 0; i < 5; i++)
        {
            GenrateNewMonumentBuilding();
        }
    }
    #endregion
}
