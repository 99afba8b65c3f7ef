/// <summary>
/// The career's progress: the season being played.
/// </summary>
public static class CareerManager
{
	public static Season CareerProgress;
}
