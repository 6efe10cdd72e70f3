/*
 * Holds panel references. EnablePanel hides every panel in missionPanel, and DeactivateAll hides
 * allMissionsPanel entries.
 */
using UnityEngine;

public class BHMissionSelectionPanel : MonoBehaviour
{
    public MissionPanel[] missionPanel;
    public GameObject[] allMissionsPanel;

    [System.Serializable]
    public class MissionPanel
    {
        public string name;
        public GameObject panel;
    }

    void EnablePanel()
    {
        for (int i = 0; i < missionPanel.Length; i++)
        {
            missionPanel[i].panel.SetActive(false);
        }
    }

    public void DeactivateAll()
    {
        for (int i = 0; i < missionPanel.Length; i++)
        {
            // The loop runs over missionPanel.Length while indexing allMissionsPanel, so
            // allMissionsPanel needs at least that many entries.
            allMissionsPanel[i].SetActive(false);
        }
    }
}
