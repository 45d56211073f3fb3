/*
 * Attaches a single integer sight value to a GameObject, without behaviour.
 */
using UnityEngine;

public class Revealer : MonoBehaviour
{
    public int sight;
}
