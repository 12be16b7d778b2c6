// Stand-in for the settings asset of the vehicle-physics package Realistic Car Controller, which
// no registry serves: only the steering choices that the game sets.
public class RCC_Settings
{
    public static readonly RCC_Settings instance = new RCC_Settings();

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}
