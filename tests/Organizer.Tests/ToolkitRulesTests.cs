using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The screen rules the jobs rest on: back through the history with return values, canClose refusing a switch.</summary>
[Collection("engine")]
public class ToolkitRulesTests {
	/// <summary>A screen of the scene that records how it was opened and whether it lets the user leave.</summary>
	class RecordingScreen : ISUIScreenController {
		readonly string __code;
		public Dictionary<string, object> Opened;
		public bool AllowClose = true;

		public RecordingScreen(string _code) : base(BSApp.Instance, ISUIController.Instance) {
			__code = _code;
			GameObject view = new GameObject(_code);
			view.SetActive(false);
			view.transform.SetParent(ISUIController.Instance.transform, false);
			view.AddComponent<BSAppScreenPageView>();
			ISUIController.Instance.addScreenController(this);
		}

		public override string getScreenCode() { return __code; }

		protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
			Opened = _params;
			base.openRaw(_params, _fromReload);
		}

		/// <summary>
		/// The answer is queued rather than given at once, so a switch resolves only once the loop
		/// runs.
		/// </summary>
		public override void canClose(Action<bool> _callback) { ISEventProcessor.QueueEvent(_callback, AllowClose); }
	}

	[Fact]
	public void BackReturnsToTheSameParamsWithTheReturnValues() {
		using (AppSession app = new AppSession()) {
			RecordingScreen a = new RecordingScreen("test_a");
			RecordingScreen b = new RecordingScreen("test_b");
			ISUIController ui = ISUIController.Instance;
			Dictionary<string, object> aParams = new Dictionary<string, object> { { "k", "a" } };
			ui.showScreen("test_a", aParams);
			EngineLoop.RunUntilIdle();
			ui.updateCurrentScreenParamsValue("x", 1);
			ui.showScreen("test_b");
			EngineLoop.RunUntilIdle();
			// Cleared so that the asserts prove going back reopened screen a.
			a.Opened = null;

			ui.gotoPreviousScreen("", new Dictionary<string, object> { { "ret", 5 } });
			EngineLoop.RunUntilIdle();

			Assert.Equal("test_a", ui.getCurrentScreenName());
			// Back reuses the very dictionary passed in, keeping the "x" set while a was open and
			// adding the return values.
			Assert.Same(aParams, a.Opened);
			Assert.Equal(1, a.Opened["x"]);
			Assert.Equal(5, a.Opened["ret"]);

			// With b refusing to close, a switch to a must leave b current.
			b.AllowClose = false;
			ui.showScreen("test_b");
			EngineLoop.RunUntilIdle();
			ui.showScreen("test_a");
			EngineLoop.RunUntilIdle();
			Assert.Equal("test_b", ui.getCurrentScreenName());
		}
	}
}
