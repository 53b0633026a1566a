/*
 * Declares shared game enums: purchase kinds, task categories and task types with explicit integer
 * values, and the result codes returned when a weapon's conditions are checked.
 */
using LitJson;

public enum PayType
{
	czLB,
	cjDJLB,
	rmb6Gold,
	rmb10Gold,
	rmb15Gold,
	rmb30Gold,
	rmb6Energy,
	rmb10Energy,
	rmb15Energy,
	rmb30Energy,
	thGold,
	thSilver,
	energyLB
}
public enum TaskKind{
	online=1,
	daily=2,
	achieve =3,
}
public enum TaskType
{
	crosscopy= 1,
	endless =2,
	specsingle =3,
	collectweapon = 4,
	useprop =5,
	online=6,
	killenemy = 7,
	weapongrow = 8,
	getprop = 9,
}
public enum WeaponConditionCheck
{
    coin=0,
    energy=1,
    makecard=2,
    frag=3,
    breakcard=4,
    havenot=5,
    already=6,
    other=7,
	notfullstar=8,
	success=9
}
