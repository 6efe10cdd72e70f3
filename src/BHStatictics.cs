/*
 * Fills an animal catalogue once, in Start. An animal counts as collected when PlayerPrefsHelper
 * returns "taken" for its name key. A collected animal shows its localized name in upper case, its
 * description and its model. Otherwise both texts read "???" and the unlock object shows instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHStatictics : MonoBehaviour
{

    public Animals[] animals;

    [Header("Для тестирования")]
    public bool unlocjHeads;

    private void Start()
    {
        Setup();
    }

    void Setup()
    {
        for (int i = 0; i < animals.Length; i++)
        {
            // A missing key returns the default "", so an unrecorded animal is treated as not
            // collected.
            bool isTaken = PlayerPrefsHelper.GetString(animals[i].name, "") == "taken";
   
            animals[i].nameText.text = isTaken ? Localizator.GetString(animals[i].name).ToUpper() : "???";
            animals[i].discriptionText.text = isTaken ? Localizator.GetString(animals[i].discription) : "???";
            animals[i].animal.SetActive(isTaken);
            animals[i].unlock.SetActive(!isTaken);
        }
    }

    [System.Serializable]
    public class Animals
    {
        public string name;
        public string discription;
        public GameObject animal;
        public GameObject unlock;
        public Text nameText;
        public Text discriptionText;
    }
}
