/*
 * Acts as a static hub for gameplay events, where each public event has a matching internal Fire
 * method that raises it with its arguments. Any code can subscribe with += and unsubscribe with
 * -=, but only code in the same assembly can call the Fire methods. Raising is synchronous, so
 * every handler has run before the Fire call returns, and an exception thrown by one handler stops
 * the ones after it. Because the events are static, they keep their subscribers referenced until
 * those subscribers remove themselves.
 */
using UnityEngine;

/// <summary>
/// EventManager will basically house the events that occur during
/// gameplay.
/// </summary>
public static class EventManager
{
	// ------------------------------------------------------------------------------
	// Delegates
	// ------------------------------------------------------------------------------
	public delegate void AddPointsHandler(int points);
	/// <summary>
	/// Declaring the delegates here fixes each event's signature in one place, such as the
	/// EngineStatus passed for RPM or the gate number passed for a cleared gate.
	/// </summary>
	public delegate void SetRPMHandler(EngineStatus status);
	public delegate void FinishedHandler();
	public delegate void ClearedGateHandler(int gateCleared);
	public delegate void SetSpawnHandler(Vector3 position);
	public delegate void BrakingHandler();
	public delegate void ThrottleHandler(float value);
	public delegate void ReverseHandler();
	public delegate void RolloverHandler();
	public delegate void WheelsInContactHandler(int wheelsInContact);
	public delegate void StartedHandler();
	public delegate void EngineStartHandler();
	/// <summary>
	/// Winch state travels as two separate bools: attached through OnWinch and reelIn through
	/// OnWinchReel.
	/// </summary>
	public delegate void WinchHandler(bool attached);
	public delegate void WinchReelHandler(bool reelIn);
	public delegate void PointsHandler(int points);
	public delegate void ResetHandler();
	public delegate void NextTrackHandler();
	public delegate void PreviousTrackHandler();
	public delegate void RestartTrackHandler();
	public delegate void ResetHudHandler();
	public delegate void TurnAroundShowHandler(bool shouldHide);
	public delegate void IsTurnedAroundHandler();
	public delegate void TimeHandler(float time);
	public delegate void TutorialHandler(int tipNumber);
	public delegate void DamageHandler(int damage);
	public delegate void SceneLoadedHandler();
	public delegate void RaceBeginHandler();

	// ------------------------------------------------------------------------------
	// Events
	// ------------------------------------------------------------------------------
	public static event AddPointsHandler OnAddPoints;
	/// <summary>
	/// Every Fire method checks for null first because an event with no subscribers is null and
	/// invoking it would throw; with no subscribers the call does nothing.
	/// </summary>
	internal static void FireAddPoints(int points)
	{
		if (OnAddPoints != null)
			OnAddPoints(points);
	}

	public static event SetRPMHandler OnSetRPM;
	internal static void FireSetRPM(EngineStatus status)
	{
		if (OnSetRPM != null)
			OnSetRPM(status);
	}

	public static event FinishedHandler OnFinished;
	internal static void FireFinished()
	{
		if (OnFinished != null)
			OnFinished();
	}
	
	public static event ClearedGateHandler OnClearedGate;
	internal static void FireClearedGate(int gateCleared)
	{
		if (OnClearedGate != null)
			OnClearedGate(gateCleared);
	}

	/// <summary>
	/// The spawn position is a Vector3, which is a struct, so each handler receives its own copy.
	/// </summary>
	public static event SetSpawnHandler OnSetSpawn;
	internal static void FireSetSpawn(Vector3 position)
	{
		if (OnSetSpawn != null)
			OnSetSpawn(position);
	}
	
	public static event BrakingHandler OnBraking;
	internal static void FireBraking()
	{
		if (OnBraking != null)
			OnBraking();
	}

	public static event ThrottleHandler OnThrottle;
	/// <summary>
	/// The throttle value is passed through unchanged, with no range check, so any bounds are up to
	/// the caller.
	/// </summary>
	internal static void FireThrottle(float value)
	{
		if (OnThrottle != null)
			OnThrottle(value);
	}

