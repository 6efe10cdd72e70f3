/*
 * Adds coin and experience rewards sent through BHEventAggregator to running totals and shows each
 * reward on its label with a position tween. Once win is true, it also fades the back image toward
 * opaque white.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHTutorialLevelLogic : MonoBehaviour
{
    [System.Serializable]
    public class Coins
    {
        public int coins;
        public TweenPosition CoinsAnim;
        public Text CoinLabel;
    }
    [System.Serializable]
    public class Experience
    {
        public int experience;
        public TweenPosition ExperienceAnim;
        public Text ExpLabel;
    }
    public GameObject tutorialObj;
    Color fullAlpha = new Color(1, 1, 1, 1);
    public Image back;
    bool win;

    public Coins coin;
    public Experience experience;
    public Levels level;
    void Awake()
    {
        // Subscribing in Awake means rewards sent before Start are still counted; OnDestroy
        // removes both.
        BHEventAggregator.exp.AddListener(Exp);
        BHEventAggregator.coin.AddListener(Coin);
    }

    void OnDestroy()
    {
        BHEventAggregator.exp.RemoveListener(Exp);
        BHEventAggregator.coin.RemoveListener(Coin);
    }

    void Start()
    {
        if (level == null)
        {
            if (GameObject.Find("Levels") == null)
            {
                CDebug.LogError("I can not find the level controller");
                // Without a Levels object the method stops here and level stays null.
                return;
            }
            else
            {
                level = GameObject.Find("Levels").GetComponent<Levels>();
            }
        }
    }

    void Update()
    {
        if (win)
        {
            if (back.color != fullAlpha)
            {
                // Each frame closes 1% of the remaining gap, so the fade slows as it nears white.
                back.color = Color.Lerp(back.color, fullAlpha, 0.01f);
            }
        }
    }


    public void Coin(int value)
    {
        coin.coins += value;
        // The label shows only the latest reward, so 5 gives "5!", while coins keeps the sum.
        coin.CoinLabel.text = value + "!";
        coin.CoinsAnim.PlayForward();
    }

    public void Exp(int value)
    {
        // Experience labels carry a plus sign: 5 gives "+5!".
        experience.ExpLabel.text = "+" + value + "!";
        experience.experience += value;
        experience.ExperienceAnim.PlayForward();
    }
}
