/*
 * One group's name plus the names of the groups it excludes or includes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DataCollisionGroup
{
	public string name;
	public string[] excludes;
	public string[] includes;
}
