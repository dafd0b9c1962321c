/*
 * Moves a sprite back and forth along its local x axis in an endless cycle. Each cycle pushes it
 * out quickly over 0.05 s, then brings it back slowly over the remaining 0.5 s.
 */
using UnityEngine;

public class ArrowMoving : MonoBehaviour {

	[SerializeField] Transform sprite_tf;
	Vector3 init_sprite_pos = Vector3.zero;
	[SerializeField] Vector3 sprite_pos = Vector3.zero;
	float end_time = 0.55f;
	float return_time = 0.05f;
	float move_distance = 0.35f;
	float normalize_ = 0f;
	bool return_ = false;

	void Start()
	{
		init_sprite_pos = sprite_pos = sprite_tf.localPosition;
	}

	void Update()
	{
		if(!return_)
		{
			normalize_ += Time.deltaTime / return_time;
			if(normalize_ > 1f)
			{
				normalize_ = 1f;
				return_ = true;
			}	
		}
		else
		{
			normalize_ -= Time.deltaTime / (end_time - return_time);
			if(normalize_ < 0f)
			{
				normalize_ = 0f;
				return_ = false;
			}
		}
		// At the peak, normalize_ is 1, so x is 1.35 times the starting x. A sprite starting at x
		// = 0 never moves.
		sprite_pos.x = init_sprite_pos.x * (1 + move_distance * normalize_);
		sprite_tf.localPosition = sprite_pos;
	}
}
