/*
 * Shows a list of codes in a table and lets the user add, edit, delete and reorder them. The list
 * handed in through CodeList is wrapped in a CodeListDataSource kept in m_originalDataSource, and
 * UpdateView puts that source into the table. Edit mode swaps in a second source over a shallow
 * copy of the list, so deletes and moves touch only the copy until Done copies it back in
 * EndEditing(true). Tapping a row, or Add, pushes a CodeEditorViewController; its Saved handler
 * appends a new code to the list, reloads the table and pops the editor.
 */
using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;

using Foundation;
using UIKit;

namespace WasteOnBoard.ConfigEditor
{
	[Register("CodeListEditorViewController")]
	public class CodeListEditorViewController : UIViewController
	{
		#region Private Properties
		/// <summary>
		/// Nib name passed to the base constructor.
		/// </summary>
		const string ViewName = "CodeListEditor";
		/// <summary>
		/// Source over the caller's own list; edit mode works on a copy and writes it back here.
		/// Null until CodeList is set to a non-null list.
		/// </summary>
		UITableViewSource m_originalDataSource;
		#endregion
		
		#region Constructors
		public CodeListEditorViewController ()
			:base (ViewName, null)
		{
		}
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Dids the receive memory warning.
		/// </summary>
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		/// <summary>
		/// Views the did load.
		/// </summary>
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			
			// adjust the bar buttons
			this.btnAdd.Clicked += HandleBtnAddhandleClicked;
			// The button title doubles as the mode flag: "Edit" starts editing, and any other
			// title (StartEditing sets "Done") ends it and keeps the changes. The titles set in
			// StartEditing and EndEditing must stay in step with this check.
			this.btnEdit.Clicked += delegate(object a, EventArgs c) {
				if (this.btnEdit.Title == "Edit")
				{
					this.StartEditing ();
				}
				else
				{
					this.EndEditing (true);
				}
			};
		}

		/// <summary>
		/// The new code's Id comes from the numeric Ids already listed; non-numeric Ids are
		/// skipped. Example: Ids "3", "x", "7" give maxId 7 and a new Id of "8". If the table's
		/// source is not a CodeListDataSource, the Id keeps the value a new Code has.
		/// </summary>
		private void HandleBtnAddhandleClicked (object sender, EventArgs e)
		{
			Code code1 = new Code();
			if (this.codeListTableView.Source is CodeListDataSource)
			{
				List<Code> codeList = (this.codeListTableView.Source as CodeListDataSource).CodeList;
				// A new code gets one more than the highest numeric Id, or "0" for an empty list.
				int maxId = -1;
				foreach (var existing in codeList)
				{
					int parsed;
					if (int.TryParse (existing.Id, out parsed) && parsed > maxId)
						maxId = parsed;
				}
				code1.Id = (maxId + 1).ToString ();
			}
			this.ShowCodeEditor (code1);
		}
		
		/// <summary>
		/// Code is set after the push; the editor's setter shows the values only once its text
		/// fields exist, and ViewDidLoad shows them otherwise.
		/// </summary>
		private void ShowCodeEditor(Code code)
		{
			CodeEditorViewController editor = new CodeEditorViewController ();
			
			editor.Cancelled += delegate(object a, EventArgs c) {
				this.NavigationController.PopViewControllerAnimated (true);
			};
			// The editor has already written id and description into this same Code object. So
			// only a code not yet in the list, a new one from Add, is appended, and the table is
			// reloaded. A tap in edit mode ends editing before the editor opens, so the source
			// here is the original one.
			editor.Saved += delegate(object a, EventArgs c) {
				CodeListDataSource source = this.codeListTableView.Source as CodeListDataSource;
				if (source != null && !source.CodeList.Contains (code))
				{
					source.CodeList.Add (code);
					this.codeListTableView.ReloadData ();
				}
				this.NavigationController.PopViewControllerAnimated (true);
			};
			
			this.NavigationController.PushViewController (editor, true);
		
			editor.Code = code;
		}
		
		/// <summary>
		/// The first call keeps the table's current source as the original. If CodeList was never
		/// set, that is the empty source UpdateView installed. The copy holds the same Code
		/// objects, so only its order and membership are separate.
		/// </summary>
		private void StartEditing()
		{
			this.btnEdit.Title = "Done";
			this.Title = "Reorder Items";
			this.btnAdd.Enabled = false;
			
			if (this.m_originalDataSource == null)
			{
				this.m_originalDataSource = this.codeListTableView.Source;
			}

			List<Code> codeList = new List<Code>();
			if (this.m_originalDataSource is CodeListDataSource)
			{
				List<Code> originalCodeList = (this.m_originalDataSource as CodeListDataSource).CodeList;
				foreach (var code in originalCodeList)
				{
					codeList.Add (code);
				}
			}
			
			CodeListDataSource source = new CodeListDataSource(codeList);
			// Tapping a row while editing drops the pending reorder and deletes
			// (EndEditing(false)) before the editor opens.
			source.SelectedItemChanged += delegate(object a, EventArgs c) {
					this.EndEditing (false);
					ShowCodeEditor (source.SelectedItem);
				};
			
			this.codeListTableView.Source = source;
			
			// Editing mode shows delete and reorder controls, handled by CommitEditingStyle and
			// MoveRow on the copied source.
			this.codeListTableView.SetEditing (true, true);
		}
		
