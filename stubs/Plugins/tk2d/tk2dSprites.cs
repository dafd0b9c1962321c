// Stand-in for 2D Toolkit (tk2d) sprites and sprite collections: data holders (collection, sprite id and name, color, scale, size) that nothing draws.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	// Half the target height in pixels: 100 pixels a unit, as the lists' "/ 100" size sums assume.
	public float halfTargetHeight = 50f;

	// No atlas is loaded: a name gets the next free id the first time it is asked for.
	private readonly List<string> sprite_names_ = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		int id = sprite_names_.IndexOf(name);
		if (id < 0) {
			sprite_names_.Add(name);
			id = sprite_names_.Count - 1;
		}
		return id;
	}

	public string GetSpriteName(int id)
	{
		return id >= 0 && id < sprite_names_.Count ? sprite_names_[id] : id.ToString();
	}
}

public class tk2dBaseSprite : MonoBehaviour, tk2dRuntime.ISpriteCollectionForceBuild
{
	private static readonly tk2dSpriteCollectionData shared_collection_ = new tk2dSpriteCollectionData();

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;

	private int sprite_id_;
	private string sprite_name_ = string.Empty;

	public tk2dSpriteCollectionData Collection { get; set; } = shared_collection_;

	public int spriteId {
		get { return sprite_id_; }
		set {
			sprite_id_ = value;
			sprite_name_ = Collection.GetSpriteName(value);
		}
	}

	// The name of the sprite shown, for the host's dump.
	public string CurrentSpriteName { get { return sprite_name_; } }

	public void SetSprite(int id)
	{
		spriteId = id;
	}

	public void SetSprite(string name)
	{
		spriteId = Collection.GetSpriteIdByName(name);
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	public bool UsesSpriteCollection(tk2dSpriteCollectionData sprite_collection)
	{
		return Collection == sprite_collection;
	}

	public void ForceBuild()
	{
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}
