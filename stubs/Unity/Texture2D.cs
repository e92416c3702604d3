// Stand-in for the Unity engine: UnityEngine.Texture2D (real pixels, decoded/encoded with ImageSharp).
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	/// <summary>
	/// An RGBA image. Pixel arrays are in Unity's order: row by row, bottom row first.
	/// </summary>
	public class Texture2D : Object
	{
		Image<Rgba32> __image;

		public Texture2D(int width, int height)
		{
			__image = new Image<Rgba32>(Math.Max(1, width), Math.Max(1, height));
		}

		public int width
		{
			get { return __image.Width; }
		}

		public int height
		{
			get { return __image.Height; }
		}

		/// <summary>Decodes any format ImageSharp reads (PNG, JPEG ...); the texture takes the image's size. False if not an image.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			try
			{
				Image<Rgba32> img = SixLabors.ImageSharp.Image.Load<Rgba32>(data);
				__image.Dispose();
				__image = img;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>At quality 75, Unity's default.</summary>
		public byte[] EncodeToJPG()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				__image.SaveAsJpeg(ms);
				return ms.ToArray();
			}
		}

		/// <summary>All pixels, bottom row first.</summary>
		public Color[] GetPixels()
		{
			int w = __image.Width;
			int h = __image.Height;
			Color[] res = new Color[w * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					Rgba32 p = __image[x, h - 1 - y];
					res[y * w + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			}
			return res;
		}

		/// <summary>Sets all pixels (width*height colours, bottom row first).</summary>
		public void SetPixels(Color[] colors)
		{
			int w = __image.Width;
			int h = __image.Height;
			if (colors == null || colors.Length != w * h)
			{
				Debug.LogError("SetPixels: array size does not match the texture (" + w + "x" + h + ")");
				return;
			}
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					Color c = colors[y * w + x];
					__image[x, h - 1 - y] = new Rgba32(toByte(c.r), toByte(c.g), toByte(c.b), toByte(c.a));
				}
			}
		}

		/// <summary>Pixels are stored at once; nothing to upload.</summary>
		public void Apply()
		{
		}

		static byte toByte(float _v)
		{
			return (byte)Math.Round(Mathf.Clamp01(_v) * 255f);
		}
	}
}
