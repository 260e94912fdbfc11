/*
 * Names the Unity layer indices used for collision as static integers, passed to calls such as
 * MoveToLayer.
 */
using UnityEngine;

public class CollisionLayerManager
{
	public static int Default = 0;//Default layer
	
	/// <summary>
	/// Indices 1 to 7 have no names here; Unity reserves its built-in layers in that range.
	/// </summary>
	public static int FallingEnemies = 8;
	public static int FallThroughPlatforms = 9;

	public static int JumpingPlayer = 10;
	public static int EnemyBlockers = 11;
	public static int Enemies = 12;
	public static int Player = 13;
	public static int Companions = 14;
	public static int JumpingComp = 15;
	public static int TriggerAreas = 16;
	public static int DamagedPlayer = 17;
	public static int illumBG = 18;
	public static int FloatingObjects = 19;
	public static int InactivePlayerBlockers = 20;
	public static int ActivePlayerBlockers = 21;

	public static int NoCollision = 22;
}
