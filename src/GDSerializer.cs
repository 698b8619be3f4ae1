/*
 * Writes objects to XML files and reads them back with XmlSerializer. Save serializes through
 * _Object2String into _name.xml under the project's _GameData/Resources folder. Load finds a
 * TextAsset by name with Resources.Load and turns its text back into T through _String2Object.
 * When the asset is missing, Load logs an error, sets obj to null and returns false.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public static class GDSerializer
{
	static string s_usePath = Application.dataPath + "/_GameData/Resources/";

	public static void Save (object _obj, string _name)
	{
		// CreateText overwrites any existing file of the same name.
		FileInfo fileInfo = new FileInfo (s_usePath + _name + ".xml");
		var streamWriter = fileInfo.CreateText ();
		streamWriter.Write (_Object2String (_obj));
		streamWriter.Close ();
	}

	public static bool Load<T> (string _name, out T obj) where T : class
	{
		var xmlDocAsset = Resources.Load (_name) as TextAsset;
		var memoryStream = xmlDocAsset != null ? new MemoryStream (xmlDocAsset.bytes) : null;
		var reader = memoryStream != null ? new StreamReader (memoryStream) : null;

		if (reader == null) {
			Debug.LogError ("GlobalDatas.xml file not found!");
			obj = null;
			return false;
		}
		obj = _String2Object (reader.ReadToEnd (), typeof(T)) as T;
		reader.Close ();

		return true;
	}
	

	#region serialize

	private static string _Object2String (object obj)
	{
		MemoryStream _mStream = new MemoryStream ();
		XmlSerializer _formatter = new XmlSerializer (obj.GetType ());
		XmlTextWriter _tWriter = new XmlTextWriter (_mStream, Encoding.UTF8);
		_formatter.Serialize (_tWriter, obj);
		// Serialize has written UTF-8 bytes into the memory stream, and they are decoded back into
		// a string below.
		_mStream = _tWriter.BaseStream as MemoryStream;

		UTF8Encoding _encoding = new UTF8Encoding ();

		return _encoding.GetString (_mStream.ToArray ());
	}

	private static object _String2Object (string str, System.Type type)
	{
		XmlSerializer _formatter = new XmlSerializer (type);

		UTF8Encoding _encoding = new UTF8Encoding ();
		MemoryStream _mStream = new MemoryStream (_encoding.GetBytes (str));

		// Deserialize throws InvalidOperationException when the XML does not match the type.
		return _formatter.Deserialize (_mStream);
	}

	#endregion
}
