/*
 * Every frame this repaints the object's mesh green when Owned is set and grey otherwise, so a
 * change to Owned shows on the next frame.
 */
using UnityEngine;

public class CampsiteGround : MonoBehaviour
{
    public bool Owned;
    [Space]
    public Material Green;
    public Material Grey;

    void Update()
    {
        if (Owned)
        {
            gameObject.GetComponent<MeshRenderer>().material = Green;
        }

        else
        {
            gameObject.GetComponent<MeshRenderer>().material = Grey;
        }
    }
}
