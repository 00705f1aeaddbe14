// Stand-in for UnityEngine.Texture2D: pixels in memory; ReadPixels copies the (blank, black) screen; EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		static uint[] sCrcTable;

		readonly TextureFormat mFormat;
		// Rows bottom-up as in the engine, channelsPerPixel bytes a pixel.
		byte[] mPixels;

		/// <summary>
		/// mipChain is ignored and no mipmaps are made, unlike Unity, which allocates a mip chain
		/// when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			mWidth = width;
			mHeight = height;
			mFormat = format;
		}

		int channels
		{
			get { return mFormat == TextureFormat.RGB24 ? 3 : 4; }
		}

		byte[] pixels
		{
			get
			{
				if (mPixels == null)
				{
					mPixels = new byte[mWidth * mHeight * channels];
				}
				return mPixels;
			}
		}

		// Copies the screen area into the texture at destX, destY. Nothing is drawn, so the screen is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int n = channels;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int tx = destX + x;
					int ty = destY + y;
					if (tx < 0 || ty < 0 || tx >= mWidth || ty >= mHeight)
					{
						continue;
					}
					int i = (ty * mWidth + tx) * n;
					pixels[i] = 0;
					pixels[i + 1] = 0;
					pixels[i + 2] = 0;
					if (n == 4)
					{
						pixels[i + 3] = 255;
					}
				}
			}
		}

		/// <summary>
		/// Empty here: Unity uploads changed pixels to the GPU, but these pixels stay in memory,
		/// where EncodeToPNG reads them.
		/// </summary>
		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			int n = channels;
			int stride = mWidth * n;
			byte[] raw;
			using (MemoryStream zipped = new MemoryStream())
			{
				using (ZLibStream z = new ZLibStream(zipped, CompressionLevel.Optimal, true))
				{
					for (int row = mHeight - 1; row >= 0; row--)
					{
						z.WriteByte(0);
						z.Write(pixels, row * stride, stride);
					}
				}
				raw = zipped.ToArray();
			}
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] header = new byte[13];
				WriteBigEndian(header, 0, (uint)mWidth);
				WriteBigEndian(header, 4, (uint)mHeight);
				header[8] = 8;
				header[9] = (byte)(n == 3 ? 2 : 6);
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", raw);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		//--PNG--
		static void WriteBigEndian(byte[] into, int at, uint value)
		{
			into[at] = (byte)(value >> 24);
			into[at + 1] = (byte)(value >> 16);
			into[at + 2] = (byte)(value >> 8);
			into[at + 3] = (byte)value;
		}

		static void WriteChunk(Stream output, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, (uint)data.Length);
			output.Write(length, 0, 4);
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
			Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
			output.Write(typeAndData, 0, typeAndData.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc32(typeAndData));
			output.Write(crc, 0, 4);
		}

		static uint Crc32(byte[] data)
		{
			if (sCrcTable == null)
			{
				sCrcTable = new uint[256];
				for (uint i = 0; i < 256; i++)
				{
					uint c = i;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					sCrcTable[i] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data)
			{
				crc = sCrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
