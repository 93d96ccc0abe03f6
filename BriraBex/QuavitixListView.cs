using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrivaVio;
using JalriVia;

namespace BriraBex
{
	/// <summary>
	/// Summary description for QuavitixListView.
	/// </summary>
	public class QuavitixListView : System.Windows.Forms.UserControl
	{
		public event System.EventHandler SelectedIndexChanged;
		public event System.Windows.Forms.KeyEventHandler KeyDown;
		public event System.EventHandler DoubleClick;

		protected ArrayList items;
		protected System.Windows.Forms.ListView lvMain;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public QuavitixListView()
		{
			items = new ArrayList();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
	 
		public void MoveSelectedDown()
		{		
			int index = lvMain.SelectedItems[0].Index;
			
			QuavitixListViewable thisItem = (QuavitixListViewable) items[index];
			items.RemoveAt(index);

			ListViewItem i = lvMain.SelectedItems[0];
			i.Remove();

			items.Insert(index + 1, thisItem);
			lvMain.Items.Insert(index + 1, i);
			lvMain.Items[index + 1].Selected = true;
		}

		public void ClearSort()
		{
			lvMain.ListViewItemSorter = null;
		}

		public void MoveSelectedUp()
		{		
			int index = lvMain.SelectedItems[0].Index;
			
			QuavitixListViewable thisItem = (QuavitixListViewable) items[index];
			items.RemoveAt(index);

			ListViewItem i = lvMain.SelectedItems[0];
			i.Remove();

			items.Insert(index - 1, thisItem);
			lvMain.Items.Insert(index - 1, i);
			lvMain.Items[index - 1].Selected = true;
		}

		public void DeleteSelected()
		{
			int index = lvMain.SelectedIndices[0];
			items.RemoveAt(index);
			lvMain.Items.RemoveAt(lvMain.SelectedIndices[0]);

			if (index < lvMain.Items.Count) lvMain.Items[index].Selected = true;
		}

		private void lvMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( SelectedIndexChanged != null)
			{
				SelectedIndexChanged(sender, e);
			}
		}

		public int Count
		{
			get {	return items.Count;		}
		}

		public int SelectedIndex
		{
			get 
			{
				if (lvMain.SelectedIndices.Count == 0) return -1;
				return lvMain.SelectedIndices[0];
			}
		}

		public QuavitixListViewable SelectedItem
		{
			get 
			{
				if (lvMain.SelectedItems.Count > 0) 
					return ((QuavitixListViewItem)lvMain.SelectedItems[0]).QuavitixParent;
				return null;
			}
			set 
			{
				foreach (QuavitixListViewItem item in lvMain.Items)
					if (item.QuavitixParent == value) 
					{
						item.Selected = true;
						return;
					}
			}
		}

		public void AddRange(QuavitixListViewable[] p)
		{
			foreach (QuavitixListViewable item in p) Add(item);
		}

		public void Add(QuavitixListViewable p)
		{
			items.Add(p);
			lvMain.Items.Add( p.ToListViewItem() );
		}

		public void Add(QuavitixListViewable p, int index)
		{
			items.Insert(index, p);
			lvMain.Items.Insert(index, p.ToListViewItem() );
		}

		private void lvMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( KeyDown != null)
			{
				KeyDown(sender, e);
			}
		}

		public ListView.ColumnHeaderCollection Columns
		{
			get { return lvMain.Columns; }
		}

		protected QuavitixListViewable[] Items
		{
			get {	return (QuavitixListViewable[]) items.ToArray(typeof(QuavitixListViewable));	}
		}

		public void Clear()
		{
			items.Clear();
			lvMain.Items.Clear();
		}

		[System.ComponentModel.BrowsableAttribute(true)]
		public bool HideSelection { get { return lvMain.HideSelection; } set { lvMain.HideSelection = value; } } 

		public bool CheckBoxes { get { return lvMain.CheckBoxes; } set { lvMain.CheckBoxes = value; } } 


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvMain = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// lvMain
			// 
			this.lvMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMain.FullRowSelect = true;
			this.lvMain.Location = new System.Drawing.Point(0, 0);
			this.lvMain.Name = "lvMain";
			this.lvMain.Size = new System.Drawing.Size(424, 192);
			this.lvMain.TabIndex = 0;
			this.lvMain.View = System.Windows.Forms.View.Details;
			this.lvMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvMain_KeyDown);
			this.lvMain.DoubleClick += new System.EventHandler(this.lvMain_DoubleClick);
			this.lvMain.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvMain_ColumnClick);
			this.lvMain.SelectedIndexChanged += new System.EventHandler(this.lvMain_SelectedIndexChanged);
			// 
			// QuavitixListView
			// 
			this.Controls.Add(this.lvMain);
			this.Name = "QuavitixListView";
			this.Size = new System.Drawing.Size(424, 192);
			this.ResumeLayout(false);

		}
		#endregion

		private void lvMain_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			lock(this) 
			{
				if (lvMain.ListViewItemSorter == null) 
					lvMain.ListViewItemSorter = new ListViewColumnSorter();

				ListViewColumnSorter currSorter = (ListViewColumnSorter) lvMain.ListViewItemSorter;

				// If last sorted by this column, change the direction of the sort
				if (e.Column == currSorter.SortColumn.Column) 
				{
					if (currSorter.SortColumn.Ascending) 
						currSorter.SortColumn.Ascending = false;
					else
						currSorter.SortColumn.Ascending = true;
				}
				else
				{
					currSorter.SortColumn = new SortInfo(e.Column, false);
				}

				// Perform the sort with these new sort options.
				lvMain.Sort();
			}
		}

		private void lvMain_DoubleClick(object sender, System.EventArgs e)
		{
			if( DoubleClick != null)
			{
				DoubleClick(sender, e);
			}
		}
	}
}
