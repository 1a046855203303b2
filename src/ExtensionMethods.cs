/*
 * Serialization helpers built on BinaryFormatter. They cover an in-memory deep copy, DES-encrypted
 * writing and reading of objects to files or byte arrays, and save and load under
 * Application.persistentDataPath, named after the type by default. They also convert strings to
 * raw UTF-16 bytes and back, and look up an enum member's Description attribute. The encrypting
 * and decrypting paths share one key and IV, so data is readable only through the matching path
 * with the same strings. Serialized types must be marked serializable.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using UnityEngine;

public static class ExtensionMethods
{
    private static string desKeyString = "CHANGEME";
    private static string desIVString = "CHANGEME";

    static ExtensionMethods()
    {
        // Runs once before any member is used; it tells Mono's BinaryFormatter to use its
        // reflection-based serializer.
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    static public T DeepClone<T>(this T a)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, a);
            // Rewind so Deserialize reads from the start of what was just written.
            stream.Position = 0;
            return (T)formatter.Deserialize(stream);
        }
    }

    public static void SerializeToFile<T>(this T a, string path)
    {
        DESCryptoServiceProvider DesProvider = new DESCryptoServiceProvider();

        // FileMode.Create truncates an existing file, so each save replaces the old contents.
        using(FileStream fs = File.Open( path, FileMode.Create ) )
        {
            // DES needs an 8-byte key and IV, so each string must encode to exactly eight ASCII
            // bytes.
            DesProvider.Key = System.Text.Encoding.ASCII.GetBytes( desKeyString );
            DesProvider.IV = System.Text.Encoding.ASCII.GetBytes( desIVString );

            // Disposing the CryptoStream writes the final padded block, which must happen before
            // the file stream closes; the nested usings keep that order.
            using(Stream cs = new CryptoStream(fs, DesProvider.CreateEncryptor(), CryptoStreamMode.Write) )
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(cs, a);
            }
        }
    }
    
	public static T DeserializeFromFile<T>(this T a, string path)
    {
        // Forwards to the path-only overload below.
        return DeserializeFromFile<T> (path);
    }

    public static byte[] SerializeToBytes<T>( this T a )
    {
        DESCryptoServiceProvider DesProvider = new DESCryptoServiceProvider();

        byte[] result;

        using(MemoryStream ms = new MemoryStream() )
        {
            DesProvider.Key = System.Text.Encoding.ASCII.GetBytes( desKeyString );
            DesProvider.IV = System.Text.Encoding.ASCII.GetBytes( desIVString );

            using(Stream cs = new CryptoStream(ms, DesProvider.CreateEncryptor(), CryptoStreamMode.Write) )
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(cs, a);
            }

            // Read only after the CryptoStream is disposed, so the padded last block is included;
            // ToArray still works on the closed MemoryStream.
            result = ms.ToArray();
        }

        return result;
    }

    public static T DeserializeFromBytes<T>( byte[] bytes )
    {
        DESCryptoServiceProvider DesProvider = new DESCryptoServiceProvider();

        using( MemoryStream ms = new MemoryStream(bytes) )
        {
            DesProvider.Key = System.Text.Encoding.ASCII.GetBytes( desKeyString );
            DesProvider.IV = System.Text.Encoding.ASCII.GetBytes( desIVString );

            using(Stream cs = new CryptoStream(ms, DesProvider.CreateDecryptor(), CryptoStreamMode.Read) )
            {
                BinaryFormatter formatter = new BinaryFormatter();

                return (T)formatter.Deserialize(cs);
            }
        }
    }

    public static byte[] GetBytes( string str )
    {
        // Copies each char's two UTF-16 bytes as they sit in memory, with no encoding step; for
        // example "ab" becomes 4 bytes.
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy( str.ToCharArray(), 0, bytes, 0, bytes.Length );
        return bytes;
    }

    public static string GetString( byte[] bytes )
    {
        // Inverse of GetBytes for an even-length array: every two bytes become one char.
        char[] chars = new char[bytes.Length / sizeof(char)];
        System.Buffer.BlockCopy( bytes, 0, chars, 0, bytes.Length );
        return new string( chars );
    }
    public static T DeserializeFromFile<T>(string path)
    {
        DESCryptoServiceProvider DesProvider = new DESCryptoServiceProvider();

        using(FileStream fs = File.Open(path, FileMode.Open))
        {
            DesProvider.Key = System.Text.Encoding.ASCII.GetBytes( desKeyString );
            DesProvider.IV = System.Text.Encoding.ASCII.GetBytes( desIVString );
    
            using(Stream cs = new CryptoStream(fs, DesProvider.CreateDecryptor(), CryptoStreamMode.Read) )
            {
                BinaryFormatter formatter = new BinaryFormatter();
                    
                return (T)formatter.Deserialize(cs);
            }
        }
    }

    /// <summary>
    /// For example, a type named Settings saved with no file name goes to persistentDataPath +
    /// "/Settings".
    /// </summary>
    public static void SaveToPersistentDataPath<T>(T obj, string fileName = "")
    {
        if (string.IsNullOrEmpty(fileName))
        {
            fileName = typeof(T).Name;
        }

        string path = Application.persistentDataPath + "/" + fileName;
        obj.SerializeToFile(path);
    }

    public static T DeserializeFromPersistentDataPath<T>(string fileName = "")
    {
        // Stays default(T), which is null for reference types, when loading fails; any exception,
        // such as a missing file, is logged rather than thrown.
        T result = default(T);

        if (string.IsNullOrEmpty(fileName))
        {
            fileName = typeof(T).Name;
        }

        string path = Application.persistentDataPath + "/" + fileName;
        try
        {
            result = DeserializeFromFile<T>(path);
        }
        catch (Exception e)
        {
            Debug.Log("Extension methods exception at Deserialize from persistent data path. Message: " + e);
        }

        return result;
    }

    public static string ToDescription(this Enum value)
    {
        Type type = value.GetType();
        // The value must match a single named member, because GetField looks it up by its ToString
        // name.
        FieldInfo fi = type.GetField(value.ToString());

        var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

        // Returns the first Description attribute's text, or null when the member has none.
        return attributes.Length > 0 ? attributes[0].Description : null;
    }
}
