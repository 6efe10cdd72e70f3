using UnityEngine;

/// <summary>
/// The main menu's controller: the store's play signals start the hunt of the location chosen on
/// the location carousel.
/// </summary>
public class NMenu : MonoBehaviour
{
    public static NMenu Instance;

    public BHScrollControll locations;

    void Awake()
    {
        Instance = this;
        BHStoreManager.nextEvent.AddListener(Play);
        BHStoreManager.buyEvent.AddListener(Play);
    }

    void OnDestroy()
    {
        BHStoreManager.nextEvent.RemoveListener(Play);
        BHStoreManager.buyEvent.RemoveListener(Play);
    }

    void Play()
    {
        int index = locations ? locations.ChooseIndex : 0;
        CustomInfoLevelLoader.LoadLevel(Levels.instance.level[index].map);
    }
}
