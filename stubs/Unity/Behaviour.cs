// Stand-in for the Unity engine: UnityEngine.Behaviour, a component that can be enabled or disabled.
namespace UnityEngine
{
	/// <summary>A component with an enabled flag; enabling/disabling sends OnEnable/OnDisable to MonoBehaviours.</summary>
	public class Behaviour : Component
	{
		internal bool __enabled = true;

		public bool enabled
		{
			get { return __enabled; }
			set
			{
				if (__enabled == value)
					return;
				__enabled = value;
				Lifecycle.EnabledChanged(this);
			}
		}
	}
}
