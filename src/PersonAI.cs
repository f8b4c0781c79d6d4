using UnityEngine;
using UnityEngine.AI;

public class PersonAI : MonoBehaviour
{
    // Gets the nav mesh agent.
    private NavMeshAgent Agent;
    // Where their car is.
    public GameObject MyCar;
    // Destination
    public Vector3 Target;
    void Start()
    {
        // Sets target to the carpark gate.
        Target = GameObject.Find("OpeningCampsite").transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // The agent is fetched and the destination set again every frame, so a change to Target
        // takes effect at once.
        Agent = gameObject.GetComponent<NavMeshAgent>();
        // Go to target.
        Agent.SetDestination(Target);
    }
    private void OnTriggerEnter(Collider col)
    {
        // If unlocs the car park gate then go back to the car.
        if (col.gameObject.name == "OpeningCampsite")
        {
            // The car's position is read once at this moment; a parked car does not move, so that
            // is enough.
            Target = MyCar.transform.position;
        }
    }
}
