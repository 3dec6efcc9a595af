// Stand-in for the SmartLocalization asset: the game only names the namespace (a `using`), so it
// holds one internal type that nothing calls.
namespace SmartLocalization {

	internal class LanguageManager {
	}
}
