// The host's scene builders: each area registers its scenes in its own file (FrontScenes, MenuScene,
// StageScenes); this file holds the registration and the small helpers every builder uses.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterFront();
	static partial void RegisterMenu();
	static partial void RegisterStages();

	public static void RegisterAll()
	{
		RegisterFront();
		RegisterMenu();
		RegisterStages();
	}

	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if( parent != null ){ go.transform.parent = parent.transform; }
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	// Art is missing: blank placeholders stand in for every material, sprite and texture.
	public static Material Mat()
	{
		return new Material(Shader.Find("Blank"));
	}

	public static Sprite Spr()
	{
		return Sprite.Create(Tex(), new Rect(0, 0, 1, 1), Vector2.zero);
	}

	public static Sprite[] Sprs(int n)
	{
		Sprite[] sprites = new Sprite[n];
		for( int i = 0; i < n; i++ ){ sprites[i] = Spr(); }
		return sprites;
	}

	public static Texture2D Tex()
	{
		return new Texture2D(1, 1);
	}
}
