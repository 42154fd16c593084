/*
 * Walks a character along a spline to the tile of the chosen day. UpdateDestination maps gotoDay
 * to a spline parameter: 0 for day 0, stop1 to stop14 for days 1 to 14. Every 0.02 s, Move finds
 * the spline parameter nearest the current position and sets the SplineAnimator speed toward the
 * destination. Footstep, once called, keeps playing random step clips, and LateUpdate clears all
 * rotation.
 */
using UnityEngine;
using System.Collections;

public class Omino : MonoBehaviour {

	float param;
	
	public float destination;
	public Spline PathSpline;

	SplineAnimator SA;
	int tempGoToDay = 1;
	public int gotoDay = 1;
	AudioClip footStep1, footStep2, footStep3, footStep4;
	ArrayList clipList = new ArrayList();

//We need to do it here cause the SplineAnimator alters the parameters by itself
	float stop1 = 0.045f;
	float stop2 = 0.12f;
	float stop3 = 0.197f;
	float stop4 = 0.265f;
	float stop5 = 0.307f;
	float stop6 = 0.405f;
	float stop7 = 0.455f;
	float stop8 = 0.545f;
	float stop9 = 0.585f;
	float stop10 = 0.665f;
	float stop11 = 0.745f;
	float stop12 = 0.832f;
	float stop13 = 0.89f;
	float stop14 = 0.97f;
	
	void Awake() {
		footStep1 = (AudioClip)Resources.Load("Sounds/footstep_01");
		footStep2 = (AudioClip)Resources.Load("Sounds/footstep_02");
		footStep3 = (AudioClip)Resources.Load("Sounds/footstep_03");
		footStep4 = (AudioClip)Resources.Load("Sounds/footstep_04");
		clipList.Add(footStep1);
		clipList.Add(footStep2);
		clipList.Add(footStep3);
		clipList.Add(footStep4);
		SA = GetComponent<SplineAnimator>();
		InvokeRepeating("Move",0.01f,0.02f);
	}

	public void UpdateDestination () {
		Mathf.Clamp(gotoDay,0,14);
		// A gotoDay outside 0 to 14 falls to default and leaves destination unchanged.
		switch (gotoDay) {
			case 0:
				destination = 0.000f;
				break;

			case 1:
				destination = stop1;
				break;
			
			case 2:
				destination = stop2;
				break;
				
			case 3:
				destination = stop3;
				break;
				
			case 4:
				destination = stop4;
				break;
				
			case 5:
				destination = stop5;
				break;
				
			case 6:
				destination = stop6;
				break;
				
			case 7:
				destination = stop7;
				break;
				
			case 8:
				destination = stop8;
				break;
				
			case 9:
				destination = stop9;
				break;
				
			case 10:
				destination = stop10;
				break;
				
			case 11:
				destination = stop11;
				break;
				
			case 12:
				destination = stop12;
				break;
				
			case 13:
				destination = stop13;
				break;
				
			case 14:
				destination = stop14;
				break;			
				
			default:
				break;
		}
	}

	void Move () {
		// Searches spline parameters 0 to 1 for the point nearest the current position.
		param = PathSpline.GetClosestPointParam (transform.position, 1, 0.000f, 1f, 0.012f);
		// A band of plus or minus 0.001 around the destination counts as arrived, so the speed
		// drops to zero there.
		if(param > destination-0.001f && param < destination+0.001f) {
			SA.speed = 0f;
		}
		else if(param > destination) {
			// Speed is 0.04 plus an eighth of the remaining distance, negative to walk back. At
			// param 0.5 heading to 0.12 it is -(0.04 + 0.0475) = -0.0875.
			SA.speed = -(0.04f+((param-destination)/8f));
		}
		else {
			SA.speed = (0.04f+((destination-param)/8f));
		}
	}

	public void Footstep() {
		// Picks one of the four clips, since the integer Random.Range excludes Count, then sets a
		// pitch between 0.8 and 1.2. Invoke repeats this every 0.3 s with no stop.
		audio.PlayOneShot((AudioClip)clipList[Random.Range(0,clipList.Count)]);
		audio.pitch = Random.Range(0.8f,1.2f);
		Invoke("Footstep",0.3f);
	}
	
	void LateUpdate() {
		// Runs after Update, so the figure ends each frame with zero rotation whatever turned it.
		transform.eulerAngles = new Vector3(0f,0f,0f);
	}
}
