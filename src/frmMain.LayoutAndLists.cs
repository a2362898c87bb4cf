using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;

namespace Telvovik
{
	public partial class frmMain : Form
	{

		/// <summary>
		/// Indices are positions in toolBar.Buttons, so gaps (3, 6, 8, 11) belong to buttons not
		/// handled here. Each case forwards to its menu item so toolbar and menu share one code
		/// path. Adding or reordering toolbar buttons shifts these indices.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			//Handles Toolbar buttons
			switch (toolBar.Buttons.IndexOf(e.Button))
			{
				case 0:
					// New
					mnuNew.PerformClick();
					break;
				case 1:
					// Open
					mnuOpen.PerformClick();
					break;
				case 2:
					// Save
					mnuSave.PerformClick();
					break;
				case 4:
					// Add Images
					mnuAddPhotos.PerformClick();
					break;
				case 5:
					// Edit Titles
					mnuEditTitles.PerformClick();
					break;
				case 7:
					// Apply Theme
					mnuApply.PerformClick();
					break;
				case 9:
					// Preview
					mnuPreviewExternal.PerformClick();
					break;
				case 10:
					// Publish
					mnuPublish.PerformClick();
					break;
				case 12:
					// Stop
					mnuStop.PerformClick();
					break;
				case 13:
					// Refesh Image Preview
					mnuViewRefresh.PerformClick();
					break;
			}
		}

		/// <summary>
		/// Button 6 is the theme dropdown. Its menu is rebuilt on every drop so that it shows the
		/// theme list and default theme as they are now.
		/// </summary>
		private void toolBar_ButtonDropDown(object sender, ToolBarButtonClickEventArgs e)
		{
			//Handles Theme toolbar dropdown button 
			toolBar.Buttons[6].DropDownMenu = getThemeMenu();
		}

		private void btnTheme_Click(object sender, EventArgs e)
		{
			//Handles theme button in List
			Button thisSender = ((Button) (sender));
			// The menu opens just below the button by offsetting it by the button's height.
			ContextMenu thisMenu = getThemeMenu();
			thisMenu.Show(thisSender, new Point(0, thisSender.Height));
		}

		private ContextMenu getThemeMenu()
		{
			// Count - 1 + 1 equals Count, so there is one entry per theme. An empty theme list
			// gives an empty menu.
			MenuItem[] thisMenu = new MenuItem[(lvwThemes.Items.Count - 1 + 1)];
			AlbumTheme theme = null;
			for (int i = 0; i <= lvwThemes.Items.Count - 1; i++)
			{
				theme = new AlbumTheme(lvwThemes.Items[i]);
				thisMenu[i] = new MenuItem(theme.Name);
				// Only the theme flagged DefaultTheme gets the radio check, so at most the default
				// is marked.
				thisMenu[i].RadioCheck = true;
				thisMenu[i].Click += mnuThemeEntry_Click;
				if ((theme.DefaultTheme))
				{
					thisMenu[i].Checked = true;
				}
			}
			return new ContextMenu(thisMenu);
		}

