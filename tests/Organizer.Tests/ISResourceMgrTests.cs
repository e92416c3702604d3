/*
 * Tests the cache in simulated time. Each test resets the engine loop and then runs frames instead
 * of waiting. The first test follows one missing path from its error to a successful load. The
 * second keeps one of two entries alive by looking it up.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The sprite cache's rules: a failed path is not retried until its error entry expires, and idle entries
/// are dropped when something new is added.
/// </summary>
[Collection("engine")]
public class ISResourceMgrTests {
	static void RunSeconds(float _seconds) {
		// The cast truncates, so the extra frame makes the simulated time reach at least _seconds.
		// For example, 61 s at 0.5 s per frame gives 122 + 1 frames.
		int frames = (int)(_seconds / Time.deltaTime) + 1;
		for (int i = 0; i < frames; i++) EngineLoop.RunFrame();
	}

	static string WriteImage(string _path) {
		Texture2D tex = new Texture2D(4, 2);
		File.WriteAllBytes(_path, tex.EncodeToJPG());
		return _path;
	}

	[Fact]
	public void FailedPathIsRetriedOnlyAfterItsErrorExpires() {
		EngineLoop.Reset();
		ISResourceMgr mgr = new ISResourceMgr();
		string path = Path.Combine(Path.GetTempPath(), "isres_" + System.Guid.NewGuid().ToString("N") + ".png");

		Assert.Null(mgr.loadObject(path, false));
		Assert.True(mgr.isError(path));

		WriteImage(path);
		Assert.Null(mgr.loadObject(path, false));

		// The retry comes only after 61 s and an unrelated addition, since adding is what gives
		// the manager a chance to drop the expired error entry.
		RunSeconds(61);
		mgr.addError("other");
		Sprite sprite = mgr.loadObject(path, false);
		Assert.NotNull(sprite);
		Assert.Equal(4, sprite.texture.width);
		File.Delete(path);
	}

	[Fact]
	public void IdleEntriesAreDroppedWhenSomethingIsAdded() {
		EngineLoop.Reset();
		ISResourceMgr mgr = new ISResourceMgr();
		Sprite sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		mgr.addObject("old", sprite);
		mgr.addObject("used", sprite);

		// The lookup at 40 s refreshes "used". At the add, "old" has been idle about 70 s and
		// "used" only about 30 s, so only "old" goes.
		RunSeconds(40);
		Assert.NotNull(mgr.findObject("used"));
		RunSeconds(30);
		mgr.addObject("new", sprite);

		Assert.False(mgr.containsObject("old"));
		Assert.True(mgr.containsObject("used"));
		Assert.True(mgr.containsObject("new"));
	}
}
