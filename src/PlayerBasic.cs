/*
 * Player component in which Shoot hands firing to the GunManager field and ProductSkill switches
 * on skill numbers 1 to 3.
 */
using UnityEngine;

public class PlayerBasic : MonoBehaviour
{

	Vector3[] drapPostion;
	GunManager myGunManager;



	void Shoot(){
		myGunManager.shoot();
	}
	public void RepickBullet(){
	}
	public void RepickBulletCallBack(){
	}
	void Hit(){

	}
	void Dead(){

	}
	void Move(){

	}
	void ProductSkill(int skill){
		switch (skill)
		{
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}
}
