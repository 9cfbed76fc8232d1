// Starts the program as the page does, runs each test and ends with "N passed, N failed".
using System.Reflection;
using System.Runtime.InteropServices.JavaScript;
using System.Threading.Tasks;

namespace Tests {
	static partial class Runner {
		static async Task Main() {
			RentaNex.Program.Main();
			int passed = 0, failed = 0;
			foreach (var type in new[] { typeof(PageTests), typeof(UriTests) })
				foreach (var test in type.GetMethods(BindingFlags.Public | BindingFlags.Static)) {
					try {
						await (test.Invoke(null, null) as Task ?? Task.CompletedTask);
						passed++;
					} catch (Exception e) {
						failed++;
						Console.WriteLine("FAIL " + test.Name + ": " + (e.InnerException ?? e).Message);
					}
				}
			Console.WriteLine(passed + " passed, " + failed + " failed");
		}

		/// <summary>
		/// Runs the script in the page and returns its value.
		/// </summary>
		[JSImport("globalThis.eval")]
		[return: JSMarshalAs<JSType.Any>]
		internal static partial object Page(string script);
	}
}
