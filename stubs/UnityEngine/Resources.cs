// Stand-in for UnityEngine.Resources: loads from the Resources folder beside the assembly.
// path.png is a Texture2D, path.txt a TextAsset, any other path a prefab: a template GameObject
// named after the path's last part carrying the component type of that name, if one exists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> sComponentTypes = new Dictionary<string, Type>();

		static string root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			Object asset;
			if (sLoaded.TryGetValue(path, out asset))
			{
				return asset;
			}
			string file = Path.Combine(root, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png"))
			{
				asset = LoadTexture(file + ".png");
			}
			else if (File.Exists(file + ".txt"))
			{
				asset = new TextAsset(File.ReadAllText(file + ".txt"));
			}
			else
			{
				GameObject prefab = new GameObject(name, true);
				prefab.mEnginePlaceholder = true;
				Type type = FindComponentType(name);
				if (type != null && !type.IsAbstract)
				{
					prefab.EngineAttach(type);
				}
				asset = prefab;
			}
			asset.name = name;
			sLoaded[path] = asset;
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> entry in new List<KeyValuePair<string, Object>>(sLoaded))
			{
				if (ReferenceEquals(entry.Value, assetToUnload))
				{
					sLoaded.Remove(entry.Key);
				}
			}
		}

		// Size from the PNG header (IHDR: width and height, big-endian, at bytes 16 and 20).
		static Texture2D LoadTexture(string file)
		{
			byte[] header = new byte[24];
			using (FileStream stream = File.OpenRead(file))
			{
				stream.ReadExactly(header, 0, header.Length);
			}
			int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
			return new Texture2D(width, height, TextureFormat.RGBA32, false);
		}

		// The component type of that name in the game's assembly, or null.
		internal static Type FindComponentType(string name)
		{
			Type found;
			if (sComponentTypes.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
			{
				if (t.Name == name && typeof(Component).IsAssignableFrom(t) && (found == null || t.Namespace == null))
				{
					found = t;
				}
			}
			sComponentTypes[name] = found;
			return found;
		}

		internal static void EngineReset()
		{
			sLoaded.Clear();
		}
	}
}
