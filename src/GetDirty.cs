/*
 * Makes the vehicle look dirtier as it moves forward along the track, by writing a "_Dirtiness"
 * value to this renderer's shared material. Setup happens inside Update while finishGate is still
 * null. It finds the vehicle holder three parents up, caches the material, applies the current
 * level's dirt settings and looks up the gates by name. After that, each frame maps the holder's z
 * position to a dirtiness value.
 */
using UnityEngine;

public class GetDirty : MonoBehaviour
{
	public Transform vehicleHolder;
	public GameObject finishGate;
	public GameObject startGate;
	public float levelLength;
    public Material mat;
    public float progressAmount;

	void Start ()
    {
	
	}
	
	void Update ()
    {
        // If no object named "FinishGate" exists, this setup block runs again every frame.
        if (finishGate == null)
        {
            vehicleHolder = transform.parent.parent.parent;
            // sharedMaterial is the asset shared by every renderer that uses it, so property
            // changes affect all of them.
            mat = renderer.sharedMaterial;
            SetDirtSettings();
            finishGate = GameObject.Find("FinishGate");
            startGate = GameObject.Find("start gate");
        }
        else
        {
            // z/2000 clamped to 0..0.9: z = 900 gives 0.45, and z = 2500 gives 1.25, which is cut
            // to 0.9.
            progressAmount = Mathf.Clamp(vehicleHolder.transform.position.z / 2000f, 0f, 0.9f);
    		mat.SetFloat("_Dirtiness", progressAmount);
        }
	}

    /// <summary>
    /// Copies bump height, dirt colour, transparency and wetness for the selected level from a
    /// LevelDirtSettings object in the scene. Levels not listed leave the material unchanged.
    /// </summary>
    void SetDirtSettings ()
    {
        LevelDirtSettings dirtSettings = FindObjectOfType<LevelDirtSettings>();

        switch(GameManager.SelectedLevel)
        {
            case Levels.Stampede:
                mat.SetFloat("_BumpHeight", dirtSettings.stampede.BumpHeight);
                mat.SetColor("_DirtColor", dirtSettings.stampede.DirtColor);
                mat.SetFloat("_Transparency", dirtSettings.stampede.Transparency);
                mat.SetFloat("_Wetness", dirtSettings.stampede.Wetness);
                break;
            case Levels.Badlands:
                mat.SetFloat("_BumpHeight", dirtSettings.badlands.BumpHeight);
                mat.SetColor("_DirtColor", dirtSettings.badlands.DirtColor);
                mat.SetFloat("_Transparency", dirtSettings.badlands.Transparency);
                mat.SetFloat("_Wetness", dirtSettings.badlands.Wetness);
                break;
            case Levels.England:
                mat.SetFloat("_BumpHeight", dirtSettings.england.BumpHeight);
                mat.SetColor("_DirtColor", dirtSettings.england.DirtColor);
                mat.SetFloat("_Transparency", dirtSettings.england.Transparency);
                mat.SetFloat("_Wetness", dirtSettings.england.Wetness);
                break;
            case Levels.KOH:
                mat.SetFloat("_BumpHeight", dirtSettings.koh.BumpHeight);
                mat.SetColor("_DirtColor", dirtSettings.koh.DirtColor);
                mat.SetFloat("_Transparency", dirtSettings.koh.Transparency);
                mat.SetFloat("_Wetness", dirtSettings.koh.Wetness);
                break;
            case Levels.Baja:
                mat.SetFloat("_BumpHeight", dirtSettings.baja.BumpHeight);
                mat.SetColor("_DirtColor", dirtSettings.baja.DirtColor);
                mat.SetFloat("_Transparency", dirtSettings.baja.Transparency);
                mat.SetFloat("_Wetness", dirtSettings.baja.Wetness);
                break;
            case Levels.Alaska:
                mat.SetFloat("_BumpHeight", dirtSettings.alaska.BumpHeight);
                mat.SetColor("_DirtColor", dirtSettings.alaska.DirtColor);
                mat.SetFloat("_Transparency", dirtSettings.alaska.Transparency);
                mat.SetFloat("_Wetness", dirtSettings.alaska.Wetness);
                break;
        }
    }
}