		/// <summary>
		/// Stacks the optional fields from the top, each below the last with a 2 px gap. The page
		/// list takes whatever height is left.
		/// </summary>
		private void UpdateLayout()
		{
			//Calculates the size and positions of the fields and Lists
			int top = 0;
			// 8 px is left for the tab page margins. The height also excludes the tab header
			// (ItemSize.Height).
			int width = tclEdit.ClientSize.Width - 8;
			int height = tclEdit.ClientSize.Height - tclEdit.ItemSize.Height - 8;
			int spacing = 2;

			//QuickStart
			pnlQuickStartPages.Visible = mnuQuickStart.Checked;
			if ((mnuQuickStart.Checked))
			{
				pnlQuickStartPages.Top = top;
				top = top + pnlQuickStartPages.Height + spacing;
			}

			//Album Title
			txtTitle.Visible = mnuAlbumTitles.Checked;
			if ((mnuAlbumTitles.Checked))
			{
				txtTitle.Top = top;
				txtTitle.Width = width;
				top = top + txtTitle.Height + spacing;
			}

			//Exit Link
			txtExitLink.Visible = mnuExitLink.Checked;
			if ((mnuExitLink.Checked))
			{
				txtExitLink.Top = top;
				txtExitLink.Width = width;
				top = top + txtExitLink.Height + spacing;
			}

			// Album Description
			txtDescription.Visible = mnuAlbumTitles.Checked;
			if ((mnuAlbumTitles.Checked))
			{
				txtDescription.Top = top;
				txtDescription.Width = width;
				top = top + txtDescription.Height + spacing;
			}

			//Adjust the size and positions of the current list based on the fields above
			lvwPages.Top = top;
			// Example: a height of 400 with title and description shown at 20 px each gives top =
			// 44 and a list height of 356.
			lvwPages.Height = height - top;
			lvwPages.Width = width;


			lblNoPages.Top = lvwPages.Top + 3;

			//Quickstart info
			lblQuickStartThemes.Visible = mnuQuickStart.Checked;
			pbxQuickStartThemes.Visible = mnuQuickStart.Checked;
			pnlQuickStartThemes.Visible = mnuQuickStart.Checked;
			lblQuickStartVariants.Visible = mnuQuickStart.Checked;
			pbxQuickStartVariants.Visible = mnuQuickStart.Checked;
			pnlQuickStartVariants.Visible = mnuQuickStart.Checked;
			if ((mnuQuickStart.Checked))
			{
				// With quick start on, the theme and variant lists sit below their info panels and
				// lose that panel's height plus spacing.
				lvwThemes.Top = pnlQuickStartThemes.Top + pnlQuickStartThemes.Height + spacing;
				lvwThemes.Height = (height - pnlQuickStartThemes.Height) - spacing;
				lvwVariants.Top = pnlQuickStartVariants.Top + pnlQuickStartVariants.Height + spacing;
				lvwVariants.Height = (height - pnlQuickStartVariants.Height) - spacing;
			}
			else
			{
				lvwThemes.Top = pnlQuickStartThemes.Top;
				lvwThemes.Height = height;
				lvwVariants.Top = pnlQuickStartVariants.Top;
				lvwVariants.Height = height;
			}
			lvwThemes.Width = width;
			lvwVariants.Width = width;
		}

