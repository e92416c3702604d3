/*
 * Caches sprites by load path, along with a list of paths that failed to load and a last-access
 * time for each path, all guarded by one lock. loadObject is the main entry point. It returns a
 * cached sprite, returns null for a path already marked as an error, or loads the sprite from
 * Unity Resources or from a file's bytes and records it as a sprite or an error. Recording a new
 * sprite or error runs cleanOldResources, which removes stale paths from all three collections and
 * then unloads unused assets. Most static wrappers create the singleton on first use through Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class ISResourceMgr
{
	/// <summary>
	/// Seconds of real time since the last access after which an entry is removed; for example, a
	/// sprite last read at 10 s is dropped by a cleanup running at 70.5 s, since 60.5 &gt; 60.
	/// </summary>
	protected const float OLD_THRESHOLD = 60;

	/** The singleton instance of this class. */
	public static ISResourceMgr Instance;

	/** Thread lock. */
	protected object __lock = new object();

	/** The resources dictionary. */
	protected Dictionary<string, Sprite> __resources = new Dictionary<string, Sprite>();

	/** The resources last accesses */
	protected Dictionary<string, float> __lastAccess = new Dictionary<string, float>();

	/** The errors list (load paths). */
	protected List<string> __errors = new List<string>();

	// =================================================================
	// MANAGEMENT
	// =================================================================

	// -------------------------------------------------------
	// Returns true if the specified path resource exists.
	// -------------------------------------------------------
	public bool containsObject(string _path)
	{
		bool contains = false;
		lock (__lock) {
			contains = __resources.ContainsKey(_path);
		}
		return contains;
	}

	// -------------------------------------------------------
	// Returns the resource instance with the specified load path or null.
	// -------------------------------------------------------
	public Sprite findObject(string _path)
	{
		Sprite obj = null;
		// A missing path returns null and records no access time.
		if (containsObject(_path)) {
			lock (__lock) {
				obj = __resources[_path];
				// Reading refreshes the access time, so sprites in regular use survive cleanup.
				__lastAccess[_path] = Time.realtimeSinceStartup;
			}
		}

		return obj;
	}

	// -------------------------------------------------------
	// Puts the specified resource instance to the resources dictionary with the specified key.
	// -------------------------------------------------------
	public void addObject(string _path, Sprite _sprite)
	{
		// Null sprites and already cached paths are ignored, so the first sprite stored under a
		// path stays until it is removed.
		if (_sprite != null && !containsObject(_path)) {
			lock (__lock) {
				// The access time is set before cleanup runs, so the new entry is not treated as
				// old.
				setObjectLastAccess(_path);
				__resources.Add(_path, _sprite);

				// Check if error list contains this object
				if (__errors.Contains(_path)) {
					__errors.Remove(_path);
				}
			}

			// Age-based removal only runs when something new is recorded; reads alone never
			// trigger it.
			cleanOldResources();
		}
	}
	
	/// <summary>
	/// Adds or overwrites the current time for the path; callers hold the lock, since this method
	/// does not take it.
	/// </summary>
	protected void setObjectLastAccess(string _path)
	{
		if (!__lastAccess.ContainsKey(_path)) {
			__lastAccess.Add(_path, Time.realtimeSinceStartup);
		}
		else {
			__lastAccess[_path] = Time.realtimeSinceStartup;
		}
	}

	// -------------------------------------------------------
	// Returns true if the specified path resource is error.
	// -------------------------------------------------------
	public bool isError(string _path)
	{
		bool isError = false;
		lock (__lock) {
			isError = __errors.Contains(_path);	
		}
		return isError;
	}

	// -------------------------------------------------------
	// Adds path to the error list.
	// -------------------------------------------------------
	public void addError(string _path)
	{
		// Duplicate errors are ignored; the error gets an access time so it expires like a sprite,
		// after which loadObject tries the path again.
		if (!isError(_path)) {
			lock (__lock) {
				setObjectLastAccess(_path);
				__errors.Add(_path);
			}
			cleanOldResources();
		}
	}

	protected void cleanOldResources()
	{
		// Candidates are collected first and removed afterwards, because a Dictionary cannot be
		// modified while it is being enumerated.
		List<string> toDelete = new List<string>();
		float currentTime = Time.realtimeSinceStartup;
		lock (__lock) {
			foreach (KeyValuePair<string, float> kvp in __lastAccess) {
				if (currentTime - kvp.Value > OLD_THRESHOLD) {
					toDelete.Add(kvp.Key);
				}
			}
		}

		cleanResources(toDelete);
		// Runs on every call, even when nothing was removed.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Removes each path from the sprite cache, the error list and the access-time map; paths
	/// absent from any of them are skipped or tolerated.
	/// </summary>
	protected void cleanResources(List<string> _toDelete)
	{
		if (_toDelete.Count > 0) {
			lock (__lock) {
				for (int i=0; i<_toDelete.Count; i++) {
					if (__resources.ContainsKey(_toDelete[i])) {
						__resources.Remove(_toDelete[i]);
					}

					if (__errors.Contains(_toDelete[i])) {
						__errors.Remove(_toDelete[i]);
					}
					
					__lastAccess.Remove(_toDelete[i]);
				}
			}
		}
	}

	/// <summary>
	/// Only sprite keys are scanned; for example, "icons/" removes "icons/a" and "icons/b", and an
	/// empty _id matches every key. Returns how many were removed.
	/// </summary>
	public int removeResourcesStartingWith(string _id)
	{
		List<string> toDelete = new List<string>();
		lock (__lock) {
			foreach (KeyValuePair<string, Sprite> kvp in __resources) {
				if (kvp.Key.StartsWith(_id)) {
					toDelete.Add(kvp.Key);
				}
			}
		}

		cleanResources(toDelete);
		return toDelete.Count;
	}
	
	public static int RemoveResourcesStartingWith(string _id)
	{
		// Does not create the singleton, unlike the wrappers below.
		if (Instance == null) return 0;
		return Instance.removeResourcesStartingWith(_id);
	}

	// -------------------------------------------------------
	// Load Object from the specified path.
	// -------------------------------------------------------
	public Sprite loadObject(string _path, bool _fromResources = true, bool _addToResources = true)
	{
		Sprite sprite = findObject(_path);
		if (sprite == null) {
			// A known failure returns null without another load attempt until its error entry
			// expires.
			if (isError(_path)) {
				return null;
			}

			// Load resource
			if (_fromResources) {
				// Load from resources
				sprite = Resources.Load(_path, typeof(Sprite)) as Sprite;
			}
			else {
				// Otherwise _path is read as a file; LoadImage resizes the 1x1 placeholder
				// texture, and the sprite covers the whole image with a centered pivot.
				byte[] bytes = ISUtils.FileToByteArray(_path);
				if (bytes != null) {
					// using Texture loading
					Texture2D texture = new Texture2D(1, 1);
					texture.LoadImage(bytes);
					sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				}
				else {
					Debug.LogError("Can't load object => " + _path);
				}
			}

			// Add sprite to resources
			if (_addToResources) {
				// With _addToResources false, neither success nor failure is recorded, so the next
				// call loads again.
				if (sprite != null) {
					addObject(_path, sprite);
				}
				else {
					addError(_path);
				}
			}
		}

		return sprite;
	}

	// =================================================================
	// API
	// =================================================================

	public static void Init()
	{
		if (Instance == null) {
			Instance = new ISResourceMgr();
		}
	}
	
	public static void AddSprite(string _path, Sprite _sprite)
	{
		Init();
		Instance.addObject(_path, _sprite);
	}

	public static void AddError(string _path)
	{
		Init();
		Instance.addError(_path);
	}

	public static Sprite FindSprite(string _path)
	{
		Init();
		return Instance.findObject(_path);
	}

	public static bool IsError(string _path)
	{
		Init();
		return Instance.isError(_path);
	}
	
	public static Sprite LoadSprite(string _path, bool _fromResources = true, bool _addToResources = true)
	{
		Init();
		return Instance.loadObject(_path, _fromResources, _addToResources);
	}
	
	public static Sprite LoadSpriteFromTileset(string _path, string _name, int _index)
	{
		// Bypasses the cache: it loads every sprite under the path and returns the one at _index,
		// or null past the end.
		Sprite[] sprites = Resources.LoadAll<Sprite>(BuildPath(_path, _name));
		if (_index < sprites.Length) {
			return sprites[_index];
		}
		return null;
	}
	
	protected static string BuildPath(string _path, string _name)
	{
		// Resources paths have no extension, so for example ("tiles", "set.png") becomes
		// "tiles/set"; every occurrence of either extension is removed.
		return (_path + "/" + _name).Replace(".jpg", "").Replace(".png", "");
	}
}
