using UnityEngine;

public class PersonSpawner : MonoBehaviour
{
    // The person.
    public GameObject Person;
    // Array of all possible colours of a person.
    public Material[] Materials;
    // Spawning of the person.
    public void SpawnPerson(float x, float y, float z, GameObject MyCar)
    {
        // The person uses the spawner's rotation; the car gives the position as 2.5 units off its
        // own z.
        var SpawnedPerson = Instantiate(Person, new Vector3(x, y, z), transform.rotation);
        // Randoms colour of the person
        SpawnedPerson.transform.Find("Body").gameObject.GetComponent<MeshRenderer>().material = Materials[Random.Range(0, Materials.Length)];
        // Assigns their car.
        SpawnedPerson.GetComponent<PersonAI>().MyCar = MyCar;
        // Assigns ur person.
        MyCar.GetComponent<CarAI>().MyPerson = SpawnedPerson;
    }
}
