using UnityEngine;
using FMODUnity;

/// <summary>
/// A sound parameter name and value, set in the constructor and read through getters.
/// </summary>
public class SoundManagerParameter {
	string name;
	float value;

	public SoundManagerParameter (string name, float value) {
		this.name = name;
		this.value = value;
	}
	
	public string GetName ()
	{
		return name;
	}
	
	public float GetValue () {
		return value;
	}
}
