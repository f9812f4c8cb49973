/*
 * Shows a full-screen banner, then loads scene index 1 once bannerTime seconds have passed.
 */
using UnityEngine;

public class PreLoader : MonoBehaviour {
	float timer;
	public GUITexture banner;
	public float bannerTime=0.5f;
	
	void Awake() {
		// Extends one pixel past each screen edge.
		banner.pixelInset=new Rect(-1,-1,Screen.width+2,Screen.height+2);
		timer=0;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		if(timer>bannerTime){
			Application.LoadLevel(1);
		}
	}
}
