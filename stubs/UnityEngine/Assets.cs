// Stands in for the Unity engine: asset types. Art (materials, textures, shaders, fonts, sounds, clips)
// is not in the repository; these are blank placeholders that carry a name.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] data;

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			this.data = data;
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(data); }
		}

		public byte[] bytes
		{
			get { return data; }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
			color = Color.white;
		}

		public Shader shader { get; set; }
		public Color color { get; set; }
		public Texture mainTexture { get; set; }

		public void SetColor(string propertyName, Color color)
		{
			// Only _Color is kept in this stub; Unity also stores a color under any other property
			// name.
			if (propertyName == "_Color")
				this.color = color;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Shader : Object
	{
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length
		{
			// Always 0 in this stub, unlike Unity, which gives the clip's length in seconds.
			get { return 0f; }
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		private readonly System.Collections.Generic.List<AnimationEvent> added = new System.Collections.Generic.List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return added.ToArray(); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			added.Add(evt);
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public sealed class LightmapData
	{
	}
}
