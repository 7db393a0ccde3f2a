// Stand-in for the Unity engine: pictures, sprites, colliders, the camera and sound.
// Nothing is drawn and nothing is heard.
using System;
using StbImageSharp;

namespace UnityEngine {

	/// <summary>
	/// Pixels kept as float colours, row by row from the bottom.
	/// </summary>
	public class Texture2D : Object {
		Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel (int x, int y) {
			return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}
		public void SetPixel (int x, int y, Color color) {
			pixels[y * width + x] = color;
		}
		public Color[] GetPixels () {
			return (Color[])pixels.Clone();
		}
		/// <summary>
		/// miplevel is ignored because this stub keeps a single level, while Unity reads the block
		/// from the given mip level.
		/// </summary>
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight, int miplevel) {
			Color[] block = new Color[blockWidth * blockHeight];
			Copy(x, y, blockWidth, blockHeight, block, false);
			return block;
		}
		public void SetPixels (Color[] colors) {
			Copy(0, 0, width, height, colors, true);
		}
		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors) {
			Copy(x, y, blockWidth, blockHeight, colors, true);
		}
		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) {
			Copy(x, y, blockWidth, blockHeight, colors, true);
		}
		/// <summary>
		/// Does nothing in this stub, since pixels are read straight from the array. In Unity,
		/// Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply () {
		}

		/// <summary>
		/// Decodes a PNG or JPG into this texture; false when the data is no picture.
		/// </summary>
		public bool LoadImage (byte[] data) {
			ImageResult image;
			try {
				image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			} catch(Exception) {
				return false;
			}
			width = image.Width;
			height = image.Height;
			pixels = new Color[width * height];
			for(int i = 0; i < pixels.Length; i++) {
				int s = ((height - 1 - i / width) * width + i % width) * 4;
				pixels[i] = new Color(image.Data[s] / 255f, image.Data[s + 1] / 255f, image.Data[s + 2] / 255f, image.Data[s + 3] / 255f);
			}
			return true;
		}

		void Copy (int x, int y, int blockWidth, int blockHeight, Color[] block, bool intoTexture) {
			if(x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds");
			for(int j = 0; j < blockHeight; j++) {
				if(intoTexture)
					Array.Copy(block, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
				else
					Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			}
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot is ignored in this stub, while Unity places the sprite around it.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Renderer : Component {
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);
	}

	/// <summary>
	/// A box around the object's position: its sprite's size at 100 pixels a unit (one unit
	/// without a sprite), times the scale.
	/// </summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal bool Overlaps (Collider2D other) {
			Rect a = Box(), b = other.Box();
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}
		internal bool Contains (Vector3 point) {
			Rect a = Box();
			return point.x >= a.x && point.x <= a.x + a.width && point.y >= a.y && point.y <= a.y + a.height;
		}

		Rect Box () {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			Vector3 size = sr != null && sr.sprite != null ? new Vector3(sr.sprite.rect.width / 100f, sr.sprite.rect.height / 100f, 0f) : Vector3.one;
			size = Vector3.Scale(size, transform.lossyScale);
			Vector3 p = transform.position;
			return new Rect(p.x - Math.Abs(size.x) / 2f, p.y - Math.Abs(size.y) / 2f, Math.Abs(size.x), Math.Abs(size.y));
		}
	}

	public class BoxCollider2D : Collider2D {
	}

	public static class Screen {
		public static int width = 1000, height = 1000;
	}

	/// <summary>
	/// An orthographic camera; the screen's height spans twice orthographicSize.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main {
			get {
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if(go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = 2f * orthographicSize / Screen.height;
			return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Sound is a device: a source only keeps when its clip plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		float startTime;

		public bool isPlaying {
			get { return playing && clip != null && Time.time >= startTime && (loop || Time.time < startTime + clip.length); }
		}

		public void Play () {
			PlayDelayed(0f);
		}
		public void PlayDelayed (float delay) {
			playing = true;
			startTime = Time.time + delay;
		}
		public void Stop () {
			playing = false;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
		}
	}
}
