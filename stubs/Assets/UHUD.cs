// Stand-in for the UHUD asset's bl_Hud: a world marker with an icon and an arrow icon that Show and Hide switch.
using UnityEngine;

public class bl_Hud : MonoBehaviour
{
    [System.Serializable]
    public class HudArrow
    {
        public Texture2D ArrowIcon;
    }

    [System.Serializable]
    public class HudContent
    {
        public Texture2D m_Icon;
        public bool m_Hide;
        public HudArrow Arrow = new HudArrow();
    }

    public HudContent HudInfo = new HudContent();

    public void Show() => HudInfo.m_Hide = false;
    public void Hide() => HudInfo.m_Hide = true;
}
