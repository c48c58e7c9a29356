/*
 * One world's name, picture, unlock star count and two state flags.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldBase
{
	public string worldName;
	public Sprite imageWorld;
	public int starsToUnlock;
	public bool IsAvailable;
	public bool IsLocked;
}
