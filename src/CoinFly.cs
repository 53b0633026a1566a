/*
 * Moves a coin sprite from a world-space point to a UI target over one second, then destroys it.
 */
using UnityEngine;

public class CoinFly : MonoBehaviour
{

	public  void SetAnaPath(Transform a, Transform b){
		// An existing TweenPosition is reused rather than stacked.
		TweenPosition item = gameObject.GetComponent<TweenPosition> ();
		if (item == null) {
			item = gameObject.AddComponent<TweenPosition> ();
		}
		item.from = glFuncion.WorldToUI(a.position);
		item.to = b.position;
		item.worldSpace = true;
		item.duration = 1.0f;
		// When the tween ends, FinishTween sets gl.bBeKill and destroys this coin.
		EventDelegate.Add (item.onFinished, FinishTween);
		item.PlayForward ();
	}

	void FinishTween(){
		gl.bBeKill = true;
		Destroy (gameObject);
	}

	float GetDisFromCamera(Transform a){
		float dis = Vector3.Distance (Camera.main.transform.position, a.position);
		float arced = Camera.main.fieldOfView / 2.0f * Mathf.PI / 180;
		return dis * Mathf.Cos (arced);
	}
}
