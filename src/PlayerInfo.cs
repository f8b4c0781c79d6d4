/*
 * Holds ten public flags: one for each parking ground numbered 0 to 8, plus camping ground 1.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public bool ParkingGround0;
    public bool ParkingGround1;
    public bool ParkingGround2;
    public bool ParkingGround3;
    public bool ParkingGround4;
    public bool ParkingGround5;
    public bool ParkingGround6;
    public bool ParkingGround7;
    public bool ParkingGround8;
    public bool CampingGround1;
}
