using System.Runtime.CompilerServices;

namespace RentaNex {
	public static class Program {
		/// <summary>
		/// Runs Main's static constructor, as loading the script did under Script#.
		/// </summary>
		public static void Main() {
			RuntimeHelpers.RunClassConstructor(typeof(Main).TypeHandle);
		}
	}
}
