// Stand-in for the car controller's settings asset (outside code that can't be had here):
// the two steering settings that the pause menu sets.
public class RCC_Settings {
	public static readonly RCC_Settings Instance = new RCC_Settings();
	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}
