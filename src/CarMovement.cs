using UnityEngine;

/// <summary>
/// Drives the car between WayPoints with its NavMeshAgent, starting at WayPoints[0].
/// </summary>
public class CarMovement : MonoBehaviour {
	 public Transform[] WayPoints;
	private int wayPointIndex=0;
	public bool moving;
	public NavMeshAgent mNavMeshAgent;
	private bool isNavMesh;
	// Use this for initialization
	void Start () {
	transform.position = WayPoints[0].position;
	}
	
	// Update is called once per frame
	void Update () {
		
		// On arrival the car heads to the next waypoint. After the last one is targeted, the index goes
		// back to 0, so the loop restarts at waypoint 1 and waypoint 0 is only the start spot.
		// With one waypoint the car never moves.
		if(moving == false && wayPointIndex<WayPoints.Length-1)
		{
			wayPointIndex++;
			moving = true;
			isNavMesh = true;
			GetComponent<NavMeshAgent>().destination = WayPoints[wayPointIndex].position;
			if(wayPointIndex >= WayPoints.Length-1)
			{
				wayPointIndex=0;
			}
		}
		if(isNavMesh == true)
		{
			if (!mNavMeshAgent.pathPending)
			{
				// Arrived means the path is computed, the car is within stopping distance, and it
				// has no path or has stopped.
				if (mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
				{
					if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
					{
						moving =  false;
					}
				}
			}
		}
	}
	void OnCollisionEnter(Collision col)
	{
		
		if(col.gameObject.tag == "Player")
		{
			// Once the player hits the car, the agent stays off and moving stays true, so the car
			// never picks a new waypoint.
			isNavMesh = false;
			GetComponent<NavMeshAgent>().enabled = false;
			
		}
			
	}
}
