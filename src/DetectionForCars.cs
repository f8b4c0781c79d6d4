using UnityEngine;

/// <summary>
/// This has no behaviour; the trigger a car reacts to is matched by the object name "Detector".
/// </summary>
public class DetectionForCars : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
