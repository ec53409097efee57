// Stand-in for the UMGLA namespace of the Umeng game SDK. src/ShopManager.cs imports it but uses
// nothing from it; a namespace reaches another assembly only through a type, so it holds one empty class.
namespace UMGLA {
	internal static class Placeholder {
	}
}
