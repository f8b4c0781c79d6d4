using UnityEngine;

/// <summary>
/// Same scheme as CampsiteGround: the material follows Owned and is set every frame.
/// </summary>
public class ParkingGround : MonoBehaviour
{
    // Should the square be green or grey.
    public bool Owned;
    [Space]
    // Green mat.
    public Material OwnedMat;
    // Grey mat.
    public Material Grey;
    void Update()
    {    
        // Sets colours accordingly.
        if (Owned)
        {
            // GetComponent runs each frame, and setting .material gives this renderer its own
            // instance rather than a shared one.
            gameObject.GetComponent<MeshRenderer>().material = OwnedMat;
        }
        
        else
        {
            gameObject.GetComponent<MeshRenderer>().material = Grey;
        }
    }
}
