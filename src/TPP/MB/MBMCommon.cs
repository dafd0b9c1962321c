/*
 * Shared base for the native-backed controllers: converts between 64-bit text codes and strings
 * through native calls, each guarded by the usable flag.
 */
using System.Text;

namespace TPP.MB {

	public class MBMCommon {

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvTextConv")]
		private static extern void NtvTextConv(StringBuilder buf, uint bufSize, ulong code);

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvCodeConv", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern ulong NtvCodeConv(string text, uint bufSize);



		static MBMCommon() {
		}


		static private bool? buf;
		protected static bool usable {
			get {
				// The flag is filled on first read and set to true, so the guarded branches here
				// and in derived classes run.
				if (buf == null) {
					buf = true;
				}
				return buf.Value;
			}
		}

		public static string GetNameID(ulong code) {
			if (usable) {
				// The buffer's capacity of 512 is passed along, so the native side has a bound for
				// how much it writes.
				StringBuilder stringBuilder = new StringBuilder(512);
				NtvTextConv(stringBuilder, (uint)stringBuilder.Capacity, code);
				return stringBuilder.ToString();
			}
			return string.Empty;
		}

		public static ulong GetCode(string text) {
			if (usable) {
				// A null text throws at text.Length before the native call.
				return NtvCodeConv(text, (uint)text.Length);
			}
			return 0;
		}
	}
}
