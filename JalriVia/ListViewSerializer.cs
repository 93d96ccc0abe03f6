/*
 * Saves a ListView's rows to a UTF-8 text file as one '|'-separated line per item and loads such a
 * file back into a ListView, both returning false instead of throwing on I/O errors.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace JalriVia
{
	public class ListViewSerializer
	{
		public static bool ListViewToFile(ListView lv, string filename)
		{
			if (!Directory.Exists(Path.GetDirectoryName(filename)))
				Directory.CreateDirectory(Path.GetDirectoryName(filename));

			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(filename, false, Encoding.UTF8);
				foreach (ListViewItem k in lv.Items)
				{
					StringBuilder temp = new StringBuilder();
					// With checkboxes a leading field holds the state: a checked row with subitems
					// "a" and "b" is written "X|a|b", an unchecked one "|a|b".
					if (lv.CheckBoxes)
					{
						if (k.Checked == true)
							temp.Append("X|");
						else
							temp.Append("|");
					}
					foreach (ListViewItem.ListViewSubItem s in k.SubItems)
					{
						temp.Append(s.Text + "|");
					}
					temp.Remove(temp.Length - 1, 1); //remove the last "|"
					sw.WriteLine(temp);
				}
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (sw != null)
					sw.Close();
			}
			return true;
		}

		public static bool ListViewFromFile(ListView lv, string filename)
		{
			lv.BeginUpdate();
			lv.Items.Clear();
			// Clearing the sorter keeps items in file order as they are added.
			lv.ListViewItemSorter = null;
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(filename, Encoding.UTF8);
				String ln;
				char[] sep = {'|'};
				String[] fld;
				ListViewItem lvi;
				while ((ln = sr.ReadLine()) != null)
				{
					fld = ln.Split(sep);
					if (lv.CheckBoxes == true)
					{							
						// The first field is the checkbox mark, so the list must have the same
						// CheckBoxes setting as when the file was saved.
						String[] fields = new String[fld.Length - 1];
						Array.Copy(fld, 1, fields, 0, fields.Length);
						lvi = new ListViewItem(fields);
						if (fld[0] == "X")
							lvi.Checked = true;
					}
					else
					{
						lvi = new ListViewItem(fld);
					}
					lv.Items.Add(lvi);
				}
			}
			catch (Exception)
			{
				//file doesn't exist - ignore
				return false;
			}
			finally
			{
				if (sr != null)
					sr.Close();
				lv.EndUpdate();
			}
			return true;
		}
	}
}
