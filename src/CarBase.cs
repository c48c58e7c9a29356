/*
 * Holds one car's menu object, which Scenes sets to a prefab outside the scene.
 */
using System;
using UnityEngine;

[Serializable]
public class CarBase
{
	public GameObject menuCar;
}
