// Stand-in for Boo's runtime library (Boo.Lang), which no registry serves: only the call that
// CoinAct makes, joining two values into a string.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}
