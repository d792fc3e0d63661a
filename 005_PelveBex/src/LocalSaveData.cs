/*
 * Holds a scene singleton that only names a save file, plus static helpers that turn objects into
 * XML and back. One pair writes an object as UTF-8 XML through a symmetric encryptor and reads
 * such a file back as decrypted text. Another pair writes and reads plain XML files at a path
 * chosen per platform by GetDocumentsFilePath. SerializeObject and the UTF-8 conversions supply
 * the in-memory string and byte steps.
 */
using System;
using System.IO;

using UnityEngine;

[ExecuteInEditMode]
public class LocalSaveData : Singleton<LocalSaveData>
{
    public const string FileName = "SampleSaveData.xml";
}

public static class  TextSerializer
{
    #region encrypt filedownloader table save

    /// <summary>
    /// Replaces any file at path with the XML of obj, passed through key's encryptor; reading it
    /// back with LoadXmlFromEncryptFile needs the same key and IV.
    /// </summary>
    public static void SerializeEncryptObject<T>(string path, T obj, System.Security.Cryptography.SymmetricAlgorithm key) where T : class
    {
        using (FileStream tw = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            using(System.Security.Cryptography.CryptoStream cryptic= new System.Security.Cryptography.CryptoStream(tw, key.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
            {
                using (StreamWriter strw = new StreamWriter(cryptic, System.Text.Encoding.UTF8))
                {
                    try
                    {
                        System.Xml.Serialization.XmlSerializerNamespaces xmlNameSpace = new System.Xml.Serialization.XmlSerializerNamespaces();
                        // Registering an empty prefix with an empty namespace keeps the serializer
                        // from adding its default xsi and xsd namespace declarations to the root
                        // element.
                        xmlNameSpace.Add(string.Empty, string.Empty);
                        System.Xml.Serialization.XmlSerializer sz = new System.Xml.Serialization.XmlSerializer(typeof(T));
                        sz.Serialize(strw, obj,xmlNameSpace);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        strw.Close();
                        // The writer closes before the crypto stream, whose closing writes the
                        // final padded block, and both close before the file stream, so that block
                        // still reaches the file.
                        cryptic.Close();
                        tw.Close();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the whole decrypted file as a string, or an empty string when the file does not
    /// exist or reading it throws; the caller parses the XML.
    /// </summary>
    public static string  LoadXmlFromEncryptFile(string _filePath, System.Security.Cryptography.SymmetricAlgorithm key)
    {
        string ErrMsg = string.Empty;

        if (File.Exists(_filePath) == false)
        {
            ErrMsg = string.Format("File({0}) does not exists", _filePath);
            return string.Empty;
        }

        using (FileStream tr = File.Open(_filePath, FileMode.Open))
        {
            using (System.Security.Cryptography.CryptoStream crypto = new System.Security.Cryptography.CryptoStream(tr, key.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Read))
            {
            using (StreamReader stR = new StreamReader(crypto, System.Text.Encoding.UTF8))
            {

                    try
                    {
                        return stR.ReadToEnd();
                    }

                    catch (Exception e)
                    {
                        ErrMsg = e.ToString();
                        FileInfo file = new FileInfo(_filePath);
                    }
                    finally
                    {
                        stR.Close();
                        crypto.Close();
                        tr.Close();
                    }
                }
            }
        }
        return string.Empty;
    }

    #endregion

    /// <summary>
    /// Writes the XML of saveData to path as resolved by GetDocumentsFilePath, creating or
    /// overwriting the file.
    /// </summary>
    public static void CreateXML<T>(T saveData, string path) where T : class
    {
        string xml = SerializeObject(saveData);
        StreamWriter writer;
        FileInfo t = new FileInfo(GetDocumentsFilePath(path));
        writer = t.CreateText();
        writer.Write(xml);
        writer.Close();
    }

    /// <summary>
    /// Reads FileName, resolved the same way as in CreateXML, back into a T; returns null when the
    /// file is absent or its root element is not one the serializer for T accepts.
    /// </summary>
    public static T LoadXML<T>(string FileName) where T : class
    {
        T serializableObject = default(T);
        var path = GetDocumentsFilePath(FileName);
        if (!File.Exists(path)) return default(T);

        System.IO.StreamReader file = File.OpenText(path);
        if (file == null) return default(T);

        var reader = System.Xml.XmlReader.Create(file);
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
        if (serializer.CanDeserialize(reader))
        {
            serializableObject = serializer.Deserialize(reader) as T;
        }

        file.Close();

        return serializableObject;
    }

    public static string SerializeObject<T>(T pObject)where T : class
    {
        string xmlizedString = string.Empty;
        MemoryStream memoryStream = new MemoryStream();
        System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
        System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        xmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        memoryStream.Close();
        xmlTextWriter.Close();
        return xmlizedString;
    }

    public static string UTF8ByteArrayToString(byte[] info)
    {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        string constructedString = encoding.GetString(info);
        return (constructedString);
    }

    public static byte[] StringToUTF8ByteArray(string pXmlString)
    {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    public static string GetDocumentsFilePath(string fileName)
    {
        // In the editor the result sits in the project folder: dataPath "/proj/Assets" loses its
        // last six characters to give "/proj/", so "Save.xml" maps to "/proj/Save.xml".
        if (Application.isEditor)
        {
            string file_path_appended = "Assets";
            string file_path = Application.dataPath.Substring(0, Application.dataPath.Length - file_path_appended.Length);
            return Path.Combine(file_path, fileName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Mobile players use persistentDataPath; any other player falls through to dataPath.
            return Path.Combine(Application.persistentDataPath, fileName);
        }
        else
        {
            return Path.Combine(Application.dataPath, fileName);
        }
    }
}
