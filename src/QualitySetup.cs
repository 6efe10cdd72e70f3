/*
 * An empty plain class, not a MonoBehaviour, with no members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QualitySetup
{
}
