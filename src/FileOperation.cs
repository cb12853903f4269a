using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Reads the config and the level files from Resources, and loads and saves the profile in
/// persistentDataPath.
/// Every file is plain text, one entry per line: "Field=Value" sets a field of the file's object,
/// and "ListField" followed by tab-separated "Field=Value" pairs adds one element to that list
/// (a road of a level, a rival of the profile). Empty lines and lines starting with # are skipped.
/// Values: True/False, numbers in invariant form, text as it is, a string list joined by ",", a
/// 2-D array as rows joined by ";" of values joined by ",".
/// </summary>
public class FileOperation
{
	private const string configFile = "Config";
	private const string levelFolder = "Levels/Level";
	private const string profileFile = "profile.txt";
	
	//读取配置文件 设置版本标志
	public static void LoadConfig(){
		TextAsset config = Resources.Load(configFile) as TextAsset;
		foreach(string line in config.text.Split('\n')){
			string temp = line.Trim();
			int index = temp.IndexOf('=');
			if(temp.Length == 0 || temp.StartsWith("#") || index < 0){
				continue;
			}
			string key = temp.Substring(0, index).Trim();
			bool value = bool.Parse(temp.Substring(index + 1).Trim());
			switch(key){
			case "isEnglishEdition":
				StaticInfo.isEnglishEdition = value;
				break;
			case "isComplexEdition":
				StaticInfo.isComplexEdition = value;
				break;
			case "isEightLevel":
				StaticInfo.isEightLevel = value;
				break;
			case "isInLogo":
				StaticInfo.isInLogo = value;
				break;
			}
		}
	}
	
	//读取存档 没有存档时创建新玩家并保存
	public static void LoadProfile(){
		string path = Path.Combine(Application.persistentDataPath, profileFile);
		if(File.Exists(path)){
			PlayerProfile profile = new PlayerProfile();
			ReadObject(profile, File.ReadAllText(path));
			StaticInfo.Profile = profile;
		}
		else{
			StaticInfo.Profile = new PlayerProfile();
			SaveProfile();
		}
		StaticInfo.differDay = DifferDay(StaticInfo.Profile.day, DateTime.Now);
	}
	
	//保存存档
	public static void SaveProfile(){
		string path = Path.Combine(Application.persistentDataPath, profileFile);
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(path, WriteObject(StaticInfo.Profile));
	}
	
	//读取关卡文件 0-47剧情关卡 97 98新手关卡 100-102无尽模式
	public static LevelModel LoadLevelFile(int index){
		TextAsset file = Resources.Load(levelFolder + index.ToString()) as TextAsset;
		LevelModel level = new LevelModel();
		ReadObject(level, file.text);
		return level;
	}
	
	/// <summary>
	/// Days from the saved day of the month to today. Only the day is saved, so it is taken as
	/// the last date with that day: 30 then 2 in a 31-day month gives 3, and 31 then March 1
	/// goes back to January 31. No saved day (0) gives 0.
	/// </summary>
	private static int DifferDay(int savedDay, DateTime now){
		if(savedDay <= 0){
			return 0;
		}
		DateTime last = now.Date;
		while(last.Day != savedDay){
			last = last.AddDays(-1);
		}
		return (now.Date - last).Days;
	}
	
	#region Text
	private static void ReadObject(object obj, string text){
		Dictionary<string, IList> lists = new Dictionary<string, IList>();
		foreach(string line in text.Split('\n')){
			string temp = line.TrimEnd('\r');
			if(temp.Trim().Length == 0 || temp.StartsWith("#")){
				continue;
			}
			string[] parts = temp.Split('\t');
			if(parts.Length > 1 || parts[0].IndexOf('=') < 0){
				// A list element; the file's elements replace the list the object starts with.
				FieldInfo field = obj.GetType().GetField(parts[0].Trim());
				if(!lists.ContainsKey(field.Name)){
					IList list = (IList)Activator.CreateInstance(field.FieldType);
					field.SetValue(obj, list);
					lists.Add(field.Name, list);
				}
				object item = Activator.CreateInstance(field.FieldType.GetGenericArguments()[0]);
				for(int i = 1; i < parts.Length; i++){
					SetMember(item, parts[i]);
				}
				lists[field.Name].Add(item);
			}
			else{
				SetMember(obj, temp);
			}
		}
	}
	
	private static void SetMember(object obj, string pair){
		int index = pair.IndexOf('=');
		string key = pair.Substring(0, index).Trim();
		string value = pair.Substring(index + 1);
		FieldInfo field = obj.GetType().GetField(key);
		if(field != null){
			field.SetValue(obj, Parse(field.FieldType, value));
			return;
		}
		PropertyInfo property = obj.GetType().GetProperty(key);
		if(property != null){
			property.SetValue(obj, Parse(property.PropertyType, value), null);
		}
	}
	
	private static object Parse(Type type, string value){
		if(type == typeof(string)){
			return value;
		}
		if(type == typeof(bool)){
			return bool.Parse(value.Trim());
		}
		if(type == typeof(int)){
			return int.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}
		if(type == typeof(float)){
			return float.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}
		if(type == typeof(List<string>)){
			List<string> list = new List<string>();
			foreach(string s in value.Split(',')){
				if(s.Trim().Length > 0){
					list.Add(s.Trim());
				}
			}
			return list;
		}
		// A 2-D array: rows joined by ";", values by ",".
		Type element = type.GetElementType();
		string[] rows = value.Split(';');
		int columns = rows[0].Split(',').Length;
		Array array = Array.CreateInstance(element, rows.Length, columns);
		for(int i = 0; i < rows.Length; i++){
			string[] cells = rows[i].Split(',');
			for(int j = 0; j < columns; j++){
				array.SetValue(Parse(element, cells[j]), i, j);
			}
		}
		return array;
	}
	
	private static string WriteObject(object obj){
		StringBuilder sb = new StringBuilder();
		foreach(FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
			object value = field.GetValue(obj);
			if(value is IList && field.FieldType.IsGenericType && field.FieldType != typeof(List<string>)){
				foreach(object item in (IList)value){
					sb.Append(field.Name);
					foreach(PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)){
						object itemValue = property.GetValue(item, null);
						if(itemValue != null){
							sb.Append('\t').Append(property.Name).Append('=').Append(Format(itemValue));
						}
					}
					foreach(FieldInfo itemField in item.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
						object itemValue = itemField.GetValue(item);
						if(itemValue != null){
							sb.Append('\t').Append(itemField.Name).Append('=').Append(Format(itemValue));
						}
					}
					sb.Append('\n');
				}
			}
			else if(value != null){
				sb.Append(field.Name).Append('=').Append(Format(value)).Append('\n');
			}
		}
		return sb.ToString();
	}
	
	private static string Format(object value){
		if(value is float){
			return ((float)value).ToString(CultureInfo.InvariantCulture);
		}
		if(value is int){
			return ((int)value).ToString(CultureInfo.InvariantCulture);
		}
		if(value is List<string>){
			return string.Join(",", ((List<string>)value).ToArray());
		}
		Array array = value as Array;
		if(array != null && array.Rank == 2){
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < array.GetLength(0); i++){
				if(i > 0){
					sb.Append(';');
				}
				for(int j = 0; j < array.GetLength(1); j++){
					if(j > 0){
						sb.Append(',');
					}
					sb.Append(Format(array.GetValue(i, j)));
				}
			}
			return sb.ToString();
		}
		return value.ToString();
	}
	#endregion
}
