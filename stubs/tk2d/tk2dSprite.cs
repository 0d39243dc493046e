// Stand-in for 2D Toolkit's sprites, sprite collections and sprite animator (plain replacement, not the real toolkit).
// Art is blank: a collection is only a list of sprite names, and a sprite keeps the name it shows.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData
{
	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	// Any name is a sprite of a blank collection: an unknown one is added.
	public int GetSpriteIdByName(string name)
	{
		int id = spriteDefinitions.FindIndex(d => d.name == name);
		if (id < 0)
		{
			spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
			id = spriteDefinitions.Count - 1;
		}
		return id;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection != null && spriteId >= 0 && spriteId < Collection.spriteDefinitions.Count ? Collection.spriteDefinitions[spriteId] : null; }
	}

	public void SetSprite(string name)
	{
		if (Collection == null)
			Collection = new tk2dSpriteCollectionData();
		spriteId = Collection.GetSpriteIdByName(name);
	}

	public void SetSprite(tk2dSpriteCollectionData collection, int id)
	{
		Collection = collection;
		spriteId = id;
	}

	// Rebuilds the mesh in the toolkit; nothing is drawn here.
	public void Build()
	{
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimation
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public tk2dSpriteAnimationClip CurrentClip;

	public tk2dSpriteAnimationClip DefaultClip
	{
		get { return Library != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length ? Library.clips[DefaultClipId] : null; }
	}

	public int GetClipIdByName(string name)
	{
		return Library == null ? -1 : System.Array.FindIndex(Library.clips, c => c.name == name);
	}

	public void Play()
	{
		Play(DefaultClip);
	}

	public void Play(string name)
	{
		int id = GetClipIdByName(name);
		if (id >= 0)
			Play(Library.clips[id]);
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		CurrentClip = clip;
	}
}
