/*
 * Reads the binary layout file into lists of object and connection records. LoadSampleData loads
 * the asset from Resources and reads an 8-byte header and a 20-byte info block. It checks the
 * signature and then seeks to each table's absolute offset to read the stated number of fixed-size
 * records. BinaryReader reads multi-byte fields little-endian.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace _MotherBase
{
  /// <summary>
  /// ヘッダー構造体
  /// </summary>
  public struct FormatHeader
  {
    /// <summary>
    /// Eight single-byte fields read in this order make up the header, which begins the file.
    /// </summary>
    public byte signature0;		// Signature0
    public byte signature1;		// Signature1
    public byte signature2;		// Signature2

    public byte platform0;		// 予約
    public byte platform1;		// 予約
    public byte platform2;		// 予約

    public byte majorVersion;	// メジャーバージョン
    public byte minorVersion;	// マイナーバージョン

    /// <summary>
    /// BinalyReaderから作成するコンストラクタ
    /// </summary>
    /// <param name="reader">BinaryReader</param>
    public FormatHeader(BinaryReader reader)
    {
      signature0 = reader.ReadByte();
      signature1 = reader.ReadByte();
      signature2 = reader.ReadByte();

      platform0 = reader.ReadByte();
      platform1 = reader.ReadByte();
      platform2 = reader.ReadByte();

      majorVersion = reader.ReadByte();
      minorVersion = reader.ReadByte();
    }
  }

  /// <summary>
  /// フォーマット構造体
  /// </summary>
  public struct FormatInfo
  {
    /// <summary>
    /// Offsets count from the start of the file, since LoadSampleData seeks with SeekOrigin.Begin.
    /// </summary>
    public UInt32 objectDataOffset;			// オブジェクトデータオフセット
    public UInt32 objectDataCount;			// オブジェクトデータ数

    public UInt32 connectionDataOffset;	// 接続情報オフセット
    public UInt32 connectionDataCount;	// 接続情報数

    public UInt32 flags;	// フラグ（予約）

    /// <summary>
    /// BinalyReaderから作成するコンストラクタ
    /// </summary>
    /// <param name="reader">BinaryReader</param>
    public FormatInfo(BinaryReader reader)
    {
      objectDataOffset = reader.ReadUInt32();
      objectDataCount = reader.ReadUInt32();

      connectionDataOffset = reader.ReadUInt32();
      connectionDataCount = reader.ReadUInt32();

      flags = reader.ReadUInt32();
    }
  }

  /// <summary>
  /// 配置オブジェクト情報構造体
  /// </summary>
  public struct ObjectData
  {
    /// <summary>
    /// Each record is 12 bytes: two Int16, one UInt16, two single bytes and four division bytes.
    /// </summary>
    public Int16 x;				// X座標（小数点第2位以下は破棄）
    public Int16 z;				// Z座標（小数点第2位以下は破棄）
    public UInt16 type_index;	// タイプ(4bit) + インデックス(12bit)
    public byte cluster_plant;// クラスタ(5bit) + プラント(3bit)
    public byte dir;					// 式典・C/P・コマンド（2bit） 向き（3bit）・予約（3bit）
    public byte[] divrot_divtype;			// 式典・C/P・コマンド（2bit）式典の種別（6bit）
    private byte divrot_divtype_0;
    private byte divrot_divtype_1;
    private byte divrot_divtype_2;
    private byte divrot_divtype_3;

    /// <summary>
    /// BinalyReaderから作成するコンストラクタ
    /// </summary>
    /// <param name="reader">BinaryReader</param>
    public ObjectData(BinaryReader reader)
    {
      x = reader.ReadInt16();
      z = reader.ReadInt16();
      type_index = reader.ReadUInt16();
      cluster_plant = reader.ReadByte();
      dir = reader.ReadByte();

      divrot_divtype_0 = reader.ReadByte();
      divrot_divtype_1 = reader.ReadByte();
      divrot_divtype_2 = reader.ReadByte();
      divrot_divtype_3 = reader.ReadByte();

      // The four division bytes are copied into a new array for each record, so records never
      // share storage.
      divrot_divtype = new byte[4];
      divrot_divtype[0] = divrot_divtype_0;
      divrot_divtype[1] = divrot_divtype_1;
      divrot_divtype[2] = divrot_divtype_2;
      divrot_divtype[3] = divrot_divtype_3;
    }
  }

  /// <summary>
  /// 接続点情報構造体
  /// </summary>
  public struct ConnectionData
  {
    public UInt16 firstpoint_index;	// 端点1 パーツインデックス
    public UInt16 secondpoint_index;// 端点2 パーツインデックス

    /// <summary>
    /// BinalyReaderから作成するコンストラクタ
    /// </summary>
    /// <param name="reader">BinaryReader</param>
    public ConnectionData(BinaryReader reader)
    {
      firstpoint_index = reader.ReadUInt16();
      secondpoint_index = reader.ReadUInt16();
    }
  }

  /// <summary>
  /// レイアウト
  /// </summary>
  public class Layout
  {
    /// <summary> オブジェクトリスト </summary>
    public List<ObjectData> object_data_list_ = new List<ObjectData>();
    /// <summary> 接続リスト </summary>
    public List<ConnectionData> connection_data_list_ = new List<ConnectionData>();

    public FormatHeader format_header_ = new FormatHeader();
    public FormatInfo format_info_ = new FormatInfo();


    /// <summary>
    /// バイナリファイルをパースし、ロードを行う。
    /// </summary>
    /// <param name="path">対象のバイナリファイルパス</param>
    /// <returns>
    /// true  読み込み成功
    /// false 読み込み失敗
    /// </returns>
    public bool LoadSampleData(string path)
    {
      // The file is read as the bytes of a TextAsset, and the path is given without an extension.
      TextAsset textAsset = Resources.Load(path) as TextAsset;
      byte[] data = textAsset.bytes;

      BinaryReader reader = new BinaryReader(new MemoryStream(data));

      FormatHeader header = new FormatHeader(reader);
      // The info block is read before the signature check, but neither it nor the header is stored
      // when the check fails.
      FormatInfo info = new FormatInfo(reader);
      // チェック
      if (header.signature0 != 'm' || header.signature1 != 'b' || header.signature2 != 'l')
      {
        Debug.Log("FormatHeader.signature NG = " + (char)header.signature0 + (char)header.signature1 + (char)header.signature2);
        return false;
      }

      // A MemoryStream can always seek, so in practice this only guards the two Seek calls that
      // follow.
      if (!reader.BaseStream.CanSeek)
      {
        return false;
      }

      // メンバーに追加
      format_header_ = header;
      format_info_ = info;

      //------------------------------------
      // 配置オブジェクト情報取得
      //------------------------------------
      reader.BaseStream.Seek(info.objectDataOffset, SeekOrigin.Begin);
      // The lists are appended to, never cleared, so loading twice into one Layout doubles them; a
      // count that runs past the end of the data throws EndOfStreamException.
      for (UInt32 i = 0; i < info.objectDataCount; i++)
      {
        object_data_list_.Add(new ObjectData(reader));
      }


      //------------------------------------
      // 接続情報取得
      //------------------------------------
      reader.BaseStream.Seek(info.connectionDataOffset, SeekOrigin.Begin);
      // Each connection record is two UInt16 part indices, 4 bytes in total.
      for (UInt32 i = 0; i < info.connectionDataCount; i++)
      {
        connection_data_list_.Add(new ConnectionData(reader));
      }

      // On success both lists and the stored header and info reflect the file.
      return true;
    }
  }
}
