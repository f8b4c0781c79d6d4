using UnityEngine;
using UnityEngine.UI;

public class CarParkBanner : MonoBehaviour
{
    // How many spaces left.
    public float Spaces;
    // Sets list to be =   every object taged with "ParkingSpace"
    private GameObject[] ParkingSpaces;
    private void Update()
    {
        // Sets list to be =   every object taged with "ParkingSpace"
        ParkingSpaces = GameObject.FindGameObjectWithTag("CarManager").GetComponent<CarSpawner>().ParkingSpaces;

        // The count is rebuilt from the In flags on every call, so it always matches the plots
        // rather than counting cars.
        for (int a = 0; a < ParkingSpaces.Length; a++)
        {
            // Checks if this is the first time the numbers calculated.
            if (a == 0)
            {
                // Gets rid on the amount of spaces from before.
                Spaces = 0;
            }

            // Is a space empty?
            if (ParkingSpaces[a].GetComponent<ParkingPlot>().In == false)
            {
                // Yes it is.
                Spaces++;
            }
        }
        // States if there is one space/spaces left
        if (Spaces > 1)
        {
            // How many spaces are left.
            gameObject.GetComponent<Text>().text = Spaces.ToString() + " Spaces";
            // It's white because thats a safe colour.
            gameObject.GetComponent<Text>().color = Color.white;
        }
        else if (Spaces == 1)
        {
            // How many spaces are left.
            gameObject.GetComponent<Text>().text = Spaces.ToString() + " Space";
            // It's white because thats a safe colour.
            gameObject.GetComponent<Text>().color = Color.white;
        }
        else
        {
            // Spaces are full.
            gameObject.GetComponent<Text>().text = "FULL";
            // It's red because thats a danger colour.
            gameObject.GetComponent<Text>().color = Color.red;
        }
        
    }
    // Sets texts when a car triggers a detection.
    public void DetectACar()
    {
        // Sets list to be =   every object taged with "ParkingSpace"
        ParkingSpaces = GameObject.FindGameObjectWithTag("CarManager").GetComponent<CarSpawner>().ParkingSpaces;

        for (int a = 0; a < ParkingSpaces.Length; a++)
        {
            // Checks if this is the first time the numbers calculated.
            if (a == 0)
            {
                // Gets rid on the amount of spaces from before.
                Spaces = 0;
            }

            // Is a space empty?
            if (ParkingSpaces[a].GetComponent<ParkingPlot>().In == false)
            {
                // Yes it is.
                Spaces++;
            }
        }
        // States if there is one space/spaces left
        if (Spaces > 1)
        {
            // How many spaces are left.
            gameObject.GetComponent<Text>().text = Spaces.ToString() + " Spaces";
            // It's white because thats a safe colour.
            gameObject.GetComponent<Text>().color = Color.white;
        }
        else if (Spaces == 1)
        {
            // How many spaces are left.
            gameObject.GetComponent<Text>().text = Spaces.ToString() + " Space";
            // It's white because thats a safe colour.
            gameObject.GetComponent<Text>().color = Color.white;
        }
        else
        {
            // Spaces are full.
            gameObject.GetComponent<Text>().text = "FULL";
            // It's red because thats a danger colour.
            gameObject.GetComponent<Text>().color = Color.red;
        }


    }
}
