/*
 * Runs a repeating pulse timer and reports its phase and 0 to 1 progress to OnUpdate listeners
 * every frame.
 */
using UnityEngine;

public class EffectUpdater : MonoBehaviour
{
	float normalize_;
	ProductionState state;
	float Interbal_time = 1.7f;
	[SerializeField] float Interbal = 0.4f;
	float timer_;
	public enum ProductionState
	{
		kNon,
		kFadeIn,
		kPlaying,
		kFadeOut
	}

	public event System.Action<ProductionState, float> OnUpdate;

	void Start()
	{

	}
	void Update()
	{
		// Progress grows by deltaTime / 1.7 in every state. Fade-in ends at 0.5 (about 0.85 s),
		// fade-out ends at 1 (about 1.7 s), then kNon waits Interbal before restarting at 0.
		normalize_ += Time.deltaTime / Interbal_time;
		switch(state)
		{
		case ProductionState.kFadeIn:
			if (normalize_ >= 0.5f)
			{
				state = ProductionState.kFadeOut;
			}
			break;
		case ProductionState.kPlaying:
			break;
		case ProductionState.kFadeOut:
			if(normalize_ >= 1f)
			{
				timer_ = 0;
				state = ProductionState.kNon;
			}
			break;
		case ProductionState.kNon:
			timer_ += Time.deltaTime;
			if(timer_ >= Interbal)
			{
				state = ProductionState.kFadeIn;
				normalize_ = 0f;
			}
			break;
		}
		if(OnUpdate != null)
		{
			OnUpdate(state, normalize_);
		}
	}
	
}