		private void lnkAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The sender and args are placeholders. The handler is called directly rather than
			// through the menu.
			mnuViewAdvanced_Click(new object(), new System.EventArgs());
			bool dontShow = false;
			ShowCustomDialog(this, Application.ProductName + " has now switched to Advanced View. You can switch views at any time by selecting 'Switch View' in the View menu.", Application.ProductName + " Tip", "", ref dontShow, MessageBoxButtons.OK, "Bulb");
		}

		private void AlbumField_Enter(object sender, EventArgs e)
		{
			//Handles Selection on Album Title, Description, Exit Link, Page Title & Description fields
			TextBox thisBox = (TextBox) sender;
			// No mouse button is down, so focus came from Tab or from code. Select everything at
			// once. After a mouse click, Tag stays null so MouseUp can do the selecting.
			if (MouseButtons == MouseButtons.None)
			{
				//Select all for tab and programmatic navigation
				thisBox.SelectAll();
				// Tag holds a small state: null means not yet selected, "Selected" means focused,
				// and "Changed" means edited since the last commit.
				thisBox.Tag = "Selected";
				NavigatePreview(thisBox, "FieldSelect");
			}
			else
			{
				//Leave until mouse up for mouse navigation
				thisBox.Tag = null;
			}
		}

		private void AlbumField_MouseDown(object sender, MouseEventArgs e)
		{
			//Handles Selection on Album Title, Description, Exit Link, Page Title & Description fields
			TextBox thisBox = (TextBox) sender;
			// While Tag is null, each mouse down reselects everything, so a drag cannot leave a
			// partial selection before the first mouse up.
			if (thisBox.Tag == null)
			{
				//Suppress freehand selection until mouse up, select all at least
				thisBox.SelectAll();
			}
		}

		private void AlbumField_MouseUp(object sender, MouseEventArgs e)
		{
			//Handles Selection on Album Title, Description, Exit Link, Page Title & Description fields
			TextBox thisBox = (TextBox) sender;
			// Only the first mouse up after entering selects everything and fires FieldSelect.
			// Later clicks keep normal caret behaviour.
			if (thisBox.Tag == null)
			{
				//Select all on first selection
				thisBox.SelectAll();
				thisBox.Tag = "Selected";
				NavigatePreview(thisBox, "FieldSelect");
			}
		}

		private void AlbumField_KeyPress(object sender, KeyPressEventArgs e)
		{
			//Handles Keyboard on Album Title, Description, Exit Link, Page Title & Description fields
			if ((e.KeyChar == (char)Keys.Enter))
			{
				TextBox thisBox = (TextBox) sender;
				// Enter commits the field. In a multiline box, Shift+Enter is left alone so it can
				// insert a line break.
				if (!thisBox.AcceptsReturn || (ModifierKeys & Keys.Shift) != Keys.Shift)
				{
					thisBox.SelectAll();
					// This commits straight away instead of waiting for focus to leave. Handled
					// stops the key from also being typed.
					AlbumField_Validated(sender, e);
					e.Handled = true;
				}
			}
		}

		private void AlbumField_TextChanged(object sender, System.EventArgs e)
		{
			//Handles content changes on Album Title, Description, Exit Link, Page Title & Description fields
			TextBox thisBox = (TextBox) sender;
			// FieldBeginEdit fires only on the first change after a select or commit. Later
			// keystrokes see "Changed" and skip it.
			if ((string) (thisBox.Tag) != "Changed")
			{
				NavigatePreview(thisBox, "FieldBeginEdit");
			}
			thisBox.Tag = "Changed";
			if (!thisBox.AcceptsReturn)
			{
				// This strips line breaks from single-line boxes, for example pasted text. Setting
				// Text raises TextChanged again, but Tag is already "Changed", so no second
				// begin-edit fires.
				thisBox.Text = thisBox.Text.Replace(Environment.NewLine, "");
			}
		}

		private void AlbumField_Validated(object sender, System.EventArgs e)
		{
			//Handles Changes on Album Title, Description, Exit Link, Page Title & Description fields
			TextBox thisBox = (TextBox) sender;
			// All three album fields are normalised on every commit, whichever box raised the
			// event.
			txtTitle.Text = txtTitle.Text.Trim();
			txtTitle.Text = txtTitle.Text.Replace(Environment.NewLine, " ");
			// A single Replace can leave runs behind, so it loops until none remain: "a    b"
			// becomes "a  b" and then "a b".
			while (!(txtTitle.Text.IndexOf("  ") == -1))
			{
				txtTitle.Text = txtTitle.Text.Replace("  ", " ");
			}
			txtDescription.Text = txtDescription.Text.Trim();
			while (!(txtDescription.Text.IndexOf("  ") == -1))
			{
				txtDescription.Text = txtDescription.Text.Replace("  ", " ");
			}
			txtExitLink.Text = txtExitLink.Text.Trim();
			while (!(txtExitLink.Text.IndexOf("  ") == -1))
			{
				txtExitLink.Text = txtExitLink.Text.Replace("  ", " ");
			}

			//Content changed
			if ((string) (thisBox.Tag) == "Changed")
			{
				thisBox.Tag = "Selected";
				UpdatePreview();
				UpdateStatus(true);
			}
			else
			{
				UpdateStatus(false);
			}

		}

		/// <summary>
		/// TargetIndex is the final index the item should have once the move is complete.
		/// </summary>
		internal void ListViewItemMove (ListViewItem SourceItem, int TargetIndex)
		{
			//Handles List Items being moved up, down or to an absolute point. Requires a ListViewItem and the target index.
			ListView thisList = SourceItem.ListView;
			lock (thisList)
			{
				// Album roles point at the ListViewItem instance. The move replaces it with a
				// clone, so the roles are recorded first and given to the new item afterwards.
				bool isTitlePage = this.Album.albTitlePage == SourceItem;
				bool isDefaultTheme = this.Album.albDefaultTheme == SourceItem;
				bool isSmallVariant = this.Album.albSmallVariant == SourceItem;
				bool isLargeVariant = this.Album.albLargeVariant == SourceItem;
				bool isPageVariant = this.Album.albPageVariant == SourceItem;
				bool isBestVariant = this.Album.albBestVariant == SourceItem;

				if (thisList.Name == "lvwVariants")
				{
					AlbumVariant thisVariant = new AlbumVariant(SourceItem);
					// This runs before the list is reordered, while SourceItem is still at its old
					// index.
					thisVariant.MovePageProperties(TargetIndex);
				}

				ListViewItem newItem = SourceItem;
				if ((TargetIndex < SourceItem.Index))
				{
					newItem = SourceItem.ListView.Items.Insert(TargetIndex, (ListViewItem)SourceItem.Clone());
					// Clone does not carry StateImageIndex over here, so it is copied by hand.
					newItem.StateImageIndex = SourceItem.StateImageIndex;
					SourceItem.Remove();
				}
				else if ((TargetIndex > SourceItem.Index))
				{
					// Moving down inserts one past the target because the source still occupies an
					// earlier slot. Example: source 2, target 5 inserts at 6, and removing 2
					// leaves the clone at 5.
					newItem = SourceItem.ListView.Items.Insert(TargetIndex + 1, (ListViewItem)SourceItem.Clone());
					newItem.StateImageIndex = SourceItem.StateImageIndex;
					SourceItem.Remove();
				}

				// From here on, SourceItem refers to the item now in the list. When TargetIndex
				// equals the old index, it is the unchanged original.
				SourceItem = newItem;
				SourceItem.EnsureVisible();
				SourceItem.Selected = true;
				SourceItem.Focused = true;

				if ((isTitlePage))
				{
					AlbumPage thisPage = new AlbumPage(SourceItem);
					thisPage.TitlePage = isTitlePage;
				}
				if ((isDefaultTheme))
				{
					AlbumTheme thisTheme = new AlbumTheme(SourceItem);
					thisTheme.DefaultTheme = isDefaultTheme;
				}
				if ((isSmallVariant || isLargeVariant || isPageVariant || isBestVariant))
				{
					AlbumVariant newVariant = new AlbumVariant(SourceItem);
					newVariant.SmallVariant = isSmallVariant;
					newVariant.LargeVariant = isLargeVariant;
					newVariant.PageVariant = isPageVariant;
					newVariant.BestVariant = isBestVariant;
				}
			}

			//Update UI
			switch (thisList.Name)
			{
				case "lvwPages":
					NavigatePreview(SourceItem, "PageMove");
					break;
				case "lvwThemes":
					NavigatePreview(SourceItem, "ThemeMove");
					break;
				case "lvwVariants":
					NavigatePreview(SourceItem, "VariantMove");
					break;
			}
		}

		private void List_KeyPress(System.Object sender, KeyPressEventArgs e)
		{
			//Handles Keyboard on Page, Theme and Variant Lists
			if (e.KeyChar == (char)Keys.Enter)
			{
				mnuListOpen_Click(new object(), new System.EventArgs());
			}
		}

		private void List_DoubleClick(object sender, EventArgs e)
		{
			//Handles Double clicks on Page, Theme and Variant Lists
			mnuListOpen_Click(sender, e);
		}

		private void List_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			//Handles navigation on Page, Theme and Variant Lists
			UpdateMenuList();
			ListView thisList = null;
			ListViewItem thisItem = null;
			try
			{
				thisList = (ListView)sender;
				// FocusedItem can be null, which throws here. The empty catch leaves thisItem null
				// so nothing is navigated. Only a single selection counts.
				if (thisList.FocusedItem.Selected && thisList.SelectedItems.Count == 1)
				{
					thisItem = thisList.FocusedItem;
				}
			}
			catch
			{
			}
			if ((thisItem != null))
			{
				switch (thisList.Name)
				{
					case "lvwPages":
						NavigatePreview(thisItem, "PageSelect");
						break;
					case "lvwThemes":
						AlbumTheme thisTheme = new AlbumTheme(thisItem);
						// With auto default on, selecting any theme other than the default also
						// makes it the default.
						if (Settings.AutoDefaultTheme > 0 && !thisTheme.DefaultTheme)
						{
							NavigatePreview(thisItem, "ThemeAutoDefault");
							mnuListDefaultTheme_Click(new object(), new System.EventArgs());
						}
						else
						{
							NavigatePreview(thisItem, "ThemeSelect");
						}
						break;
					case "lvwVariants":
						NavigatePreview(thisItem, "VariantSelect");
						break;
				}
			}
		}

		private void List_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			//Handles edit starts on Page, Theme and Variant Lists
			//Clear shortucts during edit so that textbox control can take over
			mnuListRename.Shortcut = Shortcut.None;
			mnuListInsert.Shortcut = Shortcut.None;
			mnuListDelete.Shortcut = Shortcut.None;
			ListView thisList = null;
			ListViewItem thisItem = null;
			try
			{
				thisList = (ListView)sender;
				if (thisList.FocusedItem.Selected && thisList.SelectedItems.Count == 1)
				{
					thisItem = thisList.FocusedItem;
				}
			}
			catch
			{
			}
			if ((thisItem != null))
			{
				switch (thisList.Name)
				{
					case "lvwPages":
						NavigatePreview(thisItem, "PageBeginEdit");
						break;
					case "lvwThemes":
						NavigatePreview(thisItem, "ThemeBeginEdit");
						break;
					case "lvwVariants":
						NavigatePreview(thisItem, "VariantBeginEdit");
						break;
				}
			}
		}

		private void List_AfterLabelEdit(System.Object sender, LabelEditEventArgs e)
		{
			//Handles edit completion on Page, Theme and Variant Lists

			ListView thisList = getCurrentListView();

			//Label is null if user presses escape
			if (!(e.Label == null))
			{
				switch (thisList.Name)
				{
					case "lvwPages":
						AlbumPage thisPage = new AlbumPage(thisList.FocusedItem);
						thisPage.Description = e.Label;
						thisPage.UpdateStatus();
						break;
					case "lvwVariants":
						AlbumVariant thisVariant = new AlbumVariant(thisList.FocusedItem);
						thisVariant.Name = e.Label;
						thisVariant.UpdateStatus(false);
						break;
					case "lvwThemes":
						AlbumTheme thisTheme = new AlbumTheme(thisList.FocusedItem);
						thisTheme.Name = e.Label;
						thisTheme.UpdateStatus();
						break;
				}

				UpdatePreview();
				UpdateStatus(true);
			}

			//Put shortcuts back
			mnuListRename.Shortcut = Shortcut.F2;
			mnuListInsert.Shortcut = Shortcut.Ins;
			mnuListDelete.Shortcut = Shortcut.Del;
		}

		private void List_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Handles List drag start on Page, Theme and Variant Lists
			ListView thisList = (ListView)sender;
			ListViewItem thisItem = (ListViewItem)e.Item;
			// Only the dragged item stays selected. The drag data is its index as an int, which
			// DragOver and DragDrop read back by type.
			thisList.SelectedItems.Clear();
			thisItem.EnsureVisible();
			thisItem.Selected = true;
			thisItem.Focused = true;
			thisList.DoDragDrop(thisItem.Index, DragDropEffects.Move);
		}

		private void List_DragEnter(object sender, DragEventArgs e)
		{
			//Handles List drag enter on Page, Theme and Variant Lists to initialise dragpanel indicator
			if ((dragPanel == null) && !e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				ListView thisList = (ListView)sender;

				dragPanel = new Panel();
				dragPanel.BorderStyle = BorderStyle.None;
				dragPanel.BackColor = Color.Red;
				dragPanel.Visible = false;
				dragPanel.Parent = thisList;

				dragIndex = -1;
			}
		}

		private void List_DragLeave(System.Object sender, System.EventArgs e)
		{
			//Handles List drag exit on Page, Theme and Variant Lists to cleanup dragpanel indicator
			if ((dragPanel != null))
			{
				dragPanel.Dispose();
				dragPanel = null;
				dragIndex = -1;
			}
		}

		private void List_DragOver(object sender, DragEventArgs e)
		{
			//Handles List drag activity on Page, Theme and Variant Lists to position the dragpanel indicator on the dragged position
			ListView thisList = (ListView)sender;

			// A file drop is only accepted on the page list, as Copy. It needs no insertion
			// marker.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// External file drag in
				if (thisList.Name == "lvwPages")
				{
					// Accept file drag for pages only
					e.Effect = DragDropEffects.Copy;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
				return;
			}

			// Internal item drag
			e.Effect = DragDropEffects.Move;

			int dragSource = 0;
			// Other data, such as text dragged from another program, is not an item and can't be
			// dropped.
			if (!e.Data.GetDataPresent(dragSource.GetType()))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			dragSource = (int)e.Data.GetData(dragSource.GetType());
			ListViewItem dragItem = thisList.Items[dragSource];

			// Determine columns in List
			int columns = 1;
			int rows = 1;
			if ((thisList.Items.Count > 1) && (thisList.View == View.LargeIcon))
			{
				columns = 1;
				// In LargeIcon view, columns are counted as items sharing the first item's Top.
				// Example: 10 items with 4 per row gives columns 4 and rows ceil(10/4) = 3.
				while ((columns < thisList.Items.Count) && (thisList.Items[columns].Bounds.Top == thisList.Items[columns - 1].Bounds.Top))
				{
					columns++;
				}

				rows = ((int)(Math.Ceiling(((double)thisList.Items.Count) / ((double)columns))));
			}
			if ((thisList.Items.Count > 1) && (thisList.View == View.List))
			{
				rows = 1;
				// List view fills down, then across, so rows are counted as items sharing the
				// first item's Left.
				while ((rows < thisList.Items.Count) && (thisList.Items[rows].Bounds.Left == thisList.Items[rows - 1].Bounds.Left))
				{
					rows++;
				}

				columns = ((int)(Math.Ceiling(((double)thisList.Items.Count) / ((double)rows))));
			}

			// Determine new dragged insertion point
			Point cPos = thisList.PointToClient(new Point(e.X, e.Y));
			ListViewItem dragTarget = null;
			try
			{
				dragTarget = thisList.GetItemAt(cPos.X, cPos.Y);
			}
			catch
			{
			}

			// The pointer is over empty space. The target is inferred by clamping it to the area
			// between the first and last item centres.
			if ((dragTarget == null))
			{
				//Required for empty space below last item, calculates insertion point
				if (thisList.View == View.LargeIcon)
				{
					//Simulate view by treating as one long List that wraps.
					int cx = Math.Max(thisList.Items[0].Bounds.Left + thisList.Items[0].Bounds.Width / 2, Math.Min(thisList.Items[columns - 1].Bounds.Left + thisList.Items[columns - 1].Bounds.Width / 2, cPos.X));
					int cy = Math.Max(thisList.Items[0].Bounds.Top + thisList.Items[0].Bounds.Height / 2, Math.Min(thisList.Items[thisList.Items.Count - 1].Bounds.Top + thisList.Items[thisList.Items.Count - 1].Bounds.Height / 2, cPos.Y));
					int cColumn = 0;
					if (columns > 1)
					{
						int left = thisList.Items[0].Bounds.Left + thisList.Items[0].Bounds.Width / 2;
						int width = (thisList.Items[columns - 1].Bounds.Left - thisList.Items[0].Bounds.Left) / (columns - 1);
						// The spacing between items comes from the first and last column centres.
						// Rounding snaps to the nearest column, and Min keeps it inside the grid.
						cColumn = Math.Min((int)Math.Round(((double)(cx - left)) / width), columns - 1);
					}
					int cRow = 0;
					if (rows > 1)
					{
						int top = thisList.Items[0].Bounds.Top + thisList.Items[0].Bounds.Height / 2;
						int height = (thisList.Items[thisList.Items.Count - 1].Bounds.Top - thisList.Items[0].Bounds.Top) / (rows - 1);
						cRow = Math.Min((int)Math.Round(((double)(cy - top)) / height), rows - 1);
					}
					// LargeIcon numbers items row by row. A short last row is capped at the final
					// item.
					dragTarget = thisList.Items[Math.Min(cColumn + cRow * columns, thisList.Items.Count - 1)];
				}
				else if (thisList.View == View.Details)
				{
					// Details view is clamped 1 px inside the first and last rows so that
					// GetItemAt always hits an item.
					int cx = Math.Max(thisList.Items[0].Bounds.Left + 1, Math.Min(thisList.Items[0].Bounds.Left + thisList.Items[0].GetBounds(ItemBoundsPortion.Entire).Width - 1, cPos.X));
					int cy = Math.Max(thisList.Items[0].Bounds.Top + 1, Math.Min(thisList.Items[thisList.Items.Count - 1].Bounds.Top + thisList.Items[thisList.Items.Count - 1].Bounds.Height - 1, cPos.Y));
					dragTarget = thisList.GetItemAt(cx, cy);
				}
				else if (thisList.View == View.List)
				{
					//Simulate view by treating as one long List that wraps.
					int cx = Math.Max(thisList.Items[0].Bounds.Left + thisList.Items[0].Bounds.Width / 2, Math.Min(thisList.Items[rows*(columns - 1)].Bounds.Left + thisList.Items[rows*(columns - 1)].Bounds.Width / 2, cPos.X));
					int cy = Math.Max(thisList.Items[0].Bounds.Top + thisList.Items[0].Bounds.Height / 2, Math.Min(thisList.Items[rows - 1].Bounds.Top + thisList.Items[rows - 1].Bounds.Height / 2, cPos.Y));
					int cColumn = 0;
					if (columns > 1)
					{
						int left = thisList.Items[0].Bounds.Left + thisList.Items[0].Bounds.Width / 2;
						int width = (thisList.Items[rows*(columns - 1)].Bounds.Left - thisList.Items[0].Bounds.Left) / (columns - 1);
						cColumn = Math.Min((int)Math.Round(((double)(cx - left)) / width), columns - 1);
					}
					int cRow = 0;
					if (rows > 1)
					{
						int top = thisList.Items[0].Bounds.Top + thisList.Items[0].Bounds.Height / 2;
						int height = (thisList.Items[rows - 1].Bounds.Top - thisList.Items[0].Bounds.Top) / (rows - 1);
						cRow = Math.Min((int)Math.Round(((double)(cy - top)) / height), rows - 1);
					}
					// List view numbers items column by column, hence cColumn * rows + cRow.
					dragTarget = thisList.Items[Math.Min(cColumn*rows + cRow, thisList.Items.Count - 1)];
				}
			}

			// Position dragPanel as indicator
			if ((dragTarget != null))
			{
				int dragX = 0;
				int dragY = 0;
				int dragWidth = 0;
				int dragHeight = 0;
				dragTarget.EnsureVisible();

				if (thisList.View == View.LargeIcon)
				{
					int cMargin = 4;
					if (columns > 1)
					{
						// This is measured inside the margin
						cMargin = thisList.Items[1].GetBounds(ItemBoundsPortion.Icon).Left - thisList.Items[0].GetBounds(ItemBoundsPortion.Icon).Left - thisList.Items[0].GetBounds(ItemBoundsPortion.Icon).Width;
					}
					dragWidth = 3;
					dragHeight = dragTarget.GetBounds(ItemBoundsPortion.Icon).Height;
					dragY = Math.Max(2, dragTarget.GetBounds(ItemBoundsPortion.Icon).Top);
					// The left half of the icon inserts before the target and the right half
					// inserts after it. The marker is centred in the gap between icons.
					if (cPos.X < dragTarget.GetBounds(ItemBoundsPortion.Icon).Left + dragTarget.GetBounds(ItemBoundsPortion.Icon).Width / 2)
					{
						// Dragged to left of dragTarget
						dragX = Math.Max(2, dragTarget.GetBounds(ItemBoundsPortion.Icon).Left - cMargin + ((cMargin - dragWidth) / 2));
						dragIndex = dragTarget.Index;
					}
					else
					{
						// Dragged to right of dragTarget
						dragX = Math.Min(thisList.ClientSize.Width  - dragWidth - 2, dragTarget.GetBounds(ItemBoundsPortion.Icon).Left + dragTarget.GetBounds(ItemBoundsPortion.Icon).Width + ((cMargin - dragWidth) / 2));
						dragIndex = dragTarget.Index + 1;
					}
				}
				else if (thisList.View == View.Details)
				{
					int cMargin = 1;
					dragWidth = thisList.ClientSize.Width - 4;
					dragHeight = 3;
					dragX = 2;
					// In Details and List views, the upper half of the row inserts before the
					// target and the lower half inserts after it.
					if (cPos.Y < dragTarget.Bounds.Top + dragTarget.Bounds.Height / 2)
					{
						// Dragged over top of dragTarget
						dragY = Math.Max(1, dragTarget.Bounds.Top - cMargin + ((cMargin - dragHeight) / 2));
						dragIndex = dragTarget.Index;
					}
					else
					{
						// Dragged to bottom dragTarget
						dragY = Math.Min(thisList.Height - dragHeight - 1, dragTarget.Bounds.Top + dragTarget.Bounds.Height - 1 + ((cMargin - dragHeight) / 2));
						dragIndex = dragTarget.Index + 1;
					}
				}
				else if (thisList.View == View.List)
				{
					int cMargin = 4;
					if (thisList.Items.Count > 1)
					{
						// Margin is what's left from bounds over 16x16 icons and label content on first item
						cMargin = thisList.Items[1].GetBounds(ItemBoundsPortion.Icon).Top - thisList.Items[0].GetBounds(ItemBoundsPortion.Icon).Top - thisList.Items[0].GetBounds(ItemBoundsPortion.Icon).Height;
					}
					dragWidth = dragTarget.GetBounds(ItemBoundsPortion.Entire).Width;
					dragHeight = 3;
					dragX = Math.Max(2, dragTarget.GetBounds(ItemBoundsPortion.Icon).Left);
					if (cPos.Y < dragTarget.Bounds.Top + dragTarget.Bounds.Height / 2)
					{
						// Dragged to top of dragTarget, dragTarget.Bounds is inside space above and below with random ratio, dunno why
						dragY = Math.Max(0, dragTarget.Bounds.Top - 1 - cMargin + ((cMargin - dragHeight) / 2));
						dragIndex = dragTarget.Index;
					}
					else
					{
						// Dragged to bottom of dragTarget
						dragY = Math.Min(thisList.ClientSize.Height - dragHeight - 1, dragTarget.Bounds.Top + dragTarget.Bounds.Height - 1 + ((cMargin - dragHeight) / 2));
						dragIndex = dragTarget.Index + 1;
					}
				}

				// Indices past the source drop by one once the source is removed. Example: source
				// 2, dropped after item 4 gives 5, which becomes 4. Landing on the source's own
				// slot gives -1, meaning no move.
				if (dragIndex > dragSource)
				{
					dragIndex--;
				}
				if ((dragIndex == dragSource))
				{
					dragIndex = -1;
				}

				dragPanel.Bounds = new Rectangle(dragX, dragY, dragWidth, dragHeight);
				dragPanel.Visible = true;
			}

			// Handle dragging to edge of ListView to scroll
			if (dragTarget != null && thisList.View == View.LargeIcon)
			{
				int cScrollMargin = 4;
				int cScrollEdge = 12;
				int cScrollDelay = 500;
				int Index = dragTarget.Index;

				// Within 12 px of the top or bottom edge, the view scrolls one row if more rows
				// lie that way.
				if (cPos.Y <= cScrollEdge && dragTarget.Index >= columns)
				{
					while (Index > 0)
					{
						Index--;
						if (thisList.Items[Index].Bounds.Top < dragTarget.Bounds.Top)
						{
							break;
						}
					}
					thisList.EnsureVisible(Index);
					thisList.Refresh();
					Application.DoEvents();
					// The 500 ms pause slows the scrolling. Within 4 px of the edge there is no
					// pause, so scrolling runs fast.
					if (cPos.Y > cScrollMargin)
					{
						System.Threading.Thread.Sleep(cScrollDelay);
					}
				}
				else if (cPos.Y >= thisList.ClientSize.Height - cScrollEdge && dragTarget.Index < (rows - 1)*columns)
				{
					while (Index < thisList.Items.Count - 1)
					{
						Index++;
						if (thisList.Items[Index].Bounds.Top > dragTarget.Bounds.Top)
						{
							break;
						}
					}
					thisList.EnsureVisible(Index);
					thisList.Refresh();
					Application.DoEvents();
					if (cPos.Y < thisList.ClientSize.Height - cScrollMargin)
					{
						System.Threading.Thread.Sleep(cScrollDelay);
					}
				}
			}
		}

		private void List_DragDrop(object sender, DragEventArgs e)
		{
			//Handles List drag drop on Page, Theme and Variant Lists to move the dragged item or add files
			ListView thisList = (ListView)sender;

			if (thisList.Name == "lvwPages" && e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Drag in files
				Cursor.Current = Cursors.WaitCursor;
				tclEdit.SelectedIndex = 0;
				lblNoPages.Visible = false;
				// WorkFiles is set only for the duration of AddImages and is cleared straight
				// after.
				WorkFiles = GetFileList((String[])e.Data.GetData(DataFormats.FileDrop, true));
				AddImages();
				UpdateImages();
				UpdateStatus(true);
				WorkFiles = null;
				Cursor.Current = Cursors.Default;
			}
			else
			{
				// Drag internal item
				dragPanel.Dispose();
				dragPanel = null;
				if ((dragIndex != -1))
				{
					Cursor.Current = Cursors.WaitCursor;

					int dragSource = 0;
					dragSource = (int)e.Data.GetData(dragSource.GetType());
					ListViewItem dragItem = thisList.Items[dragSource];

					//Handle move
					ListViewItemMove(dragItem, dragIndex);

					dragIndex = -1;
					UpdatePreview();
					UpdateStatus(true);
					Cursor.Current = Cursors.Default;
				}
			}
		}
	}
}
