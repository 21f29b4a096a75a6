/*
 * The two states an enemy script switches between based on player distance.
 */
using System;

[Serializable]
public enum EnemyAIstatus
{
	Idle,
	Attack,
}
