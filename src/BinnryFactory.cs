using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// クラスのバイナリデータ化クラス
/// </summary>
/// 
/// ・シリアライズとは | ＠ｉＴ用語辞典
/// http://e-words.jp/w/E382B7E383AAE382A2E383A9E382A4E382BAE381A8E381AF.html
/// 
/// ・c# - How can I do a deep copy of an object in .NET? - Stack Overflow
/// http://stackoverflow.com/questions/78536/how-can-i-do-a-deep-copy-of-an-object-in-net
public class BinnryFactory
{
    /// <summary>
    /// ディープコピー  → オブジェクトのクローンを返す
    /// </summary>
    /// <typeparam name="T">ジェネリクス型</typeparam>
    /// <param name="serializeObj">対象オブジェクト</param>
    /// <returns>クローンオブジェクト</returns>
    public static T GetObjectClone<T>(T serializeObj)
    {
        string bufferText = SerializeObject<T>(serializeObj);   // 値型、参照型の情報をバイナリから文字列に変換
        return DeserializeObject<T>(bufferText);                // バイナリを文字列を基に再現
    }

    /// <summary>
    /// バイナリ化メソッド
    /// </summary>
    /// <typeparam name="T">ジェネリクス型</typeparam>
    /// <param name="serializeObj">対象オブジェクト</param>
    /// <returns>base64文字列にして返す</returns>
    public static string SerializeObject<T>(T serializeObj)
    {
        string bufferText = String.Empty;
        MemoryStream ms = new MemoryStream();                           // メモリストリームを作成
        BinaryFormatter bf = new BinaryFormatter();                     // バイナリフォーマッタを使ったシリアライズのため

        try
        {
            bf.Serialize(ms, serializeObj);                             // バイナリ化したオブジェクトをメモリストリームに書き込む
            bufferText = Convert.ToBase64String(ms.ToArray());          // バイナリ部のベース64文字列を作成
        }
        catch (System.Runtime.Serialization.SerializationException ex)  // シリアザイズの不具合をキャッチ
        {
            Console.WriteLine("Failed to serialize. Reason: " + ex.Message);
            throw;
        }
        finally
        {
            ms.Close();
        }
        return bufferText;
    }

    /// <summary>
    /// バイト配列をbase64文字列化
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public static string Serialize(byte[] buffer)
    {
        return Convert.ToBase64String(buffer);
    }
    /// <summary>
    /// string文字列をバイト配列化
    /// </summary>
    /// <param name="base64String"></param>
    /// <returns></returns>
    public static byte[] Deserialize(string base64String)
    {
        return Convert.FromBase64String(base64String);
    }

    /// <summary>
    /// バイナリに戻すメソッド
    /// </summary>
    /// <typeparam name="T">ジェネリックタイプ</typeparam>
    /// <param name="base64String">base64で変換された文字列</param>
    /// <returns>Object</returns>
    public static T DeserializeObject<T>(string base64String)
    {
        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64String)))
        {
            BinaryFormatter bf = new BinaryFormatter();     // バイナリフォーマッタを使ったデシリアライズのため
            return (T)bf.Deserialize(ms);                   // 型指定（オブジェクトをキャストする）
        }
    }
}
