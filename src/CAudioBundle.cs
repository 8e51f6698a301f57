/*
 * Holds a set of AudioSource components assigned from outside; it has no behaviour.
 */
using UnityEngine;

public class CAudioBundle : MonoBehaviour
{
	public AudioSource[] mArray;
}
