/*
 * Exposes staff data and staff operations from the native library mgsvtppnative to managed code as
 * static methods on StaffController. Each public method first checks the inherited usable flag.
 * When the flag is set, the method calls a matching DllImport entry and casts StaffIndex, StaffId
 * and the other wrapper types to and from plain integers at the boundary. When it is not set, the
 * method returns a fixed fallback value (zero, false, empty, an INVALID constant or another
 * constant) and never reaches native code. No fields are declared here, so every value read or
 * written lives behind the native calls, and name lookups go through the inherited GetNameID.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace TPP
{
    namespace MB
    {
        /// <summary>
        /// A static-only facade. It relies on usable and GetNameID, which come from MBMCommon
        /// rather than from this class.
        /// </summary>
        public class StaffController : MBMCommon
        {
            #region API

            [DllImport("mgsvtppnative")]
            static extern ushort NtvAddDefaultStaff(out bool success);
            /// <summary>
            /// Wraps the raw ushort that native code returns as a StaffIndex. The index is only
            /// meaningful when success comes back true, so callers must check success before using
            /// it.
            /// </summary>
            public static StaffIndex AddDefaultStaff(out bool success)
            {
                if (usable)
                {
                    return new StaffIndex(NtvAddDefaultStaff(out success));
                }

                // With usable false, the out flag is forced to false and index 0 is returned.
                // Index 0 cannot be told apart from a real slot, so only success says whether
                // anything was added.
                success = false;
                return new StaffIndex(0);
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvDataToSetStaff(ushort index, uint header, uint seed, uint status_s, ushort status_n);
            /// <summary>
            /// Each wrapper is narrowed by its explicit cast to the width the native entry takes:
            /// header, seed and status_s go as uint and status_n as ushort. These are the same
            /// widths that GetHeader, GetSeed, GetStatusSync and GetStatusNoSync read, so values
            /// taken from those getters can be passed straight back here.
            /// </summary>
            public static bool DataToSetStaff(StaffIndex index, StaffSvarsHeader header,
                                              StaffSvarsSeed seed, StaffSvarsStatusSync status_s,
                                              StaffSvarsStatusNoSync status_n)
            {
                if (usable)
                {
                    return NtvDataToSetStaff((ushort)index, (uint)header,
                                             (uint)seed, (uint)status_s, (ushort)status_n);
                }
                // Reports failure without writing anything when usable is false.
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvRemoveStaffAll();
            public static void RemoveStaffAll()
            {
                if (usable)
                {
                    // Does nothing when usable is false. Callers get no signal that the removal
                    // was skipped.
                    NtvRemoveStaffAll();
                }
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffCount(ushort count);
            /// <summary>
            /// The int count is cast to ushort in an unchecked context, so only its low 16 bits
            /// reach native code. For example, 70000 arrives as 70000 - 65536 = 4464, and -1
            /// arrives as 65535.
            /// </summary>
            public static void SetStaffCount(int count)
            {
                if (usable)
                {
                    NtvSetStaffCount((ushort)count);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetStaffCount();
            public static int GetStaffCount()
            {
                if (usable)
                {
                    // The native ushort is widened to int, so the result is always in 0..65535.
                    return (int)NtvGetStaffCount();
                }
                return 0;
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetStaffCountLimit();
            public static int GetStaffCountLimit()
            {
                if (usable)
                {
                    return (int)NtvGetStaffCountLimit();
                }
                // The fallback limit is StaffIndex.STAFF_COUNT_MAX narrowed to ushort and then
                // widened to int. Together with the 0 fallback of GetStaffCount, the count never
                // exceeds the limit when usable is false.
                return (ushort)StaffIndex.STAFF_COUNT_MAX;
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetMainSectionTotalStaffCount();
            /// <summary>
            /// Follows the same count/limit pattern as GetStaffCount and GetStaffCountLimit, both
            /// here and in the special contract pair below. Counts fall back to 0 and limits to
            /// STAFF_COUNT_MAX, so with usable false each count stays within its limit.
            /// </summary>
            public static int GetMainSectionTotalStaffCount()
            {
                if (usable)
                {
                    return (int)NtvGetMainSectionTotalStaffCount();
                }
                return 0;
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetMainSectionTotalStaffCountLimit();
            public static int GetMainSectionTotalStaffCountLimit()
            {
                if (usable)
                {
                    return (int)NtvGetMainSectionTotalStaffCountLimit();
                }
                return (ushort)StaffIndex.STAFF_COUNT_MAX;
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetSpecialContractStaffCount();
            public static int GetSpecialContractStaffCount()
            {
                if (usable)
                {
                    return (int)NtvGetSpecialContractStaffCount();
                }
                return 0;
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetSpecialContractStaffCountLimit();
            public static int GetSpecialContractStaffCountLimit()
            {
                if (usable)
                {
                    return (int)NtvGetSpecialContractStaffCountLimit();
                }
                return (ushort)StaffIndex.STAFF_COUNT_MAX;
            }

            [DllImport("mgsvtppnative")]
            static extern uint NtvGetHeader(ushort staffIndex);
            /// <summary>
            /// The header, seed and two status getters each wrap the raw native word in its struct.
            /// With usable false, each builds the struct from 0 rather than reporting an error, so
            /// a zero value is all a caller sees.
            /// </summary>
            public static StaffSvarsHeader GetHeader(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return new StaffSvarsHeader(NtvGetHeader((ushort)staffIndex));
                }
                return new StaffSvarsHeader(0);
            }

            [DllImport("mgsvtppnative")]
            static extern uint NtvGetSeed(ushort staffIndex);
            public static StaffSvarsSeed GetSeed(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return new StaffSvarsSeed(NtvGetSeed((ushort)staffIndex));
                }
                return new StaffSvarsSeed(0);
            }

            [DllImport("mgsvtppnative")]
            static extern uint NtvGetStatusSync(ushort staffIndex);
            public static StaffSvarsStatusSync GetStatusSync(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return new StaffSvarsStatusSync(NtvGetStatusSync((ushort)staffIndex));
                }
                return new StaffSvarsStatusSync(0);
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetStatusNoSync(ushort staffIndex);
            public static StaffSvarsStatusNoSync GetStatusNoSync(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return new StaffSvarsStatusNoSync(NtvGetStatusNoSync((ushort)staffIndex));
                }
                return new StaffSvarsStatusNoSync(0);
            }

            [DllImport("mgsvtppnative")]
            static extern ulong NtvStaffIndexToStaffId(ushort staffIndex);
            public static StaffId StaffIndexToStaffId(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // Widens the ushort index into a 64-bit StaffId. The fallback is the named
                    // STAFF_ID_INVALID constant rather than a zero-built id.
                    return new StaffId(NtvStaffIndexToStaffId((ushort)staffIndex));
                }
                return StaffId.STAFF_ID_INVALID;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvCheckGenuineStaff(ushort staffIndex);
            public static bool CheckGenuineStaff(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // Returns false when usable is false, so no index counts as genuine when
                    // native code is unavailable.
                    return NtvCheckGenuineStaff((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvFindStaffByStaffId(out ushort outIndex, ulong id);
            /// <summary>
            /// The result is a found/not-found flag. The out index is always assigned, so the
            /// method compiles with an out parameter on every path, but it only holds a found slot
            /// when true is returned.
            /// </summary>
            public static bool FindStaffByStaffId(out StaffIndex outStaffIndex, StaffId id)
            {
                if (usable)
                {
                    ushort index;
                    // The raw ushort is wrapped only after native code reports a match. A native
                    // miss falls through to the same default as the usable-false case.
                    if (NtvFindStaffByStaffId(out index, (ulong)id))
                    {
                        outStaffIndex = new StaffIndex(index);
                        return true;
                    }
                }
                // Both a native miss and usable being false end here with index 0 and false. Index
                // 0 is therefore not evidence of a match.
                outStaffIndex = new StaffIndex(0);
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvFindStaffByUniqueTypeId(out ushort outIndex, byte unique);
            /// <summary>
            /// Works the same way as FindStaffByStaffId, but the StaffUniqueTypeId is narrowed to a
            /// byte before the native call.
            /// </summary>
            public static bool FindStaffByUniqueTypeId(out StaffIndex outStaffIndex, StaffUniqueTypeId id)
            {
                if (usable)
                {
                    ushort index;
                    if (NtvFindStaffByUniqueTypeId(out index, (byte)id))
                    {
                        outStaffIndex = new StaffIndex(index);
                        return true;
                    }
                }
                outStaffIndex = new StaffIndex(0);
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern StaffType NtvGetStaffStaffType(ushort staffIndex);
            /// <summary>
            /// The native entry returns the StaffType enum directly, so no wrapping is needed. The
            /// fallback is STAFF_TYPE_INVALID.
            /// </summary>
            public static StaffType GetStaffStaffType(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffStaffType((ushort)staffIndex);
                }
                return StaffType.STAFF_TYPE_INVALID;
            }

            [DllImport("mgsvtppnative")]
            static extern StaffSectionRank NtvGetStaffBaseRank(ushort staffIndex);
            /// <summary>
            /// The native entry returns the rank enum directly. The fallback is
            /// STAFF_SECTION_RANK_INVALID.
            /// </summary>
            public static StaffSectionRank GetStaffBaseRank(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffBaseRank(((ushort)staffIndex));
                }
                return StaffSectionRank.STAFF_SECTION_RANK_INVALID;
            }

            [DllImport("mgsvtppnative")]
            static extern StaffRandomRangeId NtvGetStaffRandomRangeId(ushort staffIndex);
            public static StaffRandomRangeId GetStaffRandomRangeId(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffRandomRangeId((ushort)staffIndex);
                }
                // Unlike its neighbours, this getter falls back to an ordinary value,
                // STAFF_RANDOM_RANGE_ID_A, rather than an INVALID constant. Callers cannot tell
                // from the result alone that native code was skipped.
                return StaffRandomRangeId.STAFF_RANDOM_RANGE_ID_A;
            }

            [DllImport("mgsvtppnative")]
            static extern byte NtvGetUniqueTypeId(ushort staffIndex);
            public static StaffUniqueTypeId GetUniqueTypeId(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // Wraps the native byte in a StaffUniqueTypeId. The fallback is
                    // STAFF_UNIQUE_TYPE_ID_INVALID.
                    return new StaffUniqueTypeId(NtvGetUniqueTypeId((ushort)staffIndex));
                }
                return StaffUniqueTypeId.STAFF_UNIQUE_TYPE_ID_INVALID;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvStaffIdToFaceId(ulong staffId, out uint outFaceId, out uint outFaceType);
            [DllImport("mgsvtppnative")]
            static extern ulong NtvStaffIdToFaceFileNameCode(ulong staffId);
            /// <summary>
            /// Builds a face file name in one of two ways. If GetNameID turns the native name code
            /// into a non-empty path, the method returns that path stripped of its directories and
            /// last extension. Otherwise it formats a name from the native face id and face type.
            /// With usable false, it returns an empty string.
            /// </summary>
            public static string GetStaffIdToFaceFileName(StaffId staffId)
            {
                if (usable)
                {
                    string fname = GetNameID(NtvStaffIdToFaceFileNameCode((ulong)staffId));
                    if (fname != string.Empty)
                    {
                        // Keeps only the text after the last '/'. When there is no '/',
                        // LastIndexOf gives -1 and +1 makes 0, so the whole string is kept. For
                        // example, "a/b/face_x.ftex" becomes "face_x.ftex".
                        fname = fname.Substring(fname.LastIndexOf("/") + 1);
                        // Removes the text from the last '.' onward. For example, "face_x.ftex"
                        // has its last dot at 6, which gives "face_x". A name such as ".ftex" has
                        // its dot at 0 and becomes an empty string.
                        int find = fname.LastIndexOf(".");
                        if (find > -1)
                        {
                            // Because find is already greater than -1 here, Mathf.Max(find, 0)
                            // always equals find.
                            fname = fname.Substring(0, Mathf.Max(find, 0));
                        }
                        return fname;
                    }

                    // This is the fallback path, used only when the name lookup gave an empty
                    // string. Both values come from the native face-id call.
                    uint id, type;
                    NtvStaffIdToFaceId((ulong)staffId, out id, out type);
                    // "D3" zero-pads the id to at least three digits and "D1" prints the type with
                    // at least one digit. For example, id 7 and type 2 give "ui_face_007_2", while
                    // id 1234 stays "ui_face_1234_2".
                    return string.Format("ui_face_{0}_{1}", id.ToString("D3"), type.ToString("D1"));
                }
                return string.Empty;
            }

            [DllImport("mgsvtppnative")]
            static extern ulong NtvGetSkillNameCode(byte skillId);
            public static string GetSkillNameID(StaffSkillId skillId)
            {
                if (usable)
                {
                    // The skill id is narrowed to a byte for native code, and the returned 64-bit
                    // code is turned into text by GetNameID.
                    return GetNameID(NtvGetSkillNameCode((byte)skillId));
                }
                return string.Empty;
            }

            [DllImport("mgsvtppnative")]
            static extern ulong NtvGetLangNameCode(byte langId);
            public static string GetLangNameID(StaffLanguage langId)
            {
                if (usable)
                {
                    // Follows the same path as GetSkillNameID, but for a language id. It returns
                    // an empty string when usable is false.
                    return GetNameID(NtvGetLangNameCode((byte)langId));
                }
                return string.Empty;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvGetStaffSeedParam(out StaffSeedParam param, ushort staffIndex);
            public static StaffSeedParam GetStaffSeedParam(StaffIndex staffIndex)
            {
                if (usable)
                {
                    StaffSeedParam ssp;
                    // Native code fills the struct through the out parameter.
                    NtvGetStaffSeedParam(out ssp, (ushort)staffIndex);
                    return ssp;
                }
                // The fallback is a default StaffSeedParam, with every field at its default value.
                return new StaffSeedParam();
            }

            [DllImport("mgsvtppnative")]
            static extern uint NtvGetStaffViewLangParams(
                [Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] StaffViewLangParam[] param,
                ushort staffIndex);
            public static StaffViewLangParam[] GetStaffViewLangParams(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // A fixed buffer of 15 entries is handed to native code to fill.
                    StaffViewLangParam[] allParam = new StaffViewLangParam[15];
                    // The returned count says how many leading buffer entries are valid.
                    uint num = NtvGetStaffViewLangParams(allParam, (ushort)staffIndex);
                    // Copies exactly num entries into a new array, so the result carries no unused
                    // buffer slots. A count of 0 gives an empty array.
                    StaffViewLangParam[] result = new StaffViewLangParam[num];
                    for (int i = 0; i < num; i++)
                    {
                        result[i] = allParam[i];
                    }
                    return result;
                }
                // The fallback is an empty array rather than null, so callers can iterate without
                // a null check.
                return new StaffViewLangParam[0];
            }

            [DllImport("mgsvtppnative")]
            static extern ushort NtvGetStaffSectionPoint(ushort staffIndex);
            public static StaffSectionPoint GetStaffSectionPoint(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return new StaffSectionPoint(NtvGetStaffSectionPoint((ushort)staffIndex));
                }
                // The fallback wraps STAFF_SECTION_POINT_MIN narrowed to ushort, not 0.
                return new StaffSectionPoint((ushort)StaffSectionPoint.STAFF_SECTION_POINT_MIN);
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsFemaleStaff(ushort staffIndex);
            /// <summary>
            /// This query and the yes/no queries that follow pass the index as a ushort and return
            /// the native bool unchanged. Each falls back to false, except CanFireStaff.
            /// </summary>
            public static bool IsFemaleStaff(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsFemaleStaff((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvGetStaffCrossMedal(ushort staffIndex);
            /// <summary>
            /// The cross, honor and merit medal getters are three separate native calls. Each
            /// reports false when usable is false.
            /// </summary>
            public static bool GetStaffCrossMedal(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffCrossMedal((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvGetStaffHonorMedal(ushort staffIndex);
            public static bool GetStaffHonorMedal(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffHonorMedal((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvGetStaffMeritMedal(ushort staffIndex);
            public static bool GetStaffMeritMedal(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffMeritMedal((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsLockedStaff(ushort staffIndex);
            /// <summary>
            /// Reports an index as not locked when usable is false.
            /// </summary>
            public static bool IsLockedStaff(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsLockedStaff((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvCanSpecialContract(ushort staffIndex);
            public static bool CanSpecialContract(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // Falls back to false, so no index qualifies for a special contract when
                    // usable is false.
                    return NtvCanSpecialContract((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsCheckableStaffCheckBox(ushort staffIndex);
            public static bool IsCheckableStaffCheckBox(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // Returns false when usable is false, so no check box is reported as
                    // checkable.
                    return NtvIsCheckableStaffCheckBox((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvCanFireStaff(ushort staffIndex);
            public static bool CanFireStaff(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvCanFireStaff((ushort)staffIndex);
                }
                // Unlike the other permission checks, this fallback is true. With usable false,
                // every index is reported as fireable.
                return true;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsUpperSectionRank(ushort staffIndex, Section section);
            public static bool IsUpperSectionRank(StaffIndex staffIndex, Section section)
            {
                if (usable)
                {
                    // The Section enum is passed to native code as it is, with no cast.
                    return NtvIsUpperSectionRank((ushort)staffIndex, section);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern Section NtvGetStaffCurrentSection(ushort staffIndex);
            public static Section GetStaffCurrentSection(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffCurrentSection((ushort)staffIndex);
                }
                // Falls back to SECTION_INVALID when native code is not used.
                return Section.SECTION_INVALID;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffCurrentSection(ushort staffIndex, Section section);
            /// <summary>
            /// Forwards the new section to native code. The call is silently skipped when usable is
            /// false.
            /// </summary>
            public static void SetStaffCurrentSection(StaffIndex staffIndex, Section section)
            {
                if (usable)
                {
                    NtvSetStaffCurrentSection((ushort)staffIndex, section);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvGetStaffSpecialContract(ushort staffIndex);
            /// <summary>
            /// The getter and setter for the special contract flag both go through native code. The
            /// setter does nothing when usable is false, and the getter then reads false.
            /// </summary>
            public static bool GetStaffSpecialContract(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffSpecialContract((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffSpecialContract(ushort staffIndex, bool enable);
            public static void SetStaffSpecialContract(StaffIndex staffIndex, bool enable)
            {
                if (usable)
                {
                    NtvSetStaffSpecialContract((ushort)staffIndex, enable);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvGetStaffCheckBox(ushort staffIndex);
            /// <summary>
            /// A getter/setter pair for the check-box flag, with the same fallback behaviour as the
            /// special contract pair.
            /// </summary>
            public static bool GetStaffCheckBox(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffCheckBox((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffCheckBox(ushort staffIndex, bool enable);
            public static void SetStaffCheckBox(StaffIndex staffIndex, bool enable)
            {
                if (usable)
                {
                    NtvSetStaffCheckBox((ushort)staffIndex, enable);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvGetStaffRemoveFlag(ushort staffIndex);
            /// <summary>
            /// A getter/setter pair for the remove flag, again with a false fallback and a skipped
            /// write when usable is false.
            /// </summary>
            public static bool GetStaffRemoveFlag(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvGetStaffRemoveFlag((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffRemoveFlag(ushort staffIndex, bool enable);
            public static void SetStaffRemoveFlag(StaffIndex staffIndex, bool enable)
            {
                if (usable)
                {
                    NtvSetStaffRemoveFlag((ushort)staffIndex, enable);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsUniqueCharacter(ushort staffIndex);
            public static bool IsUniqueCharacter(StaffIndex staffIndex)
            {
                if (usable)
                {
                    // Returns false when usable is false.
                    return NtvIsUniqueCharacter((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsQuiet(ushort staffIndex);
            /// <summary>
            /// IsQuiet, IsActiveOcelot, IsDeactiveOcelot, IsActiveMiller, IsDeactiveMiller and
            /// IsKantoku each test one index with its own native call. The Active and Deactive
            /// results come from separate calls rather than one negated result, and with usable
            /// false both return false.
            /// </summary>
            public static bool IsQuiet(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsQuiet((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsActiveOcelot(ushort staffIndex);
            public static bool IsActiveOcelot(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsActiveOcelot((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsDeactiveOcelot(ushort staffIndex);
            public static bool IsDeactiveOcelot(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsDeactiveOcelot((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsActiveMiller(ushort staffIndex);
            public static bool IsActiveMiller(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsActiveMiller((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsDeactiveMiller(ushort staffIndex);
            public static bool IsDeactiveMiller(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsDeactiveMiller((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsKantoku(ushort staffIndex);
            public static bool IsKantoku(StaffIndex staffIndex)
            {
                if (usable)
                {
                    return NtvIsKantoku((ushort)staffIndex);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsCombatSkill(byte skillId);
            /// <summary>
            /// The skill category checks take a StaffSkillId narrowed to a byte and no staff index.
            /// With usable false, every check returns false, so a skill then falls in none of the
            /// categories.
            /// </summary>
            public static bool IsCombatSkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsCombatSkill((byte)skillId);
                }
                return false;
            }
            [DllImport("mgsvtppnative")]
            static extern bool NtvIsDevelopSkill(byte skillId);
            public static bool IsDevelopSkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsDevelopSkill((byte)skillId);
                }
                return false;
            }
            [DllImport("mgsvtppnative")]
            static extern bool NtvIsSupportSkill(byte skillId);
            public static bool IsSupportSkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsSupportSkill((byte)skillId);
                }
                return false;
            }
            [DllImport("mgsvtppnative")]
            static extern bool NtvIsMedicalSkill(byte skillId);
            public static bool IsMedicalSkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsMedicalSkill((byte)skillId);
                }
                return false;
            }
            [DllImport("mgsvtppnative")]
            static extern bool NtvIsBaseDevSkill(byte skillId);
            public static bool IsBaseDevSkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsBaseDevSkill((byte)skillId);
                }
                return false;
            }
            [DllImport("mgsvtppnative")]
            static extern bool NtvIsSpySkill(byte skillId);
            public static bool IsSpySkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsSpySkill((byte)skillId);
                }
                return false;
            }
            [DllImport("mgsvtppnative")]
            static extern bool NtvIsMinusSkill(byte skillId);
            /// <summary>
            /// Follows the same skill-id pattern as the category checks above. It returns false
            /// when usable is false.
            /// </summary>
            public static bool IsMinusSkill(StaffSkillId skillId)
            {
                if (usable)
                {
                    return NtvIsMinusSkill((byte)skillId);
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvEnabledAutoAssign(bool enable);
            /// <summary>
            /// Forwards the on/off setting to native code. The setting is not changed when usable
            /// is false.
            /// </summary>
            public static void EnableAutoAssign(bool enable)
            {
                if (usable)
                {
                    NtvEnabledAutoAssign(enable);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern bool NtvIsActiveAutoAssign();
            /// <summary>
            /// Falls back to false, so auto-assign reads as off when native code is unavailable.
            /// </summary>
            public static bool IsActiveAutoAssign()
            {
                if (usable)
                {
                    return NtvIsActiveAutoAssign();
                }
                return false;
            }

            [DllImport("mgsvtppnative")]
            static extern uint NtvAssignSectionCheckBoxStaff(Section toSection);
            /// <summary>
            /// Returns the native uint result unchanged, with 0 when usable is false. Unlike the
            /// count getters, it is not converted to int.
            /// </summary>
            public static uint AssignSectionCheckBoxStaff(Section toSection)
            {
                if (usable)
                {
                    return NtvAssignSectionCheckBoxStaff(toSection);
                }
                return 0;
            }

            [DllImport("mgsvtppnative")]
            static extern uint NtvGetCountByCheckBoxStaffInSection(Section section);
            public static int GetCountByCheckBoxStaffInSection(Section section)
            {
                if (usable)
                {
                    // The native uint is cast to int.
                    return (int)NtvGetCountByCheckBoxStaffInSection(section);
                }
                return 0;
            }
            public static int GetCountByCheckBoxStaff()
            {
                if (usable)
                {
                    // Reuses the per-section native entry and passes SECTION_COUNT_MAX as the
                    // section argument, instead of calling a separate native function.
                    return (int)NtvGetCountByCheckBoxStaffInSection(Section.SECTION_COUNT_MAX);
                }
                return 0;
            }

            [DllImport("mgsvtppnative")]
            static extern StaffSortKey NtvGetStaffSortKey(StaffSortTarget target);
            public static StaffSortKey GetStaffSortKey(StaffSortTarget target)
            {
                if (usable)
                {
                    return NtvGetStaffSortKey(target);
                }
                // The fallback sort key is STAFF_SORT_KEY_NEW, and the fallback direction below is
                // STAFF_SORT_DIR_ASCEND. Both are ordinary values, so the fallback looks like a
                // real setting.
                return StaffSortKey.STAFF_SORT_KEY_NEW;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffSortKey(StaffSortTarget target, StaffSortKey key);
            public static void SetStaffSortKey(StaffSortTarget target, StaffSortKey key)
            {
                if (usable)
                {
                    // Stores the key for this target in native code. The call is skipped when
                    // usable is false.
                    NtvSetStaffSortKey(target, key);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern StaffSortDir NtvGetStaffSortDir(StaffSortTarget target);
            public static StaffSortDir GetStaffSortDir(StaffSortTarget target)
            {
                if (usable)
                {
                    return NtvGetStaffSortDir(target);
                }
                return StaffSortDir.STAFF_SORT_DIR_ASCEND;
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSetStaffSortDir(StaffSortTarget target, StaffSortDir dir);
            public static void SetStaffSortDir(StaffSortTarget target, StaffSortDir dir)
            {
                if (usable)
                {
                    // Stores the direction for this target in native code. The call is skipped
                    // when usable is false.
                    NtvSetStaffSortDir(target, dir);
                }
            }

            [DllImport("mgsvtppnative")]
            static extern void NtvSortStaffList(
                [Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ushort[] outStaffIndexes,
                ushort staffCount, StaffSortKey key, StaffSortTarget target, StaffSortDir dir);
            /// <summary>
            /// Sorts the caller's array in place. The indexes are copied to a ushort buffer, sorted
            /// natively with the given key, target and direction, and written back into the same
            /// array. With usable false, the array is left untouched.
            /// </summary>
            public static void SortStaffList(StaffIndex[] outStaffIndexes,
                                             StaffSortKey key, StaffSortTarget target, StaffSortDir dir)
            {
                if (usable)
                {
                    // Length is read only inside the usable branch, so a null array throws only
                    // when native code is in use.
                    int num = outStaffIndexes.Length;
                    ushort[] ushortIndexes = new ushort[num];
                    for (int i = 0; i < num; i++)
                    {
                        // Each StaffIndex is narrowed to the ushort the native sort works on.
                        ushortIndexes[i] = (ushort)outStaffIndexes[i];
                    }
                    // The native call reorders ushortIndexes in place. The element count is passed
                    // as a ushort.
                    NtvSortStaffList(ushortIndexes, (ushort)num, key, target, dir);
                    for (int i = 0; i < num; i++)
                    {
                        // Writes the sorted order back into the caller's array position by
                        // position, replacing each element with a new StaffIndex.
                        outStaffIndexes[i] = new StaffIndex(ushortIndexes[i]);
                    }
                }
            }
            #endregion
        }
    }
}
