using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrivaVio;

namespace BriraBex
{
	/// <summary>
	/// Summary description for ExcludedPathListView.
	/// </summary>
	public class ExcludedPathListView : System.Windows.Forms.UserControl
	{
		private System.Collections.ArrayList excludedPaths;

		private int typeWidth;
		private System.Windows.Forms.ListView lvExcluded;
		private System.Windows.Forms.ColumnHeader chPath;
		private System.Windows.Forms.ColumnHeader chType;

		public event System.EventHandler SelectedIndexChanged;
		public event System.Windows.Forms.KeyEventHandler KeyDown;
		public event System.EventHandler DoubleClick;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ExcludedPathListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			excludedPaths = new ArrayList();
			typeWidth = chType.Width;

			HideType();
		}

		public bool HideType()
		{
			try
			{
				if (lvExcluded.Columns.Contains(chType))
				{
					lvExcluded.Columns.Remove(chType);
					chPath.Width += typeWidth;
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		public bool ShowType()
		{
			try
			{
				if (!lvExcluded.Columns.Contains(chType))
				{
					lvExcluded.Columns.Add(chType);
					chPath.Width -= typeWidth;
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		public void Add(ExclusionPath p)
		{
			excludedPaths.Add(p);
			lvExcluded.Items.Add(new ListViewItem(new string[] {p.Path, p.ExcludeType.ToString() } ) );
		}

		public void Add(ExclusionPath p, int index)
		{
			excludedPaths.Insert(index, p);
			lvExcluded.Items.Insert(index, 
				new ListViewItem(new string[] {p.Path, p.ExcludeType.ToString()  } ));
		}

		public void MoveSelectedDown()
		{		
			int index = lvExcluded.SelectedItems[0].Index;
			
			ExclusionPath p = (ExclusionPath) excludedPaths[index];
			excludedPaths.RemoveAt(index);

			ListViewItem i = lvExcluded.SelectedItems[0];
			i.Remove();

			excludedPaths.Insert(index + 1, p);
			lvExcluded.Items.Insert(index + 1, i);
			lvExcluded.Items[index + 1].Selected = true;
		}

		public void MoveSelectedUp()
		{		
			int index = lvExcluded.SelectedItems[0].Index;
			
			ExclusionPath p = (ExclusionPath) excludedPaths[index];
			excludedPaths.RemoveAt(index);

			ListViewItem i = lvExcluded.SelectedItems[0];
			i.Remove();

			excludedPaths.Insert(index - 1, p);
			lvExcluded.Items.Insert(index - 1, i);
			lvExcluded.Items[index - 1].Selected = true;
		}

 		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvExcluded = new System.Windows.Forms.ListView();
			this.chPath = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvExcluded
			// 
			this.lvExcluded.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvExcluded.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chPath,
																						 this.chType});
			this.lvExcluded.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvExcluded.FullRowSelect = true;
			this.lvExcluded.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvExcluded.HideSelection = false;
			this.lvExcluded.Location = new System.Drawing.Point(0, 0);
			this.lvExcluded.MultiSelect = false;
			this.lvExcluded.Name = "lvExcluded";
			this.lvExcluded.Size = new System.Drawing.Size(360, 150);
			this.lvExcluded.TabIndex = 0;
			this.lvExcluded.View = System.Windows.Forms.View.Details;
			this.lvExcluded.KeyDown += new KeyEventHandler(lvExcluded_KeyDown);
			this.lvExcluded.DoubleClick += new System.EventHandler(this.lvExcluded_DoubleClick);
			this.lvExcluded.SelectedIndexChanged += new System.EventHandler(this.lvExcluded_SelectedIndexChanged);
			// 
			// chPath
			// 
			this.chPath.Text = "Excluded Files";
			this.chPath.Width = 205;
			// 
			// chType
			// 
			this.chType.Text = "Type";
			// 
			// ExcludedPathListView
			// 
			this.Controls.Add(this.lvExcluded);
			this.Name = "ExcludedPathListView";
			this.Size = new System.Drawing.Size(360, 150);
			this.ResumeLayout(false);

		}
		#endregion

		public void DeleteSelected()
		{
			int index = lvExcluded.SelectedIndices[0];
			excludedPaths.RemoveAt(index);
			lvExcluded.Items.RemoveAt(lvExcluded.SelectedIndices[0]);

			if (index < lvExcluded.Items.Count) 
				lvExcluded.Items[index].Selected = true;
		}

		private void lvExcluded_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( SelectedIndexChanged != null)
			{
				SelectedIndexChanged(sender, e);
			}
		}

		public int Count
		{
			get {	return excludedPaths.Count;		}
		}

		public int SelectedIndex
		{
			get 
			{
				if (lvExcluded.SelectedIndices.Count == 0) return -1;
				return lvExcluded.SelectedIndices[0];
			}
		}

		public ExclusionPath SelectedItem
		{
			get 
			{
				if (lvExcluded.SelectedItems.Count > 0) 
					return ExclusionPaths[lvExcluded.SelectedIndices[0]];
				return null;
			}
		}

		public void AddRange(ExclusionPath[] p)
		{
			foreach (ExclusionPath item in p) Add(item);
		}

		private void lvExcluded_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( KeyDown != null)
			{
				KeyDown(sender, e);
			}
		}

		public ExclusionPath[] ExclusionPaths
		{
			get {	return (ExclusionPath[]) excludedPaths.ToArray(typeof(ExclusionPath));	}
		}

		public void Clear()
		{
			excludedPaths.Clear();
			lvExcluded.Items.Clear();
		}

		public bool HasInclude
		{
			get 
			{
				foreach(ExclusionPath item in excludedPaths) 
					if (item.ExcludeType == ExclusionType.Include)
						return true;
				return false;
			}
		}

		private void lvExcluded_DoubleClick(object sender, System.EventArgs e)
		{
			if( DoubleClick != null)
			{
				DoubleClick(sender, e);
			}
		}
	}
}
