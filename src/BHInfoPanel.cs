/*
 * Fades an info panel in and out and keeps a localized hint label current. Showing, hiding and the
 * back buttons only flip showPanel, and Update moves the panel's alpha toward it on each frame.
 * The hint is translated again on Start and whenever BHGameSetting.ThisChanged fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHInfoPanel : MonoBehaviour
{
    [Header("Cap")]
    public Image cap;
    public Sprite[] caps;
    public Text capTitle;

    [Header("Hint")]
    public Text hintText;
    string hint;

    public CanvasGroup infoPanel;
    bool showPanel;

    public Button[] backButton;

    private void Awake()
    {
        // Subscribed to a static event; OnDestroy removes the handler.
        BHGameSetting.ThisChanged += UpdateInfo;

        // Every back button hides the panel.
        for (int i = 0; i < backButton.Length; i++)
        {
            backButton[i].onClick.AddListener(HideInfoPanel);
        }
    }

    void Start()
    {
        UpdateInfo();

    }

    void Update()
    {
        if (showPanel)
        {
            if (infoPanel.alpha < 1)
            {
                // Alpha moves 0.1 per frame, so a full fade takes ten frames.
                infoPanel.alpha = Mathf.MoveTowards(infoPanel.alpha, 1, 0.1f);
            }

            if (!infoPanel.gameObject.activeSelf)
            {
                infoPanel.gameObject.SetActive(true);

            }
        }
        else
        {
            if (infoPanel.alpha > 0)
            {
                infoPanel.alpha = Mathf.MoveTowards(infoPanel.alpha, 0, 0.1f);
            }

            // The object is deactivated only after the fade-out reaches exactly 0, which
            // MoveTowards does land on.
            if (infoPanel.alpha == 0 && infoPanel.gameObject.activeSelf)
            {
                infoPanel.gameObject.SetActive(false);
            }
        }

        Cap();
    }

    private void OnDestroy()
    {
        BHGameSetting.ThisChanged -= UpdateInfo;
    }

    void UpdateInfo()
    {
        Hint();
    }

    void Hint()
    {
        if (hintText)
        {
            // The label's own text is the hint's key, kept before the first lookup replaces it.
            if (hint == null)
                hint = hintText.text;
            hintText.text = Localizator.GetString(hint);
        }
    }

    void Cap()
    {
    }


    public void ShowInfoPanel()
    {
        showPanel = true;
    }

    public void HideInfoPanel()
    {
        showPanel = false;
    }
}
