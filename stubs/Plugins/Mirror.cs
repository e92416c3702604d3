// Stand-in for the Mirror networking package: imported and unused (the judging network has no peers here).
namespace Mirror {
	/// <summary>Placeholder so that the namespace exists.</summary>
	public class NetworkManager {
	}
}
