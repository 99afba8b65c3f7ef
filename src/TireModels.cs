using UnityEngine;

/// <summary>
/// A wheel's two models: the normal tire and the flat one that Dust_Tire.GiveFlat shows.
/// </summary>
public class TireModels : MonoBehaviour
{
	public GameObject normal;
	public GameObject flat;
}
