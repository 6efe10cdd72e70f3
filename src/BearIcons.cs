/*
 * Holds a map Image and sprites for it; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BearIcons : MonoBehaviour
{
    [Header("CapMap")]
    public Image capMap;
    public Sprite[] capMaps;
        
    void Start()
    {
        
    }   
}
