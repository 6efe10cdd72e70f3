/*
 * Stores level data for every location and mission in one object that outlives scene loads. The
 * first instance registers itself as instance and is kept. Any later copy is destroyed while the
 * first one still exists. The data is nested as location, then mission, then parameters, spawn
 * list and trophy, and is filled in through serializable classes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHLevelInfo : MonoBehaviour
{
    public static BHLevelInfo instance;
    public Location[] location;
    private void Awake()
    {
        // Unity's overloaded bool test is false for a destroyed object, so a new copy can take
        // over once the registered one is gone.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    [System.Serializable]
    public class Location
    {
        public string name;
        /// <summary>
        /// BHMissionPanelControll reads this array with the same index i as its own mission array,
        /// so the two must list missions in the same order.
        /// </summary>
        public Missions[] mission;
    }

    [System.Serializable]
    public class Missions
    {
        public BHMissionPanelControll.Mission mission;
        public Info info;
        public ParametersLevel parametersLevel;
        public ObjectSpawn[] objectSpawn;
        public TrophyObject trophyObject;
    }

    [System.Serializable]
    public class Info
    {
        public string hint;
    }

    [System.Serializable]
    public class ParametersLevel
    {
        public int time;
        public int money;
        public int skin;
        public bool isInfinite;
    }

    [System.Serializable]
    public class ObjectSpawn
    {
        public GameObject spawnObject;
        public int count;
    }

    [System.Serializable]
    public class TrophyObject
    {
        public GameObject trophyObject;
    }
}
