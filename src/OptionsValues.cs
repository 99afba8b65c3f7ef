/// <summary>
/// Holds option settings with defaults of half music volume, full effects volume and graphics mode
/// on.
/// </summary>
public class OptionsValues
{
	public float musicVolume = 0.5f;
	public float sfxVolume = 1f;
	public ControlLayout controlLayout;
	public Handedness handedness;
	public OptionsOnOff gfxMode = OptionsOnOff.On;
	public OptionsOnOff proMode;
	public OptionsOnOff helmetMode;
}
