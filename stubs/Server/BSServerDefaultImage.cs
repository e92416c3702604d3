// Stand-in for the app's backend server: the default image answered for a missing file.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// The default image: a plain grey 8×8 PNG, written byte by byte (signature, IHDR, IDAT, IEND).
/// </summary>
public static class BSServerDefaultImage
{
	public const int SIZE = 8;

	public static readonly byte[] Png = build();

	static byte[] build()
	{
		// raw rows: a filter byte (0) then SIZE RGB pixels
		byte[] _raw = new byte[SIZE * (1 + SIZE * 3)];
		for (int i = 0; i < _raw.Length; i++)
		{
			_raw[i] = (i % (1 + SIZE * 3) == 0) ? (byte)0 : (byte)0xC0;
		}
		MemoryStream _zipped = new MemoryStream();
		using (ZLibStream _zlib = new ZLibStream(_zipped, CompressionLevel.Optimal, true))
		{
			_zlib.Write(_raw, 0, _raw.Length);
		}
		byte[] _header = new byte[13];
		writeInt(_header, 0, SIZE);
		writeInt(_header, 4, SIZE);
		_header[8] = 8;	// bit depth
		_header[9] = 2;	// colour type RGB

		MemoryStream _png = new MemoryStream();
		_png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
		writeChunk(_png, "IHDR", _header);
		writeChunk(_png, "IDAT", _zipped.ToArray());
		writeChunk(_png, "IEND", new byte[0]);
		return _png.ToArray();
	}

	/// <summary>One chunk: length, type, data, CRC-32 of type + data.</summary>
	static void writeChunk(MemoryStream _png, string _type, byte[] _data)
	{
		byte[] _chunk = new byte[12 + _data.Length];
		writeInt(_chunk, 0, _data.Length);
		Encoding.ASCII.GetBytes(_type, 0, 4, _chunk, 4);
		Array.Copy(_data, 0, _chunk, 8, _data.Length);
		writeInt(_chunk, 8 + _data.Length, (int)crc32(_chunk, 4, 4 + _data.Length));
		_png.Write(_chunk, 0, _chunk.Length);
	}

	static void writeInt(byte[] _buffer, int _offset, int _value)
	{
		_buffer[_offset] = (byte)(_value >> 24);
		_buffer[_offset + 1] = (byte)(_value >> 16);
		_buffer[_offset + 2] = (byte)(_value >> 8);
		_buffer[_offset + 3] = (byte)_value;
	}

	static uint crc32(byte[] _buffer, int _offset, int _count)
	{
		uint _crc = 0xFFFFFFFF;
		for (int i = _offset; i < _offset + _count; i++)
		{
			_crc ^= _buffer[i];
			for (int k = 0; k < 8; k++)
			{
				_crc = (_crc & 1) != 0 ? (_crc >> 1) ^ 0xEDB88320 : _crc >> 1;
			}
		}
		return ~_crc;
	}
}
