/*
 * Defines five value types whose fields sit at explicit byte offsets. They hold per-staff values,
 * language spread rates, morale and defection tables, resource container counts and FOB security
 * point costs. Each struct fills its private fields through write-only properties or a setter
 * method, which unpack arrays, a name string or a face number into fixed, individually named
 * slots. The sizeof properties report how many array entries each setter reads, so callers can
 * size their input to match. The structs share no state and each setter touches only its own
 * fields, so they can be called in any order, with later values overwriting earlier ones.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace TPP.MB.Regist
{
    /// <summary>
    /// Fields run back to back from offset 0 to 37 with no gaps: one 8-byte code, one 4-byte face
    /// ID, eight 2-byte values from 12 to 26, then ten single bytes from 28 to 37. The name and
    /// face properties are write-only, so the private code, face ID and face flag can only be
    /// filled through them and cannot be read back in this struct.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit)]
    public struct UniqueStaffParam
    {
        /// <summary>
        /// 名前の言語メッセージコード ：MBMCommon.GetCode()
        /// </summary>
        [FieldOffset(0)]
        private ulong m_nameLangMessageCode;

        /// <summary>
        /// フルトン回収しないスタッフの顔ID
        /// </summary>
        [FieldOffset(8)]
        private uint m_faceIdForNoFultonStaff;

        /// <summary>
        /// ミッションID
        /// </summary>
        [FieldOffset(12)]
        public ushort m_missionId;

        /// <summary>
        /// 保持スキルID
        /// </summary>
        [FieldOffset(14)]
        public ushort m_skillId;

        /// <summary>
        /// 戦闘スキル
        /// </summary>
        [FieldOffset(16)]
        public ushort m_combatSectionPoint;

        /// <summary>
        /// 開発スキル
        /// </summary>
        [FieldOffset(18)]
        public ushort m_developSectionPoint;

        /// <summary>
        /// 拠点開発スキル
        /// </summary>
        [FieldOffset(20)]
        public ushort m_baseDevSectionPoint;

        /// <summary>
        /// 後方支援スキル
        /// </summary>
        [FieldOffset(22)]
        public ushort m_supportSectionPoint;

        /// <summary>
        /// 諜報スキル
        /// </summary>
        [FieldOffset(24)]
        public ushort m_spySectionPoint;

        /// <summary>
        /// 医療スキル
        /// </summary>
        [FieldOffset(26)]
        public ushort m_medicalSectionPoint;

        /// <summary>
        /// 士気敵対度
        /// </summary>
        [FieldOffset(28)]
        public byte m_moraleEnmity;

        /// <summary>
        /// 体調ランク定義
        /// </summary>
        [FieldOffset(29)]
        public byte m_condition;

        /// <summary>
        /// 体調不良時の影響度
        /// </summary>
        [FieldOffset(30)]
        public byte m_badConditionWeight;

        /// <summary>
        /// 顔IDを使用するかどうか
        /// </summary>
        [FieldOffset(31)]
        private byte m_isUsefaceId;

        /// <summary>
        /// 敵兵かどうか
        /// </summary>
        [FieldOffset(32)]
        public byte m_isEnmity;

        /// <summary>
        /// 英語習熟ランク
        /// </summary>
        [FieldOffset(33)]
        public byte m_langProficEnglish;

        /// <summary>
        /// ロシア語習熟ランク
        /// </summary>
        [FieldOffset(34)]
        public byte m_langProficRussian;

        /// <summary>
        /// パシュトゥー語習熟ランク
        /// </summary>
        [FieldOffset(35)]
        public byte m_langProficPashto;

        /// <summary>
        /// キコンゴ語習熟ランク
        /// </summary>
        [FieldOffset(36)]
        public byte m_langProficKikongo;

        /// <summary>
        /// アフリカーンス語習熟ランク
        /// </summary>
        [FieldOffset(37)]
        public byte m_langProficAfrikaans;

        /// <summary>
        /// 名前（言語メッセージコードに変換して保持）
        /// </summary>
        public string name { set { this.m_nameLangMessageCode = MBMCommon.GetCode(value); } }

        /// <summary>
        /// 顔ID（-1 の場合は顔IDを使用しない）
        /// </summary>
        public long face
        {
            // The value -1 means no face ID and clears both fields; any other value sets the flag
            // and stores the number.
            set
            {
                // Only the exact value -1 takes this branch, so 0 or any other number is treated
                // as a real face ID.
                if (value == -1)
                {
                    this.m_isUsefaceId = 0;
                    // Clearing the ID as well as the flag keeps an earlier face from surviving
                    // when -1 is set later.
                    this.m_faceIdForNoFultonStaff = 0;
                }
                else
                {
                    this.m_isUsefaceId = 1;
                    // The long is turned into its decimal text and parsed as uint, so 123 becomes
                    // 123u. A negative value other than -1, or anything above uint.MaxValue, makes
                    // uint.Parse throw OverflowException; in that case the flag set on the line
                    // above stays 1 while the previous ID remains.
                    this.m_faceIdForNoFultonStaff = uint.Parse(value.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Twelve single-byte fields fill offsets 0 to 11: four private spread rates, one spread time
    /// in minutes, six boost rate bytes and one spread count.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit)]
    public struct LanguageParam
    {
        /// <summary>
        /// 言語拡散レート
        /// </summary>
        [FieldOffset(0)]
        private byte m_spreadRates01;
        [FieldOffset(1)]
        private byte m_spreadRates02;
        [FieldOffset(2)]
        private byte m_spreadRates03;
        [FieldOffset(3)]
        private byte m_spreadRates04;

        /// <summary>
        /// 言語拡散時間
        /// </summary>
        [FieldOffset(4)]
        public byte m_spreadTimeMinute;

        /// <summary>
        /// キコンゴ語ブースト部分
        /// </summary>
        [FieldOffset(5)]
        public byte m_kikongoBoostWhiteLang1Rate;
        [FieldOffset(6)]
        public byte m_kikongoBoostWhiteLang2Rate;
        [FieldOffset(7)]
        public byte m_kikongoBoostWhiteLang3Rate;
        [FieldOffset(8)]
        public byte m_kikongoBoostBlackLang1Rate;
        [FieldOffset(9)]
        public byte m_kikongoBoostBlackLang2Rate;
        [FieldOffset(10)]
        public byte m_kikongoBoostBlackLang3Rate;
        [FieldOffset(11)]
        public byte m_kikongoBoostSpreadCount;

        /// <summary>
        /// Returns 4, the number of entries the spreadRates setter reads; this constant is not
        /// derived from the fields, so both must be changed together.
        /// </summary>
        public int sizeofSpreadRates { get { return 4; } }
        /// <summary>
        /// Copies value[0] to value[3] into the four private rate bytes in order, and entries past
        /// index 3 are ignored. An array of length 2 writes the first two rates and then throws
        /// IndexOutOfRangeException at value[2]; a null array throws NullReferenceException.
        /// </summary>
        public byte[] spreadRates
        {
            set {
                this.m_spreadRates01 = value[0];
                this.m_spreadRates02 = value[1];
                this.m_spreadRates03 = value[2];
                this.m_spreadRates04 = value[3];
            }
        }
    }

    /// <summary>
    /// Layout: four 4-byte heroic point thresholds at 0, 4, 8 and 12, sixteen defection rate bytes
    /// at 16 to 31, sixteen point bytes at 32 to 47, then six single-byte settings at 48 to 53. The
    /// last of these, m_redMoveValue, is sbyte and holds -128 to 127, while the other bytes hold 0
    /// to 255.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit)]
    public struct MoraleParam
    {
        /// <summary>
        /// 初期士気上昇時に必要なヒロイックポイント
        /// </summary>
        [FieldOffset(0)]
        private int HeroicPointsForInitMorale01;
        [FieldOffset(4)]
        private int HeroicPointsForInitMorale02;
        [FieldOffset(8)]
        private int HeroicPointsForInitMorale03;
        [FieldOffset(12)]
        private int HeroicPointsForInitMorale04;

        /// <summary>
        /// 離反率
        /// </summary>
        [FieldOffset(16)]
        private byte m_defectionRates01;
        [FieldOffset(17)]
        private byte m_defectionRates02;
        [FieldOffset(18)]
        private byte m_defectionRates03;
        [FieldOffset(19)]
        private byte m_defectionRates04;
        [FieldOffset(20)]
        private byte m_defectionRates05;
        [FieldOffset(21)]
        private byte m_defectionRates06;
        [FieldOffset(22)]
        private byte m_defectionRates07;
        [FieldOffset(23)]
        private byte m_defectionRates08;
        [FieldOffset(24)]
        private byte m_defectionRates09;
        [FieldOffset(25)]
        private byte m_defectionRates10;
        [FieldOffset(26)]
        private byte m_defectionRates11;
        [FieldOffset(27)]
        private byte m_defectionRates12;
        [FieldOffset(28)]
        private byte m_defectionRates13;
        [FieldOffset(29)]
        private byte m_defectionRates14;
        [FieldOffset(30)]
        private byte m_defectionRates15;
        [FieldOffset(31)]
        private byte m_defectionRates16;

        /// <summary>
        /// 離反率に対する加算／減算するポイント
        /// </summary>
        [FieldOffset(32)]
        private byte m_powerUpPoints01;
        [FieldOffset(33)]
        private byte m_powerUpPoints02;
        [FieldOffset(34)]
        private byte m_powerUpPoints03;
        [FieldOffset(35)]
        private byte m_powerUpPoints04;
        [FieldOffset(36)]
        private byte m_powerUpPoints05;
        [FieldOffset(37)]
        private byte m_powerUpPoints06;
        [FieldOffset(38)]
        private byte m_powerUpPoints07;
        [FieldOffset(39)]
        private byte m_powerUpPoints08;
        [FieldOffset(40)]
        private byte m_powerUpPoints09;
        [FieldOffset(41)]
        private byte m_powerUpPoints10;
        [FieldOffset(42)]
        private byte m_powerUpPoints11;
        [FieldOffset(43)]
        private byte m_powerUpPoints12;
        [FieldOffset(44)]
        private byte m_powerUpPoints13;
        [FieldOffset(45)]
        private byte m_powerUpPoints14;
        [FieldOffset(46)]
        private byte m_powerUpPoints15;
        [FieldOffset(47)]
        private byte m_powerUpPoints16;

        /// <summary>
        /// 士気計算タイミング
        /// </summary>
        [FieldOffset(48)]
        public byte m_moraleTimeMinute;

        /// <summary>
        /// 離反カウントの上限値
        /// </summary>
        [FieldOffset(49)]
        public byte m_defectionCountLimit;

        /// <summary>
        /// 離反計算に使われるスタッフ数の割合
        /// </summary>
        [FieldOffset(50)]
        public byte m_defectionLineStaffCount;

        /// <summary>
        /// スタッフ基礎移動速度割合
        /// </summary>
        [FieldOffset(51)]
        public byte m_baseMoveRate;

        /// <summary>
        /// スタッフ赤階移動速度割合
        /// </summary>
        [FieldOffset(52)]
        public byte m_redMoveRate;

        /// <summary>
        /// スタッフ赤階移動速度値
        /// </summary>
        [FieldOffset(53)]
        public sbyte m_redMoveValue;

        /// <summary>
        /// Matches the four ints that the heroicPointsForInitMorale setter copies.
        /// </summary>
        public int sizeofHeroicPointsForInitMorale { get { return 4; } }
        /// <summary>
        /// Writes value[0] to value[3] into the private int fields at offsets 0, 4, 8 and 12. A
        /// shorter array throws partway through and keeps the entries already copied.
        /// </summary>
        public int[] heroicPointsForInitMorale
        {
            set {
                this.HeroicPointsForInitMorale01 = value[0];
                this.HeroicPointsForInitMorale02 = value[1];
                this.HeroicPointsForInitMorale03 = value[2];
                this.HeroicPointsForInitMorale04 = value[3];
            }
        }

        /// <summary>
        /// Sixteen, the count of defection rate bytes; the setter below reads exactly indexes 0 to
        /// 15.
        /// </summary>
        public int sizeofDefectionRates { get { return 16; } }
        /// <summary>
        /// Entry n goes to the field numbered n+1, so value[9] lands in m_defectionRates10 at
        /// offset 25. An array with fewer than 16 entries throws IndexOutOfRangeException once the
        /// missing index is reached.
        /// </summary>
        public byte[] defectionRates
        {
            set {
                this.m_defectionRates01 = value[00];
                this.m_defectionRates02 = value[01];
                this.m_defectionRates03 = value[02];
                this.m_defectionRates04 = value[03];
                this.m_defectionRates05 = value[04];
                this.m_defectionRates06 = value[05];
                this.m_defectionRates07 = value[06];
                this.m_defectionRates08 = value[07];
                this.m_defectionRates09 = value[08];
                this.m_defectionRates10 = value[09];
                this.m_defectionRates11 = value[10];
                this.m_defectionRates12 = value[11];
                this.m_defectionRates13 = value[12];
                this.m_defectionRates14 = value[13];
                this.m_defectionRates15 = value[14];
                this.m_defectionRates16 = value[15];
            }
        }
        /// <summary>
        /// Sixteen, matching the powerUpPoints setter below and the fields at offsets 32 to 47.
        /// </summary>
        public int sizeofPowerUpPoints { get { return 16; } }
        /// <summary>
        /// Copies value[0] to value[15] in order into offsets 32 to 47, so value[15] lands in
        /// m_powerUpPoints16 at offset 47. As in the other setters, the only length check is the
        /// array's own bounds check.
        /// </summary>
        public byte[] powerUpPoints
        {
            set {
                this.m_powerUpPoints01 = value[00];
                this.m_powerUpPoints02 = value[01];
                this.m_powerUpPoints03 = value[02];
                this.m_powerUpPoints04 = value[03];
                this.m_powerUpPoints05 = value[04];
                this.m_powerUpPoints06 = value[05];
                this.m_powerUpPoints07 = value[06];
                this.m_powerUpPoints08 = value[07];
                this.m_powerUpPoints09 = value[08];
                this.m_powerUpPoints10 = value[09];
                this.m_powerUpPoints11 = value[10];
                this.m_powerUpPoints12 = value[11];
                this.m_powerUpPoints13 = value[12];
                this.m_powerUpPoints14 = value[13];
                this.m_powerUpPoints15 = value[14];
                this.m_powerUpPoints16 = value[15];
            }
        }
    }

    /// <summary>
    /// Fifteen ints form a 5 by 3 grid. The first digit in each field name is the group g (1 to 5)
    /// and the second is the position p (1 to 3), at offset ((g-1)*3 + (p-1))*4; for example,
    /// m_resourceCounts23 is at (1*3+2)*4 = 20. Three rate bytes follow at offsets 60 to 62.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit)]
    public struct ContainerParam
    {
        /// <summary>
        /// 各リソース設備が何個並んでその設備として扱われるかの値
        /// </summary>
        [FieldOffset(0)]
        public int m_resourceCounts11;
        [FieldOffset(4)]
        public int m_resourceCounts12;
        [FieldOffset(8)]
        public int m_resourceCounts13;
        [FieldOffset(12)]
        public int m_resourceCounts21;
        [FieldOffset(16)]
        public int m_resourceCounts22;
        [FieldOffset(20)]
        public int m_resourceCounts23;
        [FieldOffset(24)]
        public int m_resourceCounts31;
        [FieldOffset(28)]
        public int m_resourceCounts32;
        [FieldOffset(32)]
        public int m_resourceCounts33;
        [FieldOffset(36)]
        public int m_resourceCounts41;
        [FieldOffset(40)]
        public int m_resourceCounts42;
        [FieldOffset(44)]
        public int m_resourceCounts43;
        [FieldOffset(48)]
        public int m_resourceCounts51;
        [FieldOffset(52)]
        public int m_resourceCounts52;
        [FieldOffset(56)]
        public int m_resourceCounts53;

        /// <summary>
        /// リソースコンテナが稼動可能な割合
        /// </summary>
        [FieldOffset(60)]
        public byte m_usableResourceContainerRate;

        /// <summary>
        /// 赤色のリソースコンテナ数割合
        /// </summary>
        [FieldOffset(61)]
        public byte m_redContainerCountRate;

        /// <summary>
        /// 黄色のリソースコンテナ数割合
        /// </summary>
        [FieldOffset(62)]
        public byte m_yellowContainerCountRate;

        /// <summary>
        /// These two counts describe the grid: 5 is the number of valid i values for
        /// SetResourceCounts, and 3 is the number of entries it reads from each array.
        /// </summary>
        public int sizeofResourceCounts01 { get { return 5; } }
        public int sizeofResourceCounts02 { get { return 3; } }

        /// <summary>
        /// Fills one row of the grid: i picks the row from 0 to 4, and value[0] to value[2] go to
        /// its three columns. For example, SetResourceCounts(2, new[] {4, 5, 6}) sets
        /// m_resourceCounts31, 32 and 33 to 4, 5 and 6 at offsets 24, 28 and 32. An array shorter
        /// than three throws after filling the earlier columns.
        /// </summary>
        public void SetResourceCounts(int i, int[] value)
        {
            // An i outside 0 to 4 matches no case and returns without changing anything or
            // throwing. A loop over rows must therefore run i from 0 up to, but not including,
            // sizeofResourceCounts01 to fill every row.
            switch (i)
            {
            case 0:
                this.m_resourceCounts11 = value[0];
                this.m_resourceCounts12 = value[1];
                this.m_resourceCounts13 = value[2];
                break;
            case 1:
                this.m_resourceCounts21 = value[0];
                this.m_resourceCounts22 = value[1];
                this.m_resourceCounts23 = value[2];
                break;
            case 2:
                this.m_resourceCounts31 = value[0];
                this.m_resourceCounts32 = value[1];
                this.m_resourceCounts33 = value[2];
                break;
            case 3:
                this.m_resourceCounts41 = value[0];
                this.m_resourceCounts42 = value[1];
                this.m_resourceCounts43 = value[2];
                break;
            case 4:
                this.m_resourceCounts51 = value[0];
                this.m_resourceCounts52 = value[1];
                this.m_resourceCounts53 = value[2];
                break;
            }
        }
    }

    /// <summary>
    /// Eleven ints: the base soldier points at offset 0, then ten equipment grade points at offsets
    /// 4 to 40, giving 44 bytes of fields in total.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit)]
    public struct FobSecurityCostParam
    {
        /// <summary>
        /// 兵士ベース警備ポイント
        /// </summary>
        [FieldOffset(0)]
        public int m_soldierBasicGmp;

        /// <summary>
        /// 装備グレードごとの警備ポイント
        /// </summary>
        [FieldOffset(4)]
        private int m_equipGradeGmp01;
        [FieldOffset(8)]
        private int m_equipGradeGmp02;
        [FieldOffset(12)]
        private int m_equipGradeGmp03;
        [FieldOffset(16)]
        private int m_equipGradeGmp04;
        [FieldOffset(20)]
        private int m_equipGradeGmp05;
        [FieldOffset(24)]
        private int m_equipGradeGmp06;
        [FieldOffset(28)]
        private int m_equipGradeGmp07;
        [FieldOffset(32)]
        private int m_equipGradeGmp08;
        [FieldOffset(36)]
        private int m_equipGradeGmp09;
        [FieldOffset(40)]
        private int m_equipGradeGmp10;

        /// <summary>
        /// Ten, the number of entries the m_equipGradeGmp setter reads.
        /// </summary>
        public int sizeofEquipGradeGmp { get { return 10; } }
        /// <summary>
        /// Though named like a field, this is a write-only property. value[k] goes to grade field
        /// k+1 at offset 4 + 4k, so value[0] lands at 4 and value[9] at 40. An array shorter than
        /// ten throws IndexOutOfRangeException after copying the entries before the missing one.
        /// </summary>
        public int[] m_equipGradeGmp
        {
            set
            {
                this.m_equipGradeGmp01 = value[0];
                this.m_equipGradeGmp02 = value[1];
                this.m_equipGradeGmp03 = value[2];
                this.m_equipGradeGmp04 = value[3];
                this.m_equipGradeGmp05 = value[4];
                this.m_equipGradeGmp06 = value[5];
                this.m_equipGradeGmp07 = value[6];
                this.m_equipGradeGmp08 = value[7];
                this.m_equipGradeGmp09 = value[8];
                this.m_equipGradeGmp10 = value[9];
            }
        }
    }
}
