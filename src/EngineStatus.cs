/// <summary>
/// What the truck sends with EventManager.OnSetRPM: engine speed (negative in reverse) and
/// whether the throttle is down.
/// </summary>
public class EngineStatus
{
	public float rpm;
	public bool isThrottleDown;
}
