using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One row of a master table; its properties are named by the CSV's first row.
/// </summary>
public class MasterBase
{
}

/// <summary>
/// Reads a CSV TextAsset from Resources: the first row names the properties, each further row is
/// one entry (All[i] is row i).
/// </summary>
public class MasterTableBase<T> where T : MasterBase, new()
{
	public List<T> All { get; private set; }

	protected void Load(string path)
	{
		All = new List<T>();
		string text = Resources.Load<TextAsset>(path).text;
		string[] lines = text.Split(new char[]{ '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		string[] names = lines[0].Split(',');
		for (int i = 1; i < lines.Length; i++) {
			string[] values = lines[i].Split(',');
			T master = new T();
			for (int j = 0; j < names.Length; j++) {
				// 基底クラスの private set も使えるように、宣言したクラスから取る
				PropertyInfo info = typeof(T).GetProperty(names[j]);
				info = info.DeclaringType.GetProperty(names[j]);
				info.SetValue(master, Convert.ChangeType(values[j], info.PropertyType, CultureInfo.InvariantCulture));
			}
			All.Add(master);
		}
	}
}
