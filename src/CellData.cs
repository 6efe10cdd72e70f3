/*
 * Serializable slot record; the defaults -1 and empty mean no item.
 */
using UnityEngine;
using System;

[Serializable]
public class CellData
{
    public string Id = "-1";
    public int curStack = -1;
    public bool empty = true;
}
