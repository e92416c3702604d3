// Stand-in for the Unity engine: UnityEngine.MonoBehaviour, the base of scripts (coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of scripts. The messages Awake, OnEnable, Start, Update, OnDisable and OnDestroy are found by
	/// reflection (any visibility) and are deliberately not declared here.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool __awoken;
		internal bool __enableSent;
		internal bool __started;

		/// <summary>Runs the routine up to its first yield now, then steps it each frame (see Coroutine).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (__gameObject == null || !__gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineLoop.AddCoroutine(c);
			c.step();
			return c;
		}

		/// <summary>Calls the parameterless method of that name (any visibility) after time seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			if (Lifecycle.FindMessage(GetType(), methodName) == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			EngineLoop.AddInvoke(this, methodName, time);
		}

		/// <summary>Cancels every pending Invoke of this behaviour.</summary>
		public void CancelInvoke()
		{
			EngineLoop.CancelInvokes(this);
		}

		public bool IsInvoking()
		{
			return EngineLoop.IsInvoking(this);
		}
	}
}
