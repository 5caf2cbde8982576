using UnityEngine;

public class OnDestroyEvent : MonoBehaviour
{
	/// <summary>
	/// Handlers receive this component. They run only if at least one is subscribed when the object
	/// is destroyed.
	/// </summary>
	public delegate void OnDestroyDelegate(MonoBehaviour instance);
	private OnDestroyDelegate onDestroyHandlers;

	// Trigger function when object is destroyed
	void OnDestroy()
	{
		if(onDestroyHandlers != null)
		{
			onDestroyHandlers(this);
		}
	}

	// Event registration function
	public event OnDestroyDelegate OnDestroyEvnt
	{
		add
		{
			onDestroyHandlers += value;
		}
		remove
		{
			onDestroyHandlers -= value;
		}
	}
}
