using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The data tables (the ObdenexData and TerasurwareData subclasses). Each table class X_Data is
/// the JSON file Resources/Tables/X_Data.json, LitJson's form of the class:
/// { "sheets": [ { "name": "...", "list": [ { row }, ... ] } ] }.
/// A Param or Sheet type finds its table through the table's "sheets" and the sheet's "list"
/// fields. An absent or broken file gives an empty table; an absent sheet or row gives null.
/// </summary>
public class SelectorDB
{
	public const string TABLE_PATH = "Tables/";

	static SelectorDB s_instance = null;
	public static SelectorDB Instance
	{
		get {
			if (s_instance == null)
				s_instance = new SelectorDB();
			return s_instance;
		}
	}

	Dictionary<Type, ScriptableObject> m_tables = new Dictionary<Type, ScriptableObject>();
	// Sheet and Param types to the table type that holds them.
	Dictionary<Type, Type> m_owners = null;

	/// <summary>
	/// (Re)loads every table, then calls onEnd. Tables asked for before this load on first use.
	/// </summary>
	public void LoadTable(Action onEnd)
	{
		m_tables.Clear();
		foreach (Type tableType in Owners().Values) {
			if (!m_tables.ContainsKey(tableType))
				m_tables[tableType] = Load(tableType);
		}

		if (onEnd != null)
			onEnd();
	}

	public T GetTable<T>() where T : ScriptableObject
	{
		return Table(typeof(T)) as T;
	}

	public T GetSheet<T>() where T : SheetBase
	{
		return GetSheet<T>(0);
	}

	public T GetSheet<T>(int idx) where T : SheetBase
	{
		return Sheet(Table(Owner(typeof(T))), idx) as T;
	}

	public T GetSheet<T>(string sheetName) where T : SheetBase
	{
		return Sheet(Table(Owner(typeof(T))), sheetName) as T;
	}

	/// <summary>
	/// The row of sheet 0.
	/// </summary>
	public T GetParam<T>(int id) where T : ParamBase
	{
		return GetParam<T>(id, 0);
	}

	public T GetParam<T>(int id, ParamBase.DATA_VERSION version) where T : ParamBase
	{
		return GetParam<T>(id, (int)version);
	}

	public T GetParam<T>(int id, int sheetIdx) where T : ParamBase
	{
		return Row(Sheet(Table(Owner(typeof(T))), sheetIdx), id) as T;
	}

	public T GetParam<T>(int id, string sheetName) where T : ParamBase
	{
		return Row(Sheet(Table(Owner(typeof(T))), sheetName), id) as T;
	}

	static ParamBase Row(SheetBase sheet, int id)
	{
		return sheet == null ? null : sheet.GetParam(id);
	}

	static SheetBase Sheet(ScriptableObject table, int idx)
	{
		try {
			ObdenexData obdenex = table as ObdenexData;
			if (obdenex != null)
				return obdenex.GetSheet(idx);
			TerasurwareData terasurware = table as TerasurwareData;
			if (terasurware != null)
				return terasurware.GetSheet(idx);
		}
		catch (ArgumentOutOfRangeException) {
		}
		return null;
	}

	static SheetBase Sheet(ScriptableObject table, string sheetName)
	{
		ObdenexData obdenex = table as ObdenexData;
		if (obdenex != null)
			return obdenex.GetSheet(sheetName);
		TerasurwareData terasurware = table as TerasurwareData;
		if (terasurware != null)
			return terasurware.GetSheet(sheetName);
		return null;
	}

	ScriptableObject Table(Type tableType)
	{
		if (tableType == null)
			return null;

		ScriptableObject table;
		if (!m_tables.TryGetValue(tableType, out table) || ReferenceEquals(table, null)) {
			table = Load(tableType);
			m_tables[tableType] = table;
		}
		return table;
	}

	Type Owner(Type type)
	{
		Type tableType;
		if (Owners().TryGetValue(type, out tableType))
			return tableType;

		Debug.LogError("SelectorDB: no table holds " + type.Name);
		return null;
	}

	/// <summary>
	/// Maps each table's sheet type ("sheets" field, a List) and row type (the sheet's "list"
	/// field) to the table type.
	/// </summary>
	Dictionary<Type, Type> Owners()
	{
		if (m_owners != null)
			return m_owners;

		m_owners = new Dictionary<Type, Type>();
		Type[] types;
		try {
			types = typeof(SelectorDB).Assembly.GetTypes();
		}
		catch (ReflectionTypeLoadException e) {
			types = e.Types;
		}

		foreach (Type type in types) {
			if (type == null || type.IsAbstract)
				continue;
			if (!typeof(ObdenexData).IsAssignableFrom(type) && !typeof(TerasurwareData).IsAssignableFrom(type))
				continue;

			m_owners[type] = type;
			Type sheetType = ListItem(type.GetField("sheets"));
			if (sheetType == null)
				continue;
			m_owners[sheetType] = type;

			Type paramType = ListItem(sheetType.GetField("list"));
			if (paramType != null)
				m_owners[paramType] = type;
		}
		return m_owners;
	}

	static Type ListItem(FieldInfo field)
	{
		if (field == null)
			return null;
		Type type = field.FieldType;
		if (type.IsArray)
			return type.GetElementType();
		if (type.IsGenericType && type.GetGenericArguments().Length == 1)
			return type.GetGenericArguments()[0];
		return null;
	}

	/// <summary>
	/// Reads Resources/Tables/(class name): a TextAsset of JSON, or an asset of the class itself.
	/// </summary>
	static ScriptableObject Load(Type tableType)
	{
		string path = TABLE_PATH + tableType.Name;

		UnityEngine.Object asset = Resources.Load(path, typeof(TextAsset));
		TextAsset text = asset as TextAsset;
		if (text != null) {
			try {
				ScriptableObject table = LitJson.JsonMapper.ToObject(text.text, tableType) as ScriptableObject;
				if (!ReferenceEquals(table, null))
					return table;
			}
			catch (Exception e) {
				Debug.LogError(string.Format("SelectorDB: {0} is not a {1}: {2}", path, tableType.Name, e.Message));
			}
		}
		else {
			asset = Resources.Load(path, tableType);
			if (asset != null && tableType.IsInstanceOfType(asset))
				return asset as ScriptableObject;
		}

		// Empty table: no sheets.
		return LitJson.JsonMapper.ToObject("{}", tableType) as ScriptableObject;
	}
}
