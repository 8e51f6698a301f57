/*
 * Serializable plain data holding one hero's ID and its level.
 */
using UnityEngine;

[System.Serializable]
public class CHero
{
	public int mID;
	public int mLevel;
}
