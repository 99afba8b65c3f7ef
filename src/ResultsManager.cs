using UnityEngine;

/// <summary>
/// MonoBehaviour whose Start and Update methods are empty.
/// </summary>
public class ResultsManager : MonoBehaviour
{
	// Use this for initialization
	void Start() 
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
