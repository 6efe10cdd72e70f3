/*
 * Holds two public flags, spawn and move; its Unity callbacks do nothing.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public bool spawn;
    public bool move;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