	public static event ReverseHandler OnReverse;
	internal static void FireReverse()
	{
		if (OnReverse != null)
			OnReverse();
	}

	public static event RolloverHandler OnRollover;
	internal static void FireRollover()
	{
		if (OnRollover != null)
			OnRollover();
	}

	public static event WheelsInContactHandler OnWheelsInContact;
	/// <summary>
	/// The count of wheels in contact is forwarded exactly as given; nothing here limits its range.
	/// </summary>
	internal static void FireWheelsInContact(int wheelInContact)
	{
		if(OnWheelsInContact != null)
			OnWheelsInContact(wheelInContact);
	}
	
	public static event StartedHandler OnStarted;
	internal static void FireStarted()
	{
		if(OnStarted != null)
			OnStarted();
	}

	public static event EngineStartHandler OnEngineStart;
	internal static void FireEngineStart()
	{
		if(OnEngineStart != null)
			OnEngineStart();
	}

	public static event WinchHandler OnWinch;
	internal static void FireWinch( bool attached )
	{
		if(OnWinch != null)
			OnWinch( attached );
	}

	public static event WinchReelHandler OnWinchReel;
	internal static void FireWinchReel( bool reelIn)
	{
		if(OnWinchReel != null)
			OnWinchReel( reelIn );
	}

	/// <summary>
	/// OnPoints is a separate event from OnAddPoints even though both take an int, so FirePoints
	/// reaches only OnPoints subscribers.
	/// </summary>
	public static event PointsHandler OnPoints;
	internal static void FirePoints( int points )
	{
		if(OnPoints != null)
			OnPoints( points );
	}

	public static event ResetHandler OnReset;
	internal static void FireReset()
	{
		if(OnReset != null)
			OnReset();
	}

	public static event NextTrackHandler OnNextTrack;
	internal static void FireNextTrack()
	{
		if(OnNextTrack != null)
			OnNextTrack();
	}

	public static event PreviousTrackHandler OnPreviousTrack;
	internal static void FirePreviousTrack()
	{
		if(OnPreviousTrack != null)
			OnPreviousTrack();
	}

	public static event RestartTrackHandler OnRestartTrack;
	internal static void FireRestartTrack()
	{
		if(OnRestartTrack != null)
			OnRestartTrack();
	}
	
	public static event ResetHudHandler OnResetHud;
	internal static void FireResetHud()
	{
		if(OnResetHud != null)
			OnResetHud();
	}

	/// <summary>
	/// The event is named OnTurnAround but is raised by FireHideTurnAround, which passes shouldHide
	/// straight to the handlers.
	/// </summary>
	public static event TurnAroundShowHandler OnTurnAround;
	internal static void FireHideTurnAround( bool shouldHide)
	{
		if(OnTurnAround != null)
			OnTurnAround(shouldHide);
	}

	/// <summary>
	/// OnResetPressed is typed with IsTurnedAroundHandler, so its handlers take no arguments.
	/// </summary>
	public static event IsTurnedAroundHandler OnResetPressed;
	internal static void FireResetPressed()
	{
		if(OnResetPressed != null)
			OnResetPressed();
	}

	public static event TimeHandler OnTime;
	internal static void FireTime(float time)
	{
		if(OnTime != null)
			OnTime(time);
	}

	public static event TutorialHandler OnTutorial;
	internal static void FireTutorial( int tipNumber )
	{
		if(OnTutorial != null)
			OnTutorial(tipNumber);
	}

	public static event DamageHandler OnDamage;
	internal static void FireDamage(int damage)
	{
		if(OnDamage != null)
			OnDamage(damage);
	}
	
	public static event SceneLoadedHandler OnSceneLoaded;
	internal static void FireSceneLoaded()
	{
		if(OnSceneLoaded != null)
			OnSceneLoaded();
	}
	
	/// <summary>
	/// OnRaceBegin and OnStarted are distinct parameterless events, and raising one does not raise
	/// the other.
	/// </summary>
	public static event RaceBeginHandler OnRaceBegin;
	internal static void FireRaceBegin()
	{
		if(OnRaceBegin != null)
			OnRaceBegin();
	}
}
