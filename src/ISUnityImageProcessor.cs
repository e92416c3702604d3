using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pixel operations on textures.
/// </summary>
public static class ISUnityImageProcessor
{
	/// <summary>
	/// A new _width x _height texture filled with _background, with the source scaled (keeping its
	/// aspect) to cover the whole target and centred; the overflow is cropped. Sampling is
	/// bilinear; transparent source pixels are blended over the background.
	/// </summary>
	public static Texture2D CreateFromImage(Texture2D _src, int _width, int _height, Color _background)
	{
		Texture2D _dst = new Texture2D(_width, _height);
		Color[] _out = new Color[_width * _height];
		for (int i = 0; i < _out.Length; i++) {
			_out[i] = _background;
		}

		if (_src != null && _src.width > 0 && _src.height > 0) {
			Color[] _in = _src.GetPixels();
			int _sw = _src.width;
			int _sh = _src.height;
			// Cover: the larger scale makes both sides reach the target.
			float _scale = Math.Max((float)_width / _sw, (float)_height / _sh);
			float _offX = (_width - _sw * _scale) * 0.5f;
			float _offY = (_height - _sh * _scale) * 0.5f;
			for (int y = 0; y < _height; y++) {
				float _sy = (y + 0.5f - _offY) / _scale - 0.5f;
				for (int x = 0; x < _width; x++) {
					float _sx = (x + 0.5f - _offX) / _scale - 0.5f;
					Color c = Sample(_in, _sw, _sh, _sx, _sy);
					Color bg = _background;
					float a = c.a;
					_out[y * _width + x] = new Color(c.r * a + bg.r * (1f - a), c.g * a + bg.g * (1f - a), c.b * a + bg.b * (1f - a), 1f);
				}
			}
		}

		_dst.SetPixels(_out);
		_dst.Apply();
		return _dst;
	}

	/// <summary>
	/// Bilinear sample of a row-major pixel array, coordinates clamped to the image.
	/// </summary>
	static Color Sample(Color[] _pixels, int _w, int _h, float _x, float _y)
	{
		float _cx = Math.Min(Math.Max(_x, 0f), _w - 1);
		float _cy = Math.Min(Math.Max(_y, 0f), _h - 1);
		int x0 = (int)_cx;
		int y0 = (int)_cy;
		int x1 = Math.Min(x0 + 1, _w - 1);
		int y1 = Math.Min(y0 + 1, _h - 1);
		float fx = _cx - x0;
		float fy = _cy - y0;
		Color c00 = _pixels[y0 * _w + x0];
		Color c10 = _pixels[y0 * _w + x1];
		Color c01 = _pixels[y1 * _w + x0];
		Color c11 = _pixels[y1 * _w + x1];
		return new Color(
			Lerp2(c00.r, c10.r, c01.r, c11.r, fx, fy),
			Lerp2(c00.g, c10.g, c01.g, c11.g, fx, fy),
			Lerp2(c00.b, c10.b, c01.b, c11.b, fx, fy),
			Lerp2(c00.a, c10.a, c01.a, c11.a, fx, fy));
	}

	static float Lerp2(float _a, float _b, float _c, float _d, float _fx, float _fy)
	{
		float _top = _a + (_b - _a) * _fx;
		float _bottom = _c + (_d - _c) * _fx;
		return _top + (_bottom - _top) * _fy;
	}
}
