/*
 * Attaches an empty component that adds no behavior to its GameObject.
 */
using UnityEngine;

public class CFever_x : MonoBehaviour
{
}
