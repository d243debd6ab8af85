// Stand-in for the visual novel engine (namespace Utage): only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Utage
{
	public enum AdvColumnName
	{
		Command,
		Arg6,
	}

	public class StringGridRow
	{
		Dictionary<string, string> cells = new Dictionary<string, string>();

		public StringGridRow(string[] header, string[] values)
		{
			for (int i = 0; i < header.Length && i < values.Length; i++)
			{
				cells[header[i]] = values[i];
			}
		}

		public string this[AdvColumnName column]
		{
			get
			{
				cells.TryGetValue(column.ToString(), out string value);
				return value;
			}
		}
	}

	public abstract class AdvCommand
	{
		StringGridRow row;

		public AdvCommand(StringGridRow row)
		{
			this.row = row;
		}

		protected T ParseCellOptional<T>(AdvColumnName column, T defaultVal)
		{
			string value = row[column];
			return string.IsNullOrEmpty(value) ? defaultVal : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public abstract void DoCommand(AdvEngine engine);

		public virtual bool IsTypePageEnd()
		{
			return false;
		}
	}

	public class AdvEngine
	{
	}

	public class AdvSettingDataManager
	{
	}

	public interface IAdvCustomSaveDataIO
	{
		string SaveKey { get; }
		void OnClear();
		void OnWrite(BinaryWriter writer);
		void OnRead(BinaryReader reader);
	}

	public static class ErrorMsg
	{
		public const string UnknownVersion = "Unknown version {0}";
	}

	public static class LanguageErrorMsg
	{
		public static string LocalizeTextFormat(string format, params object[] args)
		{
			return string.Format(format, args);
		}
	}

	public class UguiView : MonoBehaviour
	{
	}
}
