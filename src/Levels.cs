/*
 * Holds level data set in the Unity inspector, where each level names a map, a logic prefab, a
 * time value and two groups of animal prefabs. The first instance is kept in the static field and
 * survives scene loads, while later copies destroy their own objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Levels : MonoBehaviour
{
    public static Levels instance = null;
    public bool mobile;
    public Level[] level;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        // This runs on every Awake, including on a duplicate, because Unity defers Destroy until
        // the end of the frame.
        BHGameSetting.ReadPrefs();
    }

    public void LoadLevel()
    {
    }

    [Serializable]
    public class Level
    {
        public string Name;
        [Header("Animals")] public InfoAnimals infoAnimals;
        [Header("AdditionalAnimals")] public AdditionalAnimals additionalAnimals;
        [Header("TimeLevel")] public int TimeLevel;
        public string map;
        public string LogicPrefabsName;
    }
    [Serializable]
    public class InfoAnimals
    {
        public string Name = "animal";
        public Sprite icon;
        public Sprite ChooseIcon;
        public List<GameObject> animals = new List<GameObject>();
        public int size;
    }

    [Serializable]
    public class AdditionalAnimals
    {
        public List<GameObject> animals = new List<GameObject>();
        public int sizeAdditional;
    }
}
