/*
 * Runs the same pooled spawn cycle as the car controller, but for pedestrians on walkway lanes.
 * Update polls every half second, and its first poll starts CountAllLines, which joins lanes whose
 * ends lie within 20 units and hides every pooled person. Later polls hide people who have been
 * out six seconds and are no longer seen. They add one person through ArisePeople at most every
 * five seconds while below QuantityPeopleMax, and every three seconds they reset that cap from the
 * player's star level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficPeopleController : MonoBehaviour {

	/// <summary>
	/// Static cap shared by every instance; lowering it stops arrivals but leaves people already
	/// out.
	/// </summary>
	public static int QuantityPeopleMax = 5;

	public Transform PlayerTransform;
	public PlayerScript playerScr;
	public GameObject walkLineParent;
	public GameObject peopleListParentConteiner;

	[HideInInspector] RoadLineScript[] RoadLineScriptList;
	[HideInInspector] WalkinPersonScript[] PeopleScriptList;

	[HideInInspector] List<WalkinPersonScript> peopleForAriseList = new List<WalkinPersonScript>();
	List<WalkinPersonScript> currentPeopleList = new List<WalkinPersonScript>();
	List<WalkinPersonScript> currentPeopleForRemoveList = new List<WalkinPersonScript>();

	float timeWaitAfterArise = 6f;
	float timeBeforeNextArise = 4f;

	// Use this for initialization
	void Start () {
		// The first poll happens about 2.5 seconds after start.
		timeLastPoll = Time.time + 2f;
	}
	
	float timeLastPoll;
	float timeLastQuotaUpdate;
	float timeArise;

	// Update is called once per frame
	void Update () {
		if (timeLastPoll + 0.500f < Time.time)
		{
			// Stays null until CountAllLines ends, or permanently if the container has no
			// children, in which case the coroutine starts again every 2.5 seconds.
			if (PeopleScriptList==null) 
			{
				timeLastPoll = Time.time + 2f;
				StartCoroutine(CountAllLines());
			}
			else 
			{			
				// Reverse loop so RemoveAt keeps the indices still to be visited valid.
				for (int i = currentPeopleList.Count - 1; i >= 0; i--) 
				{
					if (currentPeopleList [i].timeArise + timeWaitAfterArise < Time.time) 
					{
						// A person goes when not in the visible-low-poly state, or when low poly
						// and outside the camera view.
						if ( (!currentPeopleList [i].isVisibleLowPoly) || ((!currentPeopleList [i].IsVisibleCarInCamera ()) && currentPeopleList [i].isNowLowPoly )) 
						{
							currentPeopleList [i].gameObject.SetActive (false);
							currentPeopleList [i].timeLastRemove = Time.time;
							currentPeopleList.RemoveAt (i);
						}
					}
				}

				// Example: with the cap at 5 and four people out, a fifth may arrive five seconds
				// after the previous arrival.
				if (currentPeopleList.Count < QuantityPeopleMax)
					if (timeArise + 1f + timeBeforeNextArise < Time.time) 
				{
					ArisePeople ();
				}
				

				if (timeLastQuotaUpdate + 3f < Time.time) 
				{
					// The cap is 5 normally, 2 at three or four stars, and 0 above four stars.
					if (PlayerScript._CurrentStar > 4){
						QuantityPeopleMax = 0;
					}
					else if (PlayerScript._CurrentStar > 2){
						QuantityPeopleMax = 2;
					}
					else{
						QuantityPeopleMax = 5;
					}

					timeLastQuotaUpdate = Time.time;
				}

				timeLastPoll = Time.time;
		}
		}
	}

	/// <summary>
	/// Uses the same lane linking as the car controller, with a 20-unit join distance; index 0 of
	/// each lane's transforms is the lane itself.
	/// </summary>
	public IEnumerator CountAllLines()
	{
		yield return new WaitForSeconds(0.5f);

		RoadLineScriptList = walkLineParent.GetComponentsInChildren<RoadLineScript>();

		int id = 1;
		foreach(RoadLineScript r1 in RoadLineScriptList)
		{
			r1._ID = id;
			id++;
			r1.finishRoadLineList.Clear();
			r1.startRoadLineList.Clear();

			Transform[] points1 = r1.GetComponentsInChildren<Transform>();
			Transform firstPoint1 = points1[1];
			Transform lastPoint1 = points1[points1.GetLength(0)-1];


			if (r1._IsMainRoad) {
				firstPoint1.gameObject.GetComponent<WayPointCarScript>().CrossRoadObject = r1;
			}

			foreach(RoadLineScript r2 in RoadLineScriptList)
				if ( (r1._DirectionMoving+r2._DirectionMoving!=1 && r1._DirectionMoving+r2._DirectionMoving!=5) || r1._DirectionMoving==r2._DirectionMoving)
				{

					Transform[] points2 = r2.GetComponentsInChildren<Transform>();
					Transform firstPoint2 = points2[1];
					Transform lastPoint2 = points2[points2.GetLength(0)-1];

					float d = Vector3.Distance(lastPoint1.position, firstPoint2.position); 
					if (d < 20f) {
						r1.finishRoadLineList.Add (r2);

						if (r1._IsMainRoad) {
							r2.pointList [0].gameObject.GetComponent<WayPointCarScript> ().CrossRoadObject = r1;
						}

					}
					d = Vector3.Distance(firstPoint1.position, lastPoint2.position); 
					if (d < 20f) {
						r1.startRoadLineList.Add (r2);

						if (r1._IsMainRoad) {
							r2.pointList [r2.pointList.GetLength (0) - 1].gameObject.GetComponent<WayPointCarScript> ().CrossRoadObject = r1;
						}
						
					}
				}
		}
		// Every pooled person starts inactive, with IDs from 1 and timeLastRemove set to now.
		int quantityPeopleInScene = peopleListParentConteiner.transform.childCount;
		if (quantityPeopleInScene > 0) {
			PeopleScriptList = new WalkinPersonScript[quantityPeopleInScene];

			for (int i = 0; i < quantityPeopleInScene; i++) {
				PeopleScriptList[i] = peopleListParentConteiner.transform.GetChild(i).gameObject.GetComponentInChildren<WalkinPersonScript>();
				PeopleScriptList[i].timeLastRemove = Time.time;
				PeopleScriptList[i]._ID = i+1;
				PeopleScriptList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same placement rules as AriseCar, using WalkinPersonScript.distanceStartVisibleMesh as the
	/// range and placing one random idle person.
	/// </summary>
	void ArisePeople()
	{
		peopleForAriseList.Clear();
		int quantityPeople = PeopleScriptList.GetLength(0);
		for (int i = 0; i < quantityPeople; i++) {
			if (!currentPeopleList.Contains(PeopleScriptList[i]) && !currentPeopleForRemoveList.Contains(PeopleScriptList[i]) ) {
				peopleForAriseList.Add(PeopleScriptList[i]);
			}
		}

		if (peopleForAriseList.Count > 0) {

			float nearestDistance = 1000f;
			float lineDistance = 0f;
			int nearestLineIndex = 0;

			int startLineIndex = -1;

			int quantityRoadLine = RoadLineScriptList.GetLength(0);

			bool isFromFinishPoint = true;
			if (Random.Range(0, 2) > 0)
				isFromFinishPoint = false;

			if (PlayerScript._IsCarControll) 
			{
				isFromFinishPoint = false;
				for (int i = 0; i < quantityRoadLine; i++) {
					if (!TrafficController.IsBehindPoint (RoadLineScriptList [i].pointList [0], PlayerTransform)) 
					{
						lineDistance = Vector3.Distance (RoadLineScriptList [i].pointList [0].position, PlayerTransform.position);

						if (lineDistance < nearestDistance) {
							nearestDistance = lineDistance;
							nearestLineIndex = i;
						}
					}
				}
			}
			else {
				for (int i = 0; i < quantityRoadLine; i++) {
					if (isFromFinishPoint) {
						lineDistance = Vector3.Distance (RoadLineScriptList [i].pointList [RoadLineScriptList [i].pointList.GetLength(0)-1].position, PlayerTransform.position);
					}
					else {
						lineDistance = Vector3.Distance (RoadLineScriptList [i].pointList [0].position, PlayerTransform.position);
					}

					if (lineDistance < nearestDistance) {
						nearestDistance = lineDistance;
						nearestLineIndex = i;
					}
				}
			}

			if (nearestDistance < WalkinPersonScript.distanceStartVisibleMesh) 
			{
					// When measuring to first points, the nearest lane is already in range, so a
					// predecessor start is always tried; when measuring to last points, that
					// lane's first point must also be in range.
					if (!isFromFinishPoint 
						|| (isFromFinishPoint 
							&& (WalkinPersonScript.distanceStartVisibleMesh >= Vector3.Distance(RoadLineScriptList[nearestLineIndex].pointList[0].position, PlayerTransform.position))))
						if (RoadLineScriptList[nearestLineIndex].startRoadLineList.Count > 0) 
					{
						int roadLineRandom = Random.Range(0, RoadLineScriptList[nearestLineIndex].startRoadLineList.Count);
						for (int i = 0; i < quantityRoadLine; i++) {
							if (RoadLineScriptList[nearestLineIndex].startRoadLineList[roadLineRandom].Equals(RoadLineScriptList[i]))	 {
								startLineIndex = i;
								break;
							}
						}
					}
			}

			// The integer Random.Range excludes its upper bound, so every idle person can be
			// picked.
			int pickedPersonIndex = Random.Range(0, peopleForAriseList.Count);
			if (startLineIndex < 0) {
				peopleForAriseList [pickedPersonIndex].SetCarOnRoadLine (RoadLineScriptList [nearestLineIndex], null);
			} else 
			{
				peopleForAriseList [pickedPersonIndex].SetCarOnRoadLine (RoadLineScriptList [startLineIndex], RoadLineScriptList [nearestLineIndex]);

			}

			// Both timestamps restart now, so the six-second hold in Update counts from this
			// arrival.
			peopleForAriseList [pickedPersonIndex].timeArise = Time.time;
			peopleForAriseList [pickedPersonIndex].timeLastInvisible = Time.time;

			currentPeopleList.Add (peopleForAriseList [pickedPersonIndex]);

			peopleForAriseList.Clear();
			timeArise = Time.time;
		}
	}
}
