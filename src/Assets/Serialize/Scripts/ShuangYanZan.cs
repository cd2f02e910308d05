/*
 * Hero skill that sets an 8 delete delay and zero distance before base spawn setup.
 */
using UnityEngine;
using dradevan;

public class ShuangYanZan : HeroSkill {
	void OnSpawned()
	{
		fDeleteDelay = 8;
		fDistanceTotal = 0;
		base.OnSpawned();
	}
}
