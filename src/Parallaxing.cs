/*
 * Each frame, shifts every background along x against the camera's horizontal motion, scales that
 * shift by the background's depth, and eases it toward the new spot.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour {
	public Transform[] backgrounds;     
	public float[] parallaxScales;      
	public float smoothing = 1f;        

	private Transform cam;             
	private Vector3 previousCamPos;     

	void Awake (){
		cam = Camera.main.transform;
	}

	void Start () {
		previousCamPos = cam.position;
		// Replaces any inspector-set scales with the negated z, so a background at z = -2 moves 2
		// units per unit of camera travel.
		parallaxScales = new float[backgrounds.Length];
		for(int i = 0; i < backgrounds.Length; i++){
			parallaxScales[i] = backgrounds[i].position.z*-1;
		}
	}

	void Update () {
		for (int i = 0; i < backgrounds.Length; i++) {
			float parallax = (previousCamPos.x - cam.position.x) * parallaxScales [i];
		
			float backgroundTargetPosX = backgrounds [i].position.x+ parallax;
		
			Vector3 backgroundTargetPos = new Vector3 (backgroundTargetPosX,backgrounds[i].position.y, backgrounds[i].position.z);
		
			backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
		}
		previousCamPos = cam.position;
	}
}
