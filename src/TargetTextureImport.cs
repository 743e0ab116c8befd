/*
 * Loads user-supplied PNG and JPEG files into the static UseTexture pool as square textures. Awake
 * lets only the first instance own the pool and starts a coroutine that gathers paths from the
 * resources root and the player's folder, shuffles them and loads one per frame up to the limit.
 * Each file is checked from its header, decoded, center-cropped to a square and scaled to at most
 * maxTextureSize; failures are logged and skipped. IsLoading stays true until the pool is filled,
 * with default images or a white texture as fallback, and OnDestroy frees loaded textures and
 * resets the shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;

public class TargetTextureImport : MonoBehaviour
{
	// True while target art is still being imported.
	public static bool IsLoading { get; private set; }

	/// <summary>
	/// Clamped again to 1..32 where it is used, so values set outside the Range attribute stay in
	/// bounds.
	/// </summary>
	[SerializeField, Range(1, 32)] private int maxImages = 32;
	/// <summary>
	/// Largest side of a loaded texture, clamped to 64..512 where used; smaller sources keep their
	/// own size.
	/// </summary>
	[SerializeField, Range(64, 512)] private int maxTextureSize = 512;
	[SerializeField] private Texture[] defaultImage;
	/// <summary>
	/// The instance that fills and clears the shared pool; later instances neither load nor clear
	/// it.
	/// </summary>
	private static TargetTextureImport owner;
	/// <summary>
	/// Only textures this instance created; defaultImage entries are never added, so they are not
	/// destroyed.
	/// </summary>
	private readonly List<Texture> ownedTextures = new List<Texture>();
	private readonly string[] userFolders = new string[]
	{
		"Guest","01_MOMOTARO","02_URASHIMATARO","03_ISSUNBOUSHI","04_KINTARO",
		"05_KAGUYAHIME","06_OTOHIME","07_HIKOBOSHI","08_ORIHIME","09_GONGITUNE","10_JUGEMU"
	};

	private void Awake()
	{
		// A second instance returns early and leaves IsLoading and the pool to the owner.
		if (owner != null && owner != this) return;
		owner = this;
		UseTexture = new List<Texture>();
		IsLoading = true;
		StartCoroutine(LoadTextures());
	}

	private IEnumerator LoadTextures()
	{
		try
		{
			var paths = CollectPaths();
			int limit = Mathf.Clamp(maxImages, 1, 32);
			// Fisher-Yates shuffle, so a random subset is taken when there are more files than the
			// limit; it stops at i = 1 because index 0 has nothing left to swap with.
			for (int i = paths.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				string value = paths[i]; paths[i] = paths[j]; paths[j] = value;
			}

			foreach (string path in paths)
			{
				Texture2D texture = TryLoadTexture(path);
				if (texture != null)
				{
					ownedTextures.Add(texture);
					UseTexture.Add(texture);
				}
				// Yielding after each file spreads the decoding work across frames.
				yield return null;
				// Checked after the add, so with limit 32 the loop ends right after the 32nd
				// texture loads.
				if (UseTexture.Count >= limit) break;
			}
			Debug.Log("YOUR_RESOURCES: loaded " + UseTexture.Count + " / " + paths.Count + " images (limit " + limit + ", size <= " + Mathf.Clamp(maxTextureSize, 64, 512) + ").");
		}
		finally
		{
			// The finally block runs after the loop ends or a step throws, so the owner always
			// clears IsLoading and gets a non-empty pool.
			if (owner == this)
			{
				if (UseTexture.Count == 0 && defaultImage != null)
				{
					foreach (Texture builtIn in defaultImage)
						if (builtIn != null) UseTexture.Add(builtIn);
				}
				// Last resort: one white texture keeps the pool from being empty.
				if (UseTexture.Count == 0) UseTexture.Add(Texture2D.whiteTexture);
				IsLoading = false;
			}
		}
	}

	private List<string> CollectPaths()
	{
		// Case-insensitive set, so one full path differing only in letter case is kept once.
		var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		// The root comes from the saved YOUR_RESOURCES setting, defaulting to a YOUR_RESOURCES
		// folder beside the data folder.
		string root = Path.GetFullPath(BayatGames.SaveGameFree.SaveGame.Load<string>("YOUR_RESOURCES", Path.Combine(Application.dataPath, "../YOUR_RESOURCES")));
		try
		{
			// Creates the fixed subfolders up front; CreateDirectory does nothing for folders that
			// already exist.
			foreach (string folder in userFolders)
				Directory.CreateDirectory(Path.Combine(root, folder));

			// EnumerateFiles is not recursive, so only files directly in the root and in the
			// current player's folder are collected.
			AddPaths(root, paths);
			string player = Option_Manager.PlayerName;
			if (!string.IsNullOrEmpty(player))
				AddPaths(Path.Combine(root, player), paths);
		}
		catch (Exception e)
		{
			// An I/O failure keeps the paths gathered so far.
			Debug.LogWarning("YOUR_RESOURCES: cannot enumerate images: " + e.Message);
		}
		return new List<string>(paths);
	}

	private static void AddPaths(string folder, HashSet<string> paths)
	{
		if (!Directory.Exists(folder)) return;
		foreach (string file in Directory.EnumerateFiles(folder))
		{
			string ext = Path.GetExtension(file);
			// Only the extension is checked here; the content is checked later by
			// HasSafeDimensions and LoadImage.
			if (string.Equals(ext, ".png", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(ext, ".jpg", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(ext, ".jpeg", StringComparison.OrdinalIgnoreCase))
				paths.Add(Path.GetFullPath(file));
		}
	}

	private Texture2D TryLoadTexture(string path)
	{
		Texture2D encoded = null;
		Texture2D result = null;
		RenderTexture normalized = null;
		// Saved so the finally block restores the global render target and sRGB write state
		// whether the load succeeds or fails.
		RenderTexture previous = RenderTexture.active;
		bool oldSRGB = GL.sRGBWrite;
		try
		{
			byte[] bytes;
			using (var stream = File.OpenRead(path))
			{
				// Validate dimensions from the image header before Unity allocates a texture.
				if (stream.Length > 32L * 1024L * 1024L || !HasSafeDimensions(stream))
					throw new InvalidDataException("unsupported image or exceeds 32 MiB / 4096 pixels per side");
				// HasSafeDimensions moved the position, so rewind before reading the whole file.
				stream.Position = 0;
				using (var reader = new BinaryReader(stream))
					bytes = reader.ReadBytes((int)stream.Length);
			}

			// LoadImage replaces the 2x2 size with the image's own.
			encoded = new Texture2D(2, 2, TextureFormat.RGBA32, false);
			if (!encoded.LoadImage(bytes, true)) throw new InvalidDataException("image decode failed");

			int source = Math.Min(encoded.width, encoded.height);
			int size = Math.Min(source, Mathf.Clamp(maxTextureSize, 64, 512));
			normalized = RenderTexture.GetTemporary(size, size, 0, RenderTextureFormat.ARGB32);
			// Example: an 800x600 image gives source 600 and, with maxTextureSize 512, size 512;
			// scale (0.75, 1) and offset (0.125, 0) sample the centered 600x600 square.
			Vector2 scale = new Vector2((float)source / encoded.width, (float)source / encoded.height);
			// In linear color space, sRGB writing is on for the blit.
			GL.sRGBWrite = QualitySettings.activeColorSpace == ColorSpace.Linear;
			Graphics.Blit(encoded, normalized, scale, (Vector2.one - scale) * 0.5f);

			RenderTexture.active = normalized;
			result = new Texture2D(size, size, TextureFormat.RGBA32, false);
			// Copies the active render target into the CPU-side texture; Apply with true then
			// uploads it and frees that CPU copy.
			result.ReadPixels(new Rect(0, 0, size, size), 0, 0, false);
			result.Apply(false, true);
			result.name = Path.GetFileName(path);
			result.wrapMode = TextureWrapMode.Clamp;
			return result;
		}
		catch (Exception e)
		{
			// result exists here only if a later step threw, so the half-built texture is
			// destroyed.
			if (result != null) Destroy(result);
			Debug.LogWarning("YOUR_RESOURCES: skipped " + Path.GetFileName(path) + ": " + e.Message);
			return null;
		}
		finally
		{
			RenderTexture.active = previous;
			GL.sRGBWrite = oldSRGB;
			if (normalized != null) RenderTexture.ReleaseTemporary(normalized);
			// The full-size decoded texture is always discarded; only the square copy is kept.
			if (encoded != null) Destroy(encoded);
		}
	}

	/// <summary>
	/// Reads just the header for width and height and accepts only 1 to 4096 pixels per side; an
	/// unrecognized format returns false.
	/// </summary>
	internal static bool HasSafeDimensions(Stream stream)
	{
		// leaveOpen keeps the caller's stream usable after this reader is disposed.
		using (var reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true))
		{
			// 24 bytes covers the PNG signature plus the IHDR length, type, width and height.
			if (stream.Length < 24) return false;
			byte[] png = reader.ReadBytes(8);
			if (png[0] == 0x89 && png[1] == 0x50 && png[2] == 0x4E && png[3] == 0x47
				&& png[4] == 0x0D && png[5] == 0x0A && png[6] == 0x1A && png[7] == 0x0A)
			{
				// The first chunk must be IHDR with a data length of 13; width and height follow.
				if (ReadBigEndian(reader, 4) != 13 || ReadBigEndian(reader, 4) != 0x49484452L) return false;
				return SafeSize(ReadBigEndian(reader, 4), ReadBigEndian(reader, 4));
			}

			// Not PNG: rewind and try JPEG, which must begin with the FF D8 start marker.
			stream.Position = 0;
			if (reader.ReadByte() != 0xFF || reader.ReadByte() != 0xD8) return false;
			while (stream.Position < stream.Length)
			{
				if (reader.ReadByte() != 0xFF) return false;
				byte marker;
				// Extra FF bytes are fill before the marker code.
				do { marker = reader.ReadByte(); } while (marker == 0xFF);
				// End of image or start of scan before any frame header means no size was found.
				if (marker == 0xD9 || marker == 0xDA) return false;
				// TEM and restart markers have no length field.
				if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) continue;

				long length = ReadBigEndian(reader, 2);
				if (length < 2 || stream.Position + length - 2 > stream.Length) return false;
				// Frame markers C0 to CF carry the image size, except C4, C8 and CC, which are
				// other segment types.
				bool start = marker >= 0xC0 && marker <= 0xCF
					&& marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
				if (start)
				{
					if (length < 8) return false;
					// Skips the sample precision byte; the frame header stores height before
					// width.
					reader.ReadByte();
					long height = ReadBigEndian(reader, 2);
					return SafeSize(ReadBigEndian(reader, 2), height);
				}
				// The length counts its own two bytes, so skipping length - 2 reaches the next
				// marker.
				stream.Seek(length - 2, SeekOrigin.Current);
			}
		}
		return false;
	}

	private static long ReadBigEndian(BinaryReader reader, int bytes)
	{
		long value = 0;
		// Example: bytes 01 F4 give (1 << 8) | 0xF4 = 500.
		for (int i = 0; i < bytes; i++) value = (value << 8) | reader.ReadByte();
		return value;
	}

	private static bool SafeSize(long width, long height)
	{
		return width > 0 && height > 0 && width <= 4096 && height <= 4096;
	}

	public static bool JustOnce = false;
	public static List<Texture> UseTexture = new List<Texture>();

	// Leaving the game mode must not expose a partially populated static pool on
	// the next run. Released textures are destroyed; built-ins remain in the scene.
	private void OnDestroy()
	{
		// Stopping the coroutine first keeps it from adding to the pool after the clear below.
		StopAllCoroutines();
		foreach (Texture texture in ownedTextures)
			if (texture != null) Destroy(texture);
		ownedTextures.Clear();
		// Only the owner clears the shared pool and flags, so destroying a duplicate leaves the
		// owner's pool intact.
		if (owner != this) return;

		UseTexture.Clear();
		IsLoading = false;
		JustOnce = false;
		// Clearing owner lets the next Awake start a fresh load.
		owner = null;
	}
}
