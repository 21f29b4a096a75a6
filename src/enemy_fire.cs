/*
 * Each frame, re-evaluates the enemy's state from its distance to the player and then runs that
 * state's behaviour. While attacking, the enemy turns toward the player and spawns a fireball at
 * the hand, limited by fireRate.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_fire : MonoBehaviour
{
	public float attackDistance;
	
	private EnemyAIstatus status;
	
	public Transform hand;
	
	public Transform player;
	
	public GameObject fireball;
	
	public float fireRate;
	
	private float nextFire;
	
	public CharacterController controller;
	
	public enemy_fire ()
	{
		this.attackDistance = 0.1f;
		this.status = EnemyAIstatus.Idle;
		this.fireRate = 1.5f;
	}
	
	public virtual void Awake ()
	{
		this.controller = (CharacterController)base.GetComponent(typeof(CharacterController));
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		this.CheckStatus();
		switch (this.status)
		{
			case EnemyAIstatus.Idle:
			{
				this.Idle();
				break;
			}
			
			case EnemyAIstatus.Attack:
			{
				this.Attack();
				break;
			}
		}
	}
	
	public virtual void CheckStatus ()
	{
		float distance = (this.player.position - this.transform.position).magnitude;
		// At exactly attackDistance neither branch runs, so the previous state is kept.
		if (distance < this.attackDistance)
		{
			this.status = EnemyAIstatus.Attack;
		}
		else if (distance > this.attackDistance)
		{
			this.status = EnemyAIstatus.Idle;
		}
	}
	
	public virtual void Attack ()
	{
		this.transform.LookAt(this.player.transform);
		if (Time.time > this.nextFire)
		{
			// nextFire starts at 0. With fireRate 1.5, a shot at time 2.0 blocks the next one
			// until after 3.5.
			this.nextFire = Time.time + this.fireRate;
			UnityEngine.Object.Instantiate(this.fireball, this.hand.position, this.hand.rotation);
		}
	}
	
	public virtual void Idle ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
