using UnityEngine;

/// <summary>
/// The scene's dirt look for each level, which GetDirty copies into the body material.
/// </summary>
public class LevelDirtSettings : MonoBehaviour
{
	public DirtSettings stampede = new DirtSettings();
	public DirtSettings badlands = new DirtSettings();
	public DirtSettings england = new DirtSettings();
	public DirtSettings koh = new DirtSettings();
	public DirtSettings baja = new DirtSettings();
	public DirtSettings alaska = new DirtSettings();
}

/// <summary>
/// One level's dirt look.
/// </summary>
[System.Serializable]
public class DirtSettings
{
	public float BumpHeight;
	public Color DirtColor;
	public float Transparency;
	public float Wetness;
}
