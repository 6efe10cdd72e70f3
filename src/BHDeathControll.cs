/*
 * Handles the player's death once. OnDeath sets death, turns off each listed script and hides each
 * listed CanvasGroup. After that, Update forces those groups back to alpha zero every frame, so
 * nothing can fade them back in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHDeathControll : MonoBehaviour
{
    public static BHDeathControll instance;
    public bool death;
    public GameObject fpsCamera;
    public GameObject player;
    public MonoBehaviour[] scripts;
    public CanvasGroup[] EnableInterface;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }
    void Update()
    {
        if (death)
        {
            for (int i = 0; i < EnableInterface.Length; i++)
            {
                if (EnableInterface[i].alpha != 0)
                {
                    EnableInterface[i].alpha = 0;
                }
            }
        }
    }
    public void OnDeath()
    {
        // The death flag makes later calls do nothing.
        if (!death)
        {
            death = true;

            for (int i = 0; i < scripts.Length; i++)
            {
                scripts[i].enabled = false;
            }
            for (int i = 0; i < EnableInterface.Length; i++)
            {
                EnableInterface[i].alpha = 0;
            }
        }
    }
}
