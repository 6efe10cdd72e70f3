/*
 * Component with a private Dropdown field and a public, Inspector-editable string array.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityControlls : MonoBehaviour
{
    Dropdown qualityDropdown;

    public string[] qualityParametars;
}
