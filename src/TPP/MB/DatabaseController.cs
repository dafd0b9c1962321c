/*
 * Looks up native database records by id: each public method forwards the id to a native entry
 * point only when the inherited usable flag is true, and otherwise returns a fixed fallback (empty
 * string, false or 0xFFFF). Names and texture paths come back from native code as 64-bit codes,
 * which are turned into text through the inherited GetNameID.
 */
namespace TPP.MB {

	public class DatabaseController : MBMCommon {

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvGetDataBaseNameLangMessageId")]
		private static extern ulong NtvGetDataBaseNameLangMessageId(ushort dataBaseId);

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvGetDataBaseIconTexturePathId")]
		private static extern ulong NtvGetDataBaseIconTexturePathId(ushort dataBaseId);

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvGetDataBaseImageTexturePathId")]
		private static extern ulong NtvGetDataBaseImageTexturePathId(ushort dataBaseId);

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvIsGotTruck")]
		private static extern bool NtvIsGotTruck(ushort truckDataId);

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvGetTruckDataBaseNameLangMessageId")]
		private static extern ulong NtvGetTruckDataBaseNameLangMessageId(ushort truckDataId);

		[System.Runtime.InteropServices.DllImport ("mgsvtppnative", EntryPoint = "NtvGetMissionGettableDesign")]
		private static extern ushort NtvGetMissionGettableDesign(ushort missionId);



		public static string GetDataBaseNameLangMessageId(ushort dataBaseId) {
			if (usable) {
				return GetNameID(NtvGetDataBaseNameLangMessageId(dataBaseId));
			}
			return string.Empty;
		}

		public static string GetDataBaseIconTexturePathId(ushort dataBaseId) {
			if (usable) {
				// The converted path is cut down to a bare file name, so "ui/tex/icon_a.ftex"
				// first loses everything through the last slash to give "icon_a.ftex", then loses
				// everything from the last dot to give "icon_a".
				string path = GetNameID(NtvGetDataBaseIconTexturePathId(dataBaseId));
				path = path.Substring(path.LastIndexOf("/") + 1);
				// With no dot, LastIndexOf gives -1, Max clamps it to 0 and the result is empty;
				// with no slash, adding one to the -1 keeps the whole string.
				path = path.Substring(0, UnityEngine.Mathf.Max(path.LastIndexOf("."), 0));
				return path;
			}
			return string.Empty;
		}

		public static string GetDataBaseImageTexturePathId(ushort dataBaseId) {
			if (usable) {
				// Same trimming as the icon path: the folder and extension are removed, and a name
				// without a dot ends up empty.
				string path = GetNameID(NtvGetDataBaseImageTexturePathId(dataBaseId));
				path = path.Substring(path.LastIndexOf("/") + 1);
				path = path.Substring(0, UnityEngine.Mathf.Max(path.LastIndexOf("."), 0));
				return path;
			}
			return string.Empty;
		}

		public static bool IsGotTruck(ushort truckDataId) {
			if (usable) {
				return NtvIsGotTruck(truckDataId);
			}
			return false;
		}

		public static string GetTruckDataBaseNameID(ushort truckDataId) {
			if (usable) {
				return GetNameID(NtvGetTruckDataBaseNameLangMessageId(truckDataId));
			}
			return string.Empty;
		}

		public static ushort GetMissionGettableDesign(ushort missionId) {
			if (usable) {
				return NtvGetMissionGettableDesign(missionId);
			}
			return 0xFFFF;
		}
	}
}
