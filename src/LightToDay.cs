using System;
using UnityEngine;

public class LightToDay : MonoBehaviour
{
    public float TimeInGame;
    public float IntensityOfLight;

    // Gets the time of the day and adjusts the lightings strength. For a Day/Night Cycle effect.
    void Update()
    {
        // This reads the hour of the device clock (0 to 23), not a game clock.
        TimeInGame = float.Parse(DateTime.Now.ToString("HH"));
        if (TimeInGame <= 12)
        {
            IntensityOfLight = TimeInGame / 12;
        }
        else
        {
            // After midday the value falls off as a reciprocal: 13h gives 1, 14h gives 0.5, 23h
            // gives about 0.09.
            IntensityOfLight = 1/(TimeInGame - 12);
        }
        gameObject.GetComponent<Light>().intensity = IntensityOfLight;
    }
}
