using UnityEngine;

/// <summary>
/// Landing on the ground kills the drop with no item given.
/// </summary>
public class ParachuteTigger : MonoBehaviour {

    ShootInfo shootinfo = new ShootInfo();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {

          if (other.tag == "Ground")
          {
              shootinfo .hurt = 1000;
              shootinfo .hurtType = 4;
              shootinfo .mKind = ATKKind.TreatMonster;   // not a kill, as a hostage's or an animal's escape
              // Must be set before OnHit, because OnHit reads it to decide whether an item is
              // given.
              transform.root.GetComponent<AIParachute>().RandomDropProp = false;
              transform.root.SendMessage("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
          }
    }

}
