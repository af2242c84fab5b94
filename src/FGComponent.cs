/*
 * Base for finger-gesture components that receive the current touch list through OnUpdate each
 * time FingerGestures reports updated fingers.
 */
using UnityEngine;

public abstract class FGComponent : MonoBehaviour
{
	public delegate void EventDelegate<T>( T source ) where T : FGComponent;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	/// <summary>
	/// Overrides should call base, or the subscription is lost or never removed.
	/// </summary>
	protected virtual void OnEnable()
	{
		FingerGestures.OnFingersUpdated += this.FingerGestures_OnFingersUpdated;
	}

	protected virtual void OnDisable()
	{
		FingerGestures.OnFingersUpdated -= this.FingerGestures_OnFingersUpdated;
	}

    private void FingerGestures_OnFingersUpdated()
    {
        OnUpdate(FingerGestures.Touches);
    }

	protected abstract void OnUpdate( FingerGestures.IFingerList touches );
}
