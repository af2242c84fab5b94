/*
 * Virus base that each frame, through ExtraUpdate, measures the distance from EnemyTransform to
 * itself and calls EnemyInRange once, the first time it drops below enemyRange; subclasses set
 * EnemyTransform in SetEnemyTransform during Awake.
 */
using UnityEngine;

public class EnemyRangeVirus : VirusBase
{
	public float enemyRange;
	protected Transform EnemyTransform;
	protected bool enemyLocked =false;
	
	public override void ExtraUpdate()
	{
		base.ExtraUpdate();
		CheckEnemyRange();
	}
	
	public override void DoAwakeInitialization()
	{
		base.DoAwakeInitialization();
		SetEnemyTransform();
	}
	
	public virtual void SetEnemyTransform()
	{
		
	}
	
	public virtual void CheckEnemyRange()
	{
		if(EnemyTransform != null && !enemyLocked){
			float dis = Vector3.Distance(EnemyTransform.position,m_CashedTransform.position);
			if(dis < enemyRange)
			{
				enemyLocked =true;
				EnemyInRange();
			}
		}
	}
	
	public virtual void EnemyInRange()
	{
		
	}

}
