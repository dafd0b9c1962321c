/*
 * Wraps the native resource store for managed callers. It covers per-resource usable and
 * processing counts, cost and sale checks, display message ids, texture names, and parameter
 * structs the native side fills in. Each ResourceId is narrowed to byte before it reaches the
 * native code. Each public method checks the inherited usable flag first; when it is false, the
 * method does nothing or returns 0, false, an empty array, string.Empty, RESOURCE_CATEGORY_INVALID
 * or a default struct. Bulk queries read into a fixed-size buffer and return a copy trimmed to the
 * count the native side reports, and text lookups turn a native 64-bit id into a string through
 * GetNameID.
 */
using System.Runtime.InteropServices;
using TPP.MB.Regist;
using UnityEngine;

namespace TPP.MB
{
	public class ResourceController : MBMCommon
	{
		/// <summary>
		/// containerVisual is passed to the native add call along with the count. It is only
		/// forwarded here and never read on the managed side.
		/// </summary>
		[DllImport("mgsvtppnative", EntryPoint="NtvAddResource")]
		private static extern void NtvAddResource(byte resourceId, int incrementCount, ContainerVisual containerVisual);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetResourceUsableCount")]
		private static extern int NtvGetResourceUsableCount(byte resourceId);
		[DllImport("mgsvtppnative", EntryPoint="NtvSetResourceUsableCount")]
		private static extern void NtvSetResourceUsableCount(byte resourceId, int usableCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvAddResourceUsableCount")]
		private static extern void NtvAddResourceUsableCount(byte resourceId, int addUsableCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetResourceProcessingCount")]
		private static extern int NtvGetResourceProcessingCount(byte resourceId);
		[DllImport("mgsvtppnative", EntryPoint="NtvSetResourceProcessingCount")]
		private static extern void NtvSetResourceProcessingCount(byte resourceId, int processingCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvAddResourceProcessingCount")]
		private static extern void NtvAddResourceProcessingCount(byte resourceId, int addProcessingCount);
		/// <summary>
		/// The Out attribute copies the native writes back into the caller's int array. No size
		/// parameter is declared, so the native side decides how many slots to write, and the
		/// managed caller must supply a large enough buffer.
		/// </summary>
		[DllImport("mgsvtppnative", EntryPoint="NtvGetAllResourceUsableCount")]
		private static extern byte NtvGetAllResourceUsableCount([MarshalAs(UnmanagedType.LPArray), Out] int[] outResources);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetAllMaterialProcessingCount")]
		private static extern byte NtvGetAllMaterialProcessingCount([MarshalAs(UnmanagedType.LPArray), Out] int[] outResources);
		[DllImport("mgsvtppnative", EntryPoint="NtvCanPayResourceCost")]
		private static extern bool NtvCanPayResourceCost(byte resourceId, int resourceCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvPayResourceCost")]
		private static extern void NtvPayResourceCost(byte resourceId, int resourceCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvCanSaleResource")]
		private static extern bool NtvCanSaleResource(byte resourceId, int resourceCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvSaleResource")]
		private static extern void NtvSaleResource(byte resourceId, int resourceCount);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetResourceNameLangMessageId")]
		private static extern ulong NtvGetResourceNameLangMessageId(byte resourceId);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetResourceInfoLangMessageId")]
		private static extern ulong NtvGetResourceInfoLangMessageId(byte resourceId);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetBeforeResourceIconTexturePathId")]
		private static extern ulong NtvGetBeforeResourceIconTexturePathId(byte resourceId, bool before);
		[DllImport("mgsvtppnative", EntryPoint="NtvGetBeforeResourceImageTexturePathId")]
		private static extern ulong NtvGetBeforeResourceImageTexturePathId(byte resourceId, bool before);
		[DllImport("mgsvtppnative", EntryPoint="NtvResourceIdToResourceCategory")]
		private static extern ResourceCategory NtvResourceIdToResourceCategory(byte resourceId);
		/// <summary>
		/// The out struct is filled entirely by the native call, so ResourceParam's managed layout
		/// must match the native one.
		/// </summary>
		[DllImport("mgsvtppnative", EntryPoint="NtvGetResourceParam")]
		private static extern void NtvGetResourceParam(out ResourceParam outParam, byte resourceId);
		[DllImport("mgsvtppnative", EntryPoint="NtvCreateMbsContainerParam2")]
		private static extern void NtvCreateMbsContainerParam2(out MbsContainerCountParam param, ClusterCategory mbmClusterCategory);
		[DllImport("mgsvtppnative", EntryPoint="NtvCreateMbsPlacementParam")]
		private static extern void NtvCreateMbsPlacementParam(out MbsPlacementCountParam param);

		public static void AddResource(ResourceId resourceId, int incrementCount, ContainerVisual containerVisual)
		{
			if (usable)
			{
				NtvAddResource((byte)resourceId, incrementCount, containerVisual);
			}
		}

		public static int GetResourceUsableCount(ResourceId resourceId)
		{
			return usable ? NtvGetResourceUsableCount((byte)resourceId) : 0;
		}

		public static void SetResourceUsableCount(ResourceId resourceId, int usableCount)
		{
			if (usable)
			{
				NtvSetResourceUsableCount((byte)resourceId, usableCount);
			}
		}

		/// <summary>
		/// Passes a delta rather than a new total, unlike SetResourceUsableCount. The sign of
		/// addUsableCount is forwarded as is, with no add and subtract split.
		/// </summary>
		public static void AddResourceUsableCount(ResourceId resourceId, int addUsableCount)
		{
			if (usable)
			{
				NtvAddResourceUsableCount((byte)resourceId, addUsableCount);
			}
		}

		public static int GetResourceProcessingCount(ResourceId resourceId)
		{
			return usable ? NtvGetResourceProcessingCount((byte)resourceId) : 0;
		}

		public static void SetResourceProcessingCount(ResourceId resourceId, int processingCount)
		{
			if (usable)
			{
				NtvSetResourceProcessingCount((byte)resourceId, processingCount);
			}
		}

		public static void AddResourceProcessingCount(ResourceId resourceId, int addProcessingCount)
		{
			if (usable)
			{
				NtvAddResourceProcessingCount((byte)resourceId, addProcessingCount);
			}
		}

		/// <summary>
		/// Returns one usable count per resource, in the order the native side writes them, trimmed
		/// to the count it reports.
		/// </summary>
		public static int[] GetAllResourceUsableCount()
		{
			if (usable)
			{
				// A 128-slot buffer is the most this method reads. The native call writes up to
				// that many counts into it.
				int[] array = new int[128];
				array.Initialize();

				// The byte return is the number of valid entries. For example, 40 means slots 0 to
				// 39 hold data and the rest are ignored.
				byte count = NtvGetAllResourceUsableCount(array);
				// Copying into an exactly sized array means callers can use result.Length as the
				// resource count. With a count of 0 they get an empty array.
				int[] result = new int[count];

				for (int i = 0; i < count; i++)
                {
					result[i] = array[i];
				}

				return result;
			}

			return new int[0];
		}

		public static int[] GetAllMaterialProcessingCount()
		{
			if (usable)
			{
				// Works like GetAllResourceUsableCount, but with a 16-slot buffer for material
				// processing counts.
				int[] array = new int[16];
				array.Initialize();

				byte count = NtvGetAllMaterialProcessingCount(array);
				int[] result = new int[count];

				for (int i = 0; i < count; i++)
				{
					result[i] = array[i];
				}

				return result;
			}

			return new int[0];
		}

		/// <summary>
		/// Only asks whether the cost can be paid, changing nothing. PayResourceCost does not call
		/// this check itself, so a caller that needs the guarantee checks first.
		/// </summary>
		public static bool CanPayResourceCost(ResourceId resourceId, int resourceCount)
		{
			return usable ? NtvCanPayResourceCost((byte)resourceId, resourceCount) : false;
		}

		public static void PayResourceCost(ResourceId resourceId, int resourceCount)
		{
			if (usable)
			{
				NtvPayResourceCost((byte)resourceId, resourceCount);
			}
		}

		/// <summary>
		/// Only asks whether the sale is possible. SaleResource performs it and is not guarded by
		/// this check here.
		/// </summary>
		public static bool CanSaleResource(ResourceId resourceId, int resourceCount)
		{
			return usable ? NtvCanSaleResource((byte)resourceId, resourceCount) : false;
		}

		public static void SaleResource(ResourceId resourceId, int resourceCount)
		{
			if (usable)
			{
				NtvSaleResource((byte)resourceId, resourceCount);
			}
		}

		/// <summary>
		/// The native side returns a 64-bit id, and GetNameID turns it into the message-id string.
		/// When usable is false, string.Empty is returned.
		/// </summary>
		public static string GetResourceNameLangMessageId(ResourceId resourceId)
		{
			return usable ? GetNameID(NtvGetResourceNameLangMessageId((byte)resourceId)) : string.Empty;
		}

		public static string GetResourceInfoLangMessageId(ResourceId resourceId)
		{
			return usable ? GetNameID(NtvGetResourceInfoLangMessageId((byte)resourceId)) : string.Empty;
		}

		/// <summary>
		/// Returns just the file name without directory or extension from the native texture path,
		/// chosen by the before flag.
		/// </summary>
		public static string GetBeforeResourceIconTexturePath(ResourceId resourceId, bool before)
		{
			if (usable)
			{
				string n = GetNameID(NtvGetBeforeResourceIconTexturePathId((byte)resourceId, before));
				// Drops everything up to and including the last slash. For example,
				// "ui/res/ore_a.tex" becomes "ore_a.tex". If there is no slash, LastIndexOf gives
				// -1 and the +1 keeps the whole string.
				n = n.Substring(n.LastIndexOf("/") + 1);
				// Keeps the text before the last dot, so "ore_a.tex" becomes "ore_a". Mathf.Max
				// clamps a missing dot's -1 to 0, so a name with no dot comes back as an empty
				// string.
				n = n.Substring(0, Mathf.Max(n.LastIndexOf("."), 0));
				return n;
			}
			return string.Empty;
		}

		/// <summary>
		/// Trims the image texture path the same way as the icon path: the last slash and
		/// everything before it go, then the text from the last dot onward.
		/// </summary>
		public static string GetBeforeResourceImageTexturePath(ResourceId resourceId, bool before)
		{
			if (usable)
			{
				string n = GetNameID(NtvGetBeforeResourceImageTexturePathId((byte)resourceId, before));
				n = n.Substring(n.LastIndexOf("/") + 1);
				n = n.Substring(0, Mathf.Max(n.LastIndexOf("."), 0));
				return n;
			}
			return string.Empty;
		}

		/// <summary>
		/// RESOURCE_CATEGORY_INVALID is returned only when usable is false. Otherwise the native
		/// category is returned unchanged.
		/// </summary>
		public static ResourceCategory ResourceIdToResourceCategory(ResourceId resourceId)
		{
			return usable ? NtvResourceIdToResourceCategory((byte)resourceId) : ResourceCategory.RESOURCE_CATEGORY_INVALID;
		}

		public static ResourceParam GetResourceParam(ResourceId resourceId)
		{
			if (usable) 
			{
				// The local starts as default and the native call overwrites it through the out
				// parameter. When usable is false, callers get an all-default struct instead.
				ResourceParam outParam = default(ResourceParam);
				NtvGetResourceParam(out outParam, (byte)resourceId);
				return outParam;
			}
			return default(ResourceParam);
		}

		/// <summary>
		/// Has the native side fill container counts for one cluster category. The result is a
		/// default struct when usable is false.
		/// </summary>
		public static MbsContainerCountParam CreateMbsContainerParam2(ClusterCategory mbmClusterCategory)
		{
			if (usable)
			{
				MbsContainerCountParam param = default(MbsContainerCountParam);
				NtvCreateMbsContainerParam2(out param, mbmClusterCategory);
				return param;
			}
			return default(MbsContainerCountParam);
		}

		/// <summary>
		/// Works like CreateMbsContainerParam2 with no category argument: the native side fills the
		/// whole placement-count struct.
		/// </summary>
		public static MbsPlacementCountParam CreateMbsPlacementParam()
		{
			if (usable)
			{
				MbsPlacementCountParam param = default(MbsPlacementCountParam);
				NtvCreateMbsPlacementParam(out param);
				return param;
			}
			return default(MbsPlacementCountParam);
		}
	}
}
