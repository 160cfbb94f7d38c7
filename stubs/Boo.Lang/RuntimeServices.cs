// Stand-in for Boo's runtime (Boo.Lang.Runtime), which Unity ships: only the string concatenation
// that the game scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