		/// <summary>
		/// With saving true, the copy's contents replace the original list in place (Clear, then
		/// AddRange), so the caller's List object sees the new order. With saving false the copy is
		/// simply dropped. UpdateView then puts the original source back in the table.
		/// </summary>
		private void EndEditing(bool saving)
		{
			this.btnEdit.Title = "Edit";
			this.btnAdd.Enabled = true;
			
			this.codeListTableView.SetEditing (false, true);
			
			CodeListDataSource editedSource = this.codeListTableView.Source as CodeListDataSource;
			CodeListDataSource originalSource = this.m_originalDataSource as CodeListDataSource;
			// The check that the two sources differ matters: if they were the same object, Clear
			// would empty the list and AddRange would then add nothing back.
			if (saving && editedSource != null && originalSource != null && editedSource != originalSource)
			{
				originalSource.CodeList.Clear ();
				originalSource.CodeList.AddRange (editedSource.CodeList);
			}
			
			this.UpdateView ();
		}
		
		public override void ViewDidUnload ()
		{
			this.ReleaseDesignerOutlets ();
			
			base.ViewDidUnload ();
		}
		
		#region Public Properties
		
		/// <summary>
		/// The source wraps the caller's list itself, not a copy, so added codes and saved reorders
		/// show up in that list. Null leaves no source; UpdateView then shows an empty table and
		/// disables Edit.
		/// </summary>
		public List<Code> CodeList
		{
			set	{
				if (value != null)
				{
					CodeListDataSource source = new CodeListDataSource(value);
					source.SelectedItemChanged += delegate(object a, EventArgs c) {
						this.ShowCodeEditor (source.SelectedItem);
					};
					this.m_originalDataSource = source;
				}
				else
				{
					this.m_originalDataSource = null;
				}
					
				this.UpdateView ();
			}
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Needs the outlets, so the view must be loaded first; ConfigEditorViewController reads
		/// editor.View before setting CodeList.
		/// </summary>
		private void UpdateView()
		{
			// update the main table view
			if (this.m_originalDataSource != null)
			{
				this.codeListTableView.Source = this.m_originalDataSource;
				this.btnEdit.Enabled = true;
			}
			else
			{
				// An empty source gives zero rows instead of leaving the table without a source.
				this.codeListTableView.Source = new CodeListDataSource(null);
				this.btnEdit.Enabled = false;
			}
			
			this.codeListTableView.ReloadData ();
		}

		#region Outlets

		[Outlet]
		UITableView codeListTableView { get; set; }

		[Outlet]
		UIBarButtonItem btnAdd { get; set; }

		[Outlet]
		UIBarButtonItem btnEdit { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (codeListTableView != null) {
				codeListTableView.Dispose ();
				codeListTableView = null;
			}
			if (btnAdd != null) {
				btnAdd.Dispose ();
				btnAdd = null;
			}
			if (btnEdit != null) {
				btnEdit.Dispose ();
				btnEdit = null;
			}
		}

		#endregion
		
		#region Private CodeListDataSource
		/// <summary>
		/// One section with one row per code; selecting a row raises SelectedItemChanged, and
		/// delete and move change CodeList in place.
		/// </summary>
		private class CodeListDataSource : UITableViewSource
		{
			static readonly string ReusableCellID = "ReusableCellID";
			
			Code m_selectedItem;
			
			public CodeListDataSource(List<Code> codeList)
			{
				// A null list becomes an empty one, so Count and indexing work on it.
				this.CodeList = codeList ?? new List<Code>();
			}
			
			public List<Code> CodeList { get; private set; }

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				return this.CodeList.Count;
			}

			/// <summary>
			/// A code's row: its id and its description.
			/// </summary>
			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				// Subtitle style is what provides DetailTextLabel for the description.
				var cell = tableView.DequeueReusableCell (ReusableCellID) ?? new UITableViewCell (UITableViewCellStyle.Subtitle, ReusableCellID);
				var code = this.CodeList[(int)indexPath.Row];
				cell.TextLabel.Text = code.Id;
				cell.DetailTextLabel.Text = code.Description;
				return cell;
			}
				
			#region Row selection
			
			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				// Tapping the same row again still raises the event, because the setter does not
				// compare the old and new values.
				this.SelectedItem = this.CodeList[(int)indexPath.Row];
			}

			public Code SelectedItem
			{
				get {
					return m_selectedItem;
				}
				private set{
					m_selectedItem = value;
					if (this.SelectedItemChanged != null)
						this.SelectedItemChanged (this, EventArgs.Empty);
				}
			}
			
			public event EventHandler SelectedItemChanged;
			
			#endregion
						
			/// <summary>
			/// The item leaves the list before DeleteRows, so the row count UIKit reads back after
			/// the delete already matches; otherwise the table reports an inconsistency.
			/// </summary>
			public override void CommitEditingStyle (UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath)
			{
				if (editingStyle == UITableViewCellEditingStyle.Delete)
				{
					this.CodeList.RemoveAt ((int)indexPath.Row);
					tableView.DeleteRows (new NSIndexPath[] {indexPath}, UITableViewRowAnimation.Automatic);
				}
			}			
			
			/// <summary>
			/// Mirrors the table's move in the list. Example: A,B,C moving row 0 to row 2: removing
			/// A gives B,C, and inserting at 2 gives B,C,A.
			/// </summary>
			public override void MoveRow (UITableView tableView, NSIndexPath sourceIndexPath, NSIndexPath destinationIndexPath)
			{
				if (sourceIndexPath.Row != destinationIndexPath.Row)
				{
					Code code1 = this.CodeList[(int)sourceIndexPath.Row];
					this.CodeList.RemoveAt ((int)sourceIndexPath.Row);
					this.CodeList.Insert ((int)destinationIndexPath.Row, code1);
				}
			}
		}
		
		#endregion
	}
}
