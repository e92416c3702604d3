// Stand-in for Firebase: files import the namespaces and use nothing from them (analytics log to the console).
namespace Firebase {
	/// <summary>Placeholder so that the namespace exists.</summary>
	public class FirebaseApp {
	}
}

namespace Firebase.Analytics {
	/// <summary>Placeholder so that the namespace exists.</summary>
	public class FirebaseAnalytics {
	}
}
