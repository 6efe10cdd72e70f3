/*
 * Component with a private Dropdown field and a public Inspector-editable array of width and
 * height pairs.
 */
using UnityEngine.UI;
using UnityEngine;

public class ResalutionControlls : MonoBehaviour
{
    Dropdown resalutionDropdown;

    public ResalutionParametars[] resalutionParametars;

    [System.Serializable]
    public class ResalutionParametars
    {
        public int Width;
        public int Height;
    }
}
