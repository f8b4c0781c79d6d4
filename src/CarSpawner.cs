using UnityEngine;

public class CarSpawner : MonoBehaviour
{
    // Mini time.
    public float minTimeBetweenSpawns;
    // Max time.
    public float maxTimeBetweenSpawns;
    // To be able to see the time taken from the start to the end.
    private float PrivTime;
    // Randomly generated time before spawn.
    private float RandTime;

    // Sets materials to be attatched to variables.
    public Material[] CarMatts;
    public GameObject Car;

    // Sets list to be =   every object taged with "ParkingSpace"
    public GameObject[] ParkingSpaces;

    /// <summary>
    /// The first spawn delay is drawn here; after that a new one is drawn at every spawn.
    /// </summary>
    private void Start()
    {
        // Private Time starts at 0s.
        PrivTime = 0;
        // Rands a value between the mini and max values.
        RandTime = Random.Range(minTimeBetweenSpawns, maxTimeBetweenSpawns);
    }

    void Update()
    {
        // Sets list to be =   every object taged with "ParkingSpace"
        ParkingSpaces = GameObject.FindGameObjectsWithTag("ParkingSpace");

        // Adds time.
        PrivTime += Time.deltaTime;

        // Checks has enough time elapsed.
        if (PrivTime >= RandTime)
        {
            // Resets time.
            PrivTime = 0;
            // Randoms another number before spawn.
            RandTime = Random.Range(minTimeBetweenSpawns, maxTimeBetweenSpawns);
            // Spawns the car.
            SpawnCar();
        }        
    }

    private void SpawnCar()
    {
        // Spawns the car.
        var RandomCar = Instantiate(Car, new Vector3(-225, 1.1f, 0), Quaternion.Euler(0, 90, 0));
        // Randoms a paint job and applies.
        RandomCar.transform.Find("Car").Find("Cube_2_3").gameObject.GetComponent<MeshRenderer>().material = CarMatts[Random.Range(0, CarMatts.Length)];
    }
}
