using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class CarAI : MonoBehaviour
{
    // Destination
    public Vector3 Target;
    public bool GoingToCarPark;
    // Sets list to be =   every object taged with "ParkingSpace"
    private GameObject[] ParkingSpaces;
    // End target
    private Vector3 EndTarget;
    // Parking Space
    private GameObject SpaceToPark;
    // Stopped in parking space.
    public bool Stationary;
    // Shortest and longest stay.
    public float MinStay;
    public float MaxStay;
    // The person that came out of this car.
    public GameObject MyPerson;
    /// <summary>
    /// Each car has an even chance of heading for the car park or driving straight through.
    /// </summary>
    private void Start()
    {
        // Checks if the car is going to the car park.
        if (Random.value >= 0.5f)
        {
            GoingToCarPark = true;
        }
        else
        {
            GoingToCarPark = false;
        }
        // Sets target to the center road (Asphalt).
        Target = GameObject.Find("CenterRoad").transform.position;
        // Sets target to the end road (Asphalt).
        EndTarget = GameObject.Find("EndRoad").transform.position;
    }
    private void Update()
    {
        // Sets list to be =   every object taged with "ParkingSpace"
        ParkingSpaces = GameObject.FindGameObjectWithTag("CarManager").GetComponent<CarSpawner>().ParkingSpaces;
        // Someone put mah paath?!
        if (gameObject.GetComponent<NavMeshAgent>().enabled)
        {
            // The destination is set only while the agent is enabled; a parked car has its agent
            // off, so it stays put.
            gameObject.GetComponent<NavMeshAgent>().SetDestination(Target);
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        // Going to park, sets target accordingly.
        if (col.gameObject.name == "CenterRoad" && Stationary == false)
        {
            if (GoingToCarPark == false)
            {
                Target = EndTarget;
            }
            else
            {
                FindSpace();
            }
        }
        // Are you a space?
        if (SpaceToPark != null)
        {
            // Yes you are.
            if (col.gameObject.name == SpaceToPark.name && Stationary == false)
            {
                // Your car parked.
                Stationary = true;
                // The agent is turned off before snapping the transform so it does not pull the
                // car back onto the mesh.
                gameObject.GetComponent<NavMeshAgent>().enabled = false;
                // Makes sure you are where i tell you to be.
                transform.rotation = col.gameObject.transform.rotation;
                transform.position = col.gameObject.transform.position;
                // Lets the person out beside the car.
                GameObject.FindGameObjectWithTag("PersonManager").GetComponent<PersonSpawner>().SpawnPerson(transform.position.x, 1.1f, transform.position.z - 2.5f, gameObject);
            }
        }

        // Decreases the number of spaces left.
        if (col.gameObject.name == "Detector")
        {
            GameObject.FindGameObjectWithTag("CarText").GetComponent<CarParkBanner>().DetectACar();
        }

        // Destroys you.
        if (col.gameObject.name == "EndRoad")
        {
            Destroy(this.gameObject);
        }
    }
    private void OnCollisionEnter(Collision col)
    {
        // The person is back at the car.
        if (MyPerson != null && col.gameObject.name == MyPerson.name)
        {
            LeaveCarPark();
        }
    }
    // Finds a free space.
    public void FindSpace()
    {
        // There is no break, so the car ends up holding the last free space in the array. Each
        // earlier claim is released as a later one is taken.
        for (int a = 0; a < ParkingSpaces.Length; a++)
        {
            if (ParkingSpaces[a].GetComponent<ParkingPlot>().In == false)
            {
                if (SpaceToPark != null)
                {
                    SpaceToPark.GetComponent<ParkingPlot>().In = false;
                }
                SpaceToPark = ParkingSpaces[a];
                SpaceToPark.GetComponent<ParkingPlot>().In = true;
                Target = SpaceToPark.transform.position;
            }
        }
        // Somemone took it :(
        if (Target == GameObject.Find("CenterRoad").transform.position)
        {
            Target = EndTarget;
        }
    }
    // Waits in the space, then drives off.
    public IEnumerator ParkingTime(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        gameObject.GetComponent<NavMeshAgent>().enabled = true;
        Target = EndTarget;
        // This frees the held space; SpaceToPark must be non-null here.
        SpaceToPark.GetComponent<ParkingPlot>().In = false;
    }
    // Picks up the person and frees the space.
    public void LeaveCarPark()
    {
        // LeaveCarPark is reached when the car's own person touches it, found by matching names.
        Destroy(MyPerson);
        gameObject.GetComponent<NavMeshAgent>().enabled = true;
        Target = EndTarget;
        SpaceToPark.GetComponent<ParkingPlot>().In = false;
    }
}
