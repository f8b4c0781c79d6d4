using UnityEngine;
/// <summary>
/// In is true while a car has claimed or holds this space; the banner counts only plots where it is
/// false.
/// </summary>
public class ParkingPlot : MonoBehaviour
{
    // Does the bool think its in?
    public bool In;
}
