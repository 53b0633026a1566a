using UnityEngine;

public class TaskBottomSpec : MonoBehaviour
{		
	float curPix = 0;
	Renderer myMaterial;
	
	float minPix = 0;
	float maxPix = 0;
	float Speed = 0;
	bool isLeft;
	
	void Update()
	{
		PlayMadeSpec();
	}

/// <summary>
/// 显示光特效
/// </summary>
/// <param name="isShow">If set to <c>true</c> is show.</param>
/// <param name="minpix">Minpix.</param>
/// <param name="maxpix">Maxpix.</param>
/// <param name="speed">Speed.</param>
/// <param name="islefttoright">If set to <c>true</c> islefttoright.</param>
	public void ShowSpec(bool isShow,float minpix=-1,float maxpix=1,float speed=0.01f,bool islefttoright = true){
		this.gameObject.SetActive(isShow);
		minPix = minpix;
		maxPix = maxpix;
		Speed = speed;
		isLeft = islefttoright;
		// Fetched here, so the effect does not move until ShowSpec has been called.
		myMaterial = transform.GetComponent<Renderer>();
		// Starts at the edge the light moves away from.
		curPix = isLeft ? minPix : maxPix;
	}

	void PlayMadeSpec(){
		// Wraps to the opposite edge once past either bound, so the mask offset cycles between
		// minPix and maxPix at Speed per frame.
		if(curPix>maxPix){
			curPix = minPix;
		}
		if(curPix<minPix){
			curPix = maxPix;
		}
		if(isLeft){
			curPix += Speed;
		}else{
			curPix -= Speed;
		}
		if(myMaterial!=null){
			// Reading materials gives instance copies, so the offset changes only this renderer.
			Material mat = myMaterial.materials[0];
			mat.SetTextureOffset("_Mask",new Vector2(curPix,0));
		
		}

	}


}
