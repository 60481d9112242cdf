/*
 * Keeps a most-recent-first input history of up to 20 strings, stored in registry values named
 * Stack00 upward under the key StackPath. ReadStack loads the stored list, oldest first, into
 * StackRegList and puts a reversed copy into StackList. AddStack stages one item, and WriteStack
 * merges it into StackRegList as the last read left it, then rewrites every slot. With an empty
 * StackPath both calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
	public class StackTool
	{
		static readonly int STACK_SIZE = 20;

		private List<string> StackRegList { get; set; }

		private string AddItem { get; set; }

		public List<string> StackList { get; private set; }

		public string StackPath { get; set; }

        public StackDataType DataType { get; private set; }

        public StackTool(StackDataType dataType)
        {
            this.StackPath = string.Empty;
            this.StackList = new List<string>();
            this.StackRegList = new List<string>();
            this.AddItem = string.Empty;
            this.DataType = dataType;
        }

		public void AddStack (string inputItem)
		{
			AddItem = inputItem;
		}

		public void ReadStack ()
		{
			if (!string.IsNullOrEmpty(StackPath)) {
				List<string> list = StackRegList;
				ReadStackMain (StackPath, ref list);
				StackList.Clear ();
				foreach (string str in list) {
					StackList.Add (str);
				}
				StackList.Reverse ();
			}
		}

		static void ReadStackMain (string stackPath, ref List<string> stackList)
		{
			stackList.Clear ();
			string key = GetStackKey (stackPath);

			for (int index = 0; index < STACK_SIZE; ++index) {
				string name = GetStackName (index);
				// Reading stops at the first empty value or after 20 entries; anything from a NUL
				// character onward is cut off first.
				string str = RegistryMgr.GetValue<string> (key, name, string.Empty);
				Match match = Regex.Match (str, @"[\0]");
				if (match.Success) {
					str = str.Substring (0, match.Index);
				}
				if (str == string.Empty) {
					return;
				}
				stackList.Add (str);
			}
		}

		static string GetStackKey (string fullPath)
		{
			return fullPath;
		}

		static string GetStackName (int index)
		{
			// Names have two digits; for example, index 3 gives Stack03.
			return "Stack" + index.ToString ("00");
		}

		public void WriteStack ()
		{
			if (!string.IsNullOrEmpty(StackPath)) {
				List<string> list = StackRegList;
				// Removing the old copy before appending moves a repeated item to the newest end.
				// Past 20 entries the oldest one, at index 0, is dropped.
				RemoveDuplicateItem (AddItem, DataType, ref list);
				list.Add (AddItem);
				if (STACK_SIZE < list.Count) {
					list.RemoveAt (0);
				}
				string name = string.Empty;
				string key = GetStackKey (StackPath);

				for (int index = 0; index < list.Count; ++index) {
					name = GetStackName (index);
					RegistryMgr.SetValue<string> (key, name, list [index]);
				}
				// An empty value after the last entry marks the end, so ReadStackMain does not
				// pick up leftovers from a longer earlier list.
				name = GetStackName (list.Count);
				RegistryMgr.SetValue<string> (key, name, string.Empty);
			}
		}

		static void RemoveDuplicateItem (string inputName, StackDataType dataType, ref List<string> stackList)
		{
			// For point names an entry also counts as a duplicate when incrementing it by the
			// configured step yields the new name.
			if (dataType == StackDataType.PointName) {
				NamePrmIO namePrmIO = new NamePrmIO ();
				namePrmIO.Read ();
				stackList.RemoveAll ((Predicate<string>)
					(item => PointNameUtility.IncrementPointName (item, namePrmIO.Increment) == inputName));
			}
			stackList.RemoveAll ((Predicate<string>)(item => item == inputName));
		}

		public static String GetStackPath (DataCenter dataCenter, string path)
		{
			if (dataCenter == null) {
				return Path.Combine ("App.Stack", path);
			}
			return Path.Combine (dataCenter.JobInfo.StackPath, path);
		}
	}
}
