/*
 * Spawns and retires cars from a fixed pool near the player, and Update polls for this every half
 * second. The first poll starts CountAllLines, which links road lanes whose ends lie within 25
 * units and deactivates every pooled car; Update waits for it to fill CarScriptList. After that,
 * each poll hides cars that have been out six seconds and are no longer seen. It adds one car
 * through AriseCar when fewer than the quota are out and five seconds have passed since the last
 * one. Every three seconds it recomputes the quota from the number of active pedestrians and the
 * player's star level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficController : MonoBehaviour {

	/// <summary>
	/// Static car quota shared by every instance and rewritten every three seconds; setting it to 0
	/// stops new cars but leaves those already out.
	/// </summary>
	public static int QuantityCars = 1;

	public Transform PlayerTransform;
	public PlayerScript playerScr;
	public GameObject roadLineParent;
	public GameObject carListParentConteiner;
	public GameObject peopleListParentConteiner;

	[HideInInspector] RoadLineScript[] RoadLineScriptList;
	[HideInInspector] CarScript[] CarScriptList;
	WalkinPersonScript[] PeopleScriptList;

	/// <summary>
	/// Scratch list rebuilt on every AriseCar call from pooled cars that are not currently out.
	/// </summary>
	[HideInInspector] List<CarScript> carForAriseList = new List<CarScript>();
	List<CarScript> currentCarList = new List<CarScript>();
	List<CarScript> currentCarForRemoveList = new List<CarScript>();

	/// <summary>
	/// A car stays out at least this many seconds before it may be hidden.
	/// </summary>
	float timeWaitAfterArise = 6f;
	/// <summary>
	/// With the extra second added in Update, new cars come at most once every five seconds.
	/// </summary>
	float timeBeforeNextArise = 4f;
	/// <summary>
	/// Count of active pedestrians not in low-poly state, recounted every three seconds and used to
	/// set the car quota.
	/// </summary>
	public static int QuantityPeopleLaunched = 0;


	// Use this for initialization
	void Start () {
		// Delays the first poll, so with the half-second gap Update first acts about 2.5 seconds
		// after start.
		timeLastPoll = Time.time + 2f;
	}
	
	float timeLastPoll;
	float timeLastQuotaUpdate;
	float timeArise;

	// Update is called once per frame
	void Update () {
		if (timeLastPoll + 0.500f < Time.time)
		{
			// Stays null until CountAllLines finishes, and the time pushed two seconds ahead keeps
			// the next frames from starting another coroutine; if the car container has no
			// children it stays null and the coroutine is started again every 2.5 seconds.
			if (CarScriptList==null) 
			{
				timeLastPoll = Time.time + 2f;
				StartCoroutine(CountAllLines());
			}
			else 
			{
			// Walks backwards so RemoveAt does not shift entries still to be checked.
			for (int i = currentCarList.Count - 1; i >= 0; i--) 
			{
				if (currentCarList [i].timeArise + timeWaitAfterArise < Time.time) 
				{
					// A car goes when it is not in its visible-low-poly state, or when it is low
					// poly and outside the camera view.
					if (!currentCarList [i].isVisibleLowPoly || (!currentCarList [i].IsVisibleCarInCamera () && currentCarList [i].isNowLowPoly)) 
					{
						currentCarList [i].gameObject.SetActive (false);
						currentCarList [i].timeLastRemove = Time.time;
						currentCarList [i].SetInActive ();

						currentCarList.RemoveAt (i);
					}
				}
			}

			// Example: if the last car arrived at 10 s, the next may come once Time.time passes 15
			// s, as long as fewer than QuantityCars are out.
			if (currentCarList.Count < QuantityCars)
			if (timeArise + 1f + timeBeforeNextArise < Time.time) 
			{
				AriseCar ();
			}


			if (timeLastQuotaUpdate + 3f < Time.time) 
			{
				// Only active pedestrians are found, because GetComponentsInChildren skips
				// inactive children by default.
				PeopleScriptList = peopleListParentConteiner.GetComponentsInChildren<WalkinPersonScript>();
				if (PeopleScriptList != null) {

					QuantityPeopleLaunched = 0;
					for (int i=0; i<PeopleScriptList.GetLength(0); i++) 
					{
						if (!PeopleScriptList [i].isNowLowPoly)
							QuantityPeopleLaunched++;
					}
				}
					

				// More pedestrians means fewer cars: none gives 3, one or two give 2, and three or
				// more give 1.
				if (QuantityPeopleLaunched == 0)
					QuantityCars = 3;
				else if (QuantityPeopleLaunched < 3)
					QuantityCars = 2;
				else if (QuantityPeopleLaunched < 4)
					QuantityCars = 1;
				else
					QuantityCars = 1;
				
				// Star level overrides the pedestrian count: above 4 allows no new cars, and 3 or
				// 4 allows one.
				if (PlayerScript._CurrentStar > 4){
					QuantityCars = 0;
				}
				else if (PlayerScript._CurrentStar > 2){
					QuantityCars = 1;
				}

				timeLastQuotaUpdate = Time.time;
			}

			timeLastPoll = Time.time;
			}
		}
	}

	/// <summary>
	/// Numbers lanes from 1, then links r2 as a successor of r1 when r1's last point is within 25
	/// units of r2's first, and as a predecessor when r1's first point is within 25 units of r2's
	/// last; main-road lanes also set themselves as CrossRoadObject on the touching waypoints.
	/// </summary>
	public IEnumerator CountAllLines()
	{
		yield return new WaitForSeconds(0.5f);

		RoadLineScriptList = roadLineParent.GetComponentsInChildren<RoadLineScript>();

		int id = 1;
		foreach(RoadLineScript r1 in RoadLineScriptList)
		{
			r1._ID = id;
			id++;
			r1.finishRoadLineList.Clear();
			r1.startRoadLineList.Clear();

			// Index 0 is the lane's own transform, so the first waypoint is index 1 and each lane
			// needs at least one child point.
			Transform[] points1 = r1.GetComponentsInChildren<Transform>();
			Transform firstPoint1 = points1[1];
			Transform lastPoint1 = points1[points1.GetLength(0)-1];


			if (r1._IsMainRoad) {
				firstPoint1.gameObject.GetComponent<WayPointCarScript>().CrossRoadObject = r1;
			}

			// Pairs whose _DirectionMoving values sum to 1 or 5 are skipped unless they are equal
			// (for example 0 and 1 are skipped, 2 and 2 pass); r2 also runs over r1 itself.
			foreach(RoadLineScript r2 in RoadLineScriptList)
				if ( (r1._DirectionMoving+r2._DirectionMoving!=1 && r1._DirectionMoving+r2._DirectionMoving!=5) || r1._DirectionMoving==r2._DirectionMoving)
				{

					Transform[] points2 = r2.GetComponentsInChildren<Transform>();
					Transform firstPoint2 = points2[1];
					Transform lastPoint2 = points2[points2.GetLength(0)-1];

					float d = Vector3.Distance(lastPoint1.position, firstPoint2.position); 
					if (d < 25f) {
						r1.finishRoadLineList.Add (r2);

						if (r1._IsMainRoad) {
							r2.pointList[0].gameObject.GetComponent<WayPointCarScript>().CrossRoadObject = r1;
						}
					}

					d = Vector3.Distance(firstPoint1.position, lastPoint2.position); 
					if (d < 25f) {
						r1.startRoadLineList.Add (r2);

						if (r1._IsMainRoad) {
							r2.pointList[r2.pointList.GetLength(0)-1].gameObject.GetComponent<WayPointCarScript>().CrossRoadObject = r1;
						}
					}
				}

		}
		// All pooled cars start inactive, with IDs from 1 and timeLastRemove set to now.
		int quantityCarsInScene = carListParentConteiner.transform.childCount;
		if (quantityCarsInScene > 0) {
			CarScriptList = new CarScript[quantityCarsInScene];

			for (int i = 0; i < quantityCarsInScene; i++) {
				CarScriptList[i] = carListParentConteiner.transform.GetChild(i).gameObject.GetComponentInChildren<CarScript>();
				CarScriptList[i].timeLastRemove = Time.time;
				CarScriptList[i]._ID = i+1;
				CarScriptList[i].gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// When the player drives, picks the nearest lane whose first point is not behind the player;
	/// otherwise a coin flip decides whether distances are measured to first or last points. If
	/// that lane is within the visible-mesh distance and has predecessors, the car starts on a
	/// random predecessor; otherwise it starts on the nearest lane itself.
	/// </summary>
	void AriseCar()
	{
		carForAriseList.Clear();
		int quantityCar = CarScriptList.GetLength(0);
		for (int i = 0; i < quantityCar; i++) {
			if (!currentCarList.Contains(CarScriptList[i]) && !currentCarForRemoveList.Contains(CarScriptList[i]) ) {
				carForAriseList.Add(CarScriptList[i]);
			}
		}

		if (carForAriseList.Count > 0) {

			// If no lane beats 1000 units, index 0 is used and no predecessor start is tried.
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
						if (!IsBehindPoint (RoadLineScriptList [i].pointList [0], PlayerTransform)) 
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

			if (nearestDistance < CarScript.distanceStartVisibleMesh) 
			{
					if ((!isFromFinishPoint
							&& (CarScript.distanceStartVisibleMesh >= Vector3.Distance(RoadLineScriptList[nearestLineIndex].pointList[0].position, PlayerTransform.position)))
						|| (isFromFinishPoint 
							&& (CarScript.distanceStartVisibleMesh >= Vector3.Distance(RoadLineScriptList[nearestLineIndex].pointList[0].position, PlayerTransform.position))))
						if (RoadLineScriptList[nearestLineIndex].startRoadLineList.Count > 0) 
					{
						int roadLineRandom = Random.Range(0, RoadLineScriptList[nearestLineIndex].startRoadLineList.Count);
						for (int i = 0; i < quantityRoadLine; i++) {
							// Turns the chosen predecessor into its index in RoadLineScriptList.
							if (RoadLineScriptList[nearestLineIndex].startRoadLineList[roadLineRandom].Equals(RoadLineScriptList[i]))	 {
								startLineIndex = i;
								break;
							}
						}
					}
			}

			// The integer Random.Range excludes its upper bound, so every idle car can be picked.
			int pickedCarIndex = Random.Range(0, carForAriseList.Count);
			if (startLineIndex < 0) {
				carForAriseList [pickedCarIndex].SetCarOnRoadLine (RoadLineScriptList [nearestLineIndex], null);
			} else 
			{
				carForAriseList [pickedCarIndex].SetCarOnRoadLine (RoadLineScriptList [startLineIndex], RoadLineScriptList [nearestLineIndex]);

			}

			// Both timestamps restart now, so the six-second hold in Update counts from this
			// arrival.
			carForAriseList [pickedCarIndex].timeArise = Time.time;
			carForAriseList [pickedCarIndex].timeLastInvisible = Time.time;


			currentCarList.Add (carForAriseList [pickedCarIndex]);

			carForAriseList.Clear();
			timeArise = Time.time;
		}
	}



	/// <summary>
	/// Returns true when the point lies behind the plane through the player, perpendicular to its
	/// forward axis. Example: forward (0,0,1), player at the origin and point at (3,0,-2) give a
	/// dot product of -2, so the point is behind. A point exactly level with the player counts as
	/// in front.
	/// </summary>
	public static bool IsBehindPoint (Transform point, Transform player)
	{
		Vector3 fwd = player.TransformDirection(Vector3.forward);
		Vector3 toOther = point.position - player.position;

		if (Vector3.Dot(fwd, toOther) < 0)
		{
			return true;
		}
		return false;
	}

}
