/*
 * Runs the main window's menu, status bar and layout handlers, and drives the embedded browser
 * preview of the album. NavigatePreview reads the page, theme, variant and thumbnail from the
 * browser's current URL. It adjusts them for the triggering event and the user's Settings, then
 * stores them in the shared PreviewParameters field. A change either navigates at once through
 * NavigatePreviewSync or starts a single background thread, NavigatePreviewAsync. That thread
 * waits until requests stop arriving and then navigates on the window's thread. UpdateStatus fills
 * the status bar panels, title and size summary from Album and from Album.Validate, and
 * ShowProblem uses the same validation result to move focus to the offending control or list item.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Telvovik
{
	/// <summary>
	/// Application actions.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		/* Events */

		/// <summary>
		/// Menu actions.
		/// </summary>
		void mnuListImport_Click(object sender, System.EventArgs e)
		{
			// The import caption depends on which list is current, matched by control name; any
			// other list name does nothing.
			ListView lvw = getCurrentListView();
			switch (lvw.Name)
			{
				case "lvwPages":
					AlbumImport("Import Pages");
					break;
				case "lvwVariants":
					AlbumImport("Import Variants");
					break;
				case "lvwThemes":
					AlbumImport("Import Themes");
					break;
			}
		}
		void mnuListPreviewTheme_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If no theme has focus, FocusedItem is null and the resulting exception is
				// swallowed, so the click does nothing.
				if (lvwThemes.FocusedItem.Selected)
				{
					NavigatePreview(lvwThemes.FocusedItem, "PreviewTheme");
				}
			}
			catch
			{
			}
		}
		void mnuListPreviewVariant_Click(object sender, System.EventArgs e)
		{
			try
			{
				// As with themes, a missing focused variant makes the click a no-op through the
				// empty catch.
				if (lvwVariants.FocusedItem.Selected)
				{
					NavigatePreview(lvwVariants.FocusedItem, "PreviewVariant");
				}
			}
			catch
			{
			}
		}
		void mnuLocateProblem_Click(object sender, System.EventArgs e)
		{
			// ShowProblem has already moved focus to the problem before the message appears; a
			// "Good" result, or any other value, shows no message.
			ValidateResult VResult = ShowProblem();
			switch (VResult.Result)
			{
				case "Info":
					MessageBox.Show("Issue:  " + VResult.ProblemDescription + ".\n\nSolution:  " + VResult.ProblemResolution + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case "Warn":
					MessageBox.Show("Problem:  " + VResult.ProblemDescription + ".\n\nSolution:  " + VResult.ProblemResolution + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;
				case "Fail":
					MessageBox.Show("Problem:  " + VResult.ProblemDescription + ".\n\nSolution:  " + VResult.ProblemResolution + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					break;
			}
		}
		ValidateResult ShowProblem()
		{
			ValidateResult VResult = Album.Validate();
			if (VResult.ProblemControl != null)
			{
				// The problem control's tab page is selected first so that the control is visible
				// when it receives focus.
				TabPage p = TabPage.GetTabPageOfComponent(VResult.ProblemControl);
				TabControl c = (TabControl)p.Parent;
				c.SelectedTab = p;
				VResult.ProblemControl.Focus();
			}
			if (VResult.ProblemItem != null)
			{
				// Clearing the list's selection first leaves the problem item as the only selected
				// one.
				VResult.ProblemItem.ListView.SelectedItems.Clear();
				VResult.ProblemItem.EnsureVisible();
				VResult.ProblemItem.Selected = true;
				VResult.ProblemItem.Focused = true;
			}
			return VResult;
		}
		void statusBar_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// The hand cursor is offered only while the validity panel is clickable: a problem
				// exists and no load is running.
				if (mnuLocateProblem.Enabled && LoadThread == null)
				{
					// Panel 2 spans from the summed widths of panels 0 and 1 to one pixel short of
					// its own end; widths 100, 80 and 200 give x from 180 to 379.
					int boundsBegin = statusBar.Panels[0].Width + statusBar.Panels[1].Width;
					int boundsEnd = boundsBegin + statusBar.Panels[2].Width - 1;
					if (e.X >= boundsBegin && e.X <= boundsEnd)
					{
						statusBar.Cursor = Cursors.Hand;
					}
					else
					{
						statusBar.Cursor = Cursors.Default;
					}
				}
				else
				{
					statusBar.Cursor = Cursors.Default;
				}
			}
			catch
			{
			}
		}
		void statusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
		{
			// Clicking the validity panel goes through the menu item's click, so it takes the same
			// path as the menu.
			if (e.StatusBarPanel == statusBar.Panels[2])
			{
				mnuLocateProblem.PerformClick();
			}
		}
		void frmMain_Resize(object sender, System.EventArgs e)
		{
			// Both the tab headers and the progress bar depend on the window's width.
			ResizeTabs();
			ResizeProgressBar();
		}
		void splPreview_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Moving the splitter changes both tab controls' widths, so their headers are resized
			// again.
			ResizeTabs();
		}
		void tclEdit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateLayout();
		}

		/* Methods */

		/// <summary>
		/// Handlers.
		/// </summary>
		void ResizeTabs()
		{
			// With advanced tabs off, each tab control's header is set to the control's client
			// width minus 4 and a height of 1. Layout is suspended so these changes are applied
			// together.
			if (!mnuAdvancedTabs.Checked)
			{
				try
				{
					tbpEdit0.SuspendLayout();
					tclEdit.SuspendLayout();
					tbpPreview0.SuspendLayout();
					tclPreview.SuspendLayout();

					int tabWidth = tclEdit.ClientSize.Width - 4;
					// The size is assigned only when it differs, which avoids a redundant layout
					// pass on every resize.
					if (tclEdit.ItemSize.Width != tabWidth)
					{
						tclEdit.ItemSize = new Size(tabWidth, 1);
					}

					// The preview side can shrink to nothing, so its width is kept at least 1.
					tabWidth = Math.Max(tclPreview.ClientSize.Width - 4, 1);
					if (tclPreview.ItemSize.Width != tabWidth)
					{
						tclPreview.ItemSize = new Size(tabWidth, 1);
					}
				}
				catch
				{
				}

				finally
				{
					// Layout is resumed in the finally block, so it resumes even if resizing
					// threw.
					tbpEdit0.ResumeLayout();
					tclEdit.ResumeLayout();
					tbpPreview0.ResumeLayout();
					tclPreview.ResumeLayout();
				}
			}
		}
		void ResizeProgressBar()
		{
			try
			{
				// The progress bar is laid over panel 3 only while that panel has width; a missing
				// panel throws and is ignored.
				if (statusBar.Panels[3].Width > 0)
				{
					// Left is the status bar's left plus panels 0–2 plus 2; widths 100, 80 and 200
					// put it at statusBar.Left + 382.
					progressBar.Left = statusBar.Left + statusBar.Panels[0].Width + statusBar.Panels[1].Width + statusBar.Panels[2].Width + 2;
					progressBar.Width = statusBar.Panels[3].Width - 2;

					progressBar.Top = statusBar.Top + 2;
					progressBar.Height = statusBar.Height - 2;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Submit changes to the album.
		/// </summary>
		public void UpdatePreview()
		{
			// The album is updated before navigating so the preview shows the submitted changes,
			// using the last stored PreviewParameters.
			this.Album.Update();

			NavigatePreviewSync(PreviewParameters);
			// NavigatePreviewSync shows the welcome page while NewAlbum is set; clearing it
			// afterwards makes the next navigation show the album.
			if (this.Album.NewAlbum)
			{
				this.Album.NewAlbum = false;
			}
		}

		/// <summary>
		/// Refresh album preview.
		/// </summary>
		public void NavigatePreview(object Sender, string EventName)
		{
			/* Ignore events during suspension */

			if (SuspendStatus)
			{
				return;
			}

			/* Default preview to album navigation */

			bool DoNavigate = false;
			// The event's parameters start as zeros with Wait true, so a navigation goes through
			// the delayed thread unless the event clears Wait.
			int i, j; string s;
			NavigatePreviewParameters ThisParameters;
			ThisParameters.Cancel = false;
			ThisParameters.Wait = true;
			ThisParameters.PageNumber = 0;
			ThisParameters.ThumbNumber = 0;
			ThisParameters.ThemeNumber = 0;
			ThisParameters.VariantNumber = 0;

			// The value after the last "Page=" runs to the next "&" or "#"; "…&Page=12#3" gives
			// 12. A negative value such as -5 is clamped to 0.
			i = wbrPreview.LocationURL.LastIndexOf("Page=");
			if (i > -1)
			{
				i = i + 5;
				j = 0; while (i + j < wbrPreview.LocationURL.Length && wbrPreview.LocationURL.Substring(i + j, 1) != "&" && wbrPreview.LocationURL.Substring(i + j, 1) != "#") { j++; }
				if (j > 0) { ThisParameters.PageNumber = int.Parse(wbrPreview.LocationURL.Substring(i, j)); }
				ThisParameters.PageNumber = Math.Max(0, ThisParameters.PageNumber);
			}
			// An empty "Theme=" value, as NavigatePreviewSync writes for theme 0, reads back as 0.
			i = wbrPreview.LocationURL.LastIndexOf("Theme=");
			if (i > -1)
			{
				i = i + 6;
				j = 0; while (i + j < wbrPreview.LocationURL.Length && wbrPreview.LocationURL.Substring(i + j, 1) != "&" && wbrPreview.LocationURL.Substring(i + j, 1) != "#") { j++; }
				if (j > 0)
				{
					ThisParameters.ThemeNumber = int.Parse(wbrPreview.LocationURL.Substring(i, j));
				}
				else
				{
					ThisParameters.ThemeNumber = 0;
				}
			}
			// The variant key depends on whether a page is shown: no page (PageNumber below 1)
			// reads IndVrnt, otherwise PagVrnt. NavigatePreviewSync writes the same number under
			// both keys.
			if (ThisParameters.PageNumber < 1)
			{
				i = wbrPreview.LocationURL.LastIndexOf("IndVrnt=");
			}
			else
			{
				i = wbrPreview.LocationURL.LastIndexOf("PagVrnt=");
			}
			if (i > -1)
			{
				i = i + 8;
				j = 0; while (i + j < wbrPreview.LocationURL.Length && wbrPreview.LocationURL.Substring(i + j, 1) != "&" && wbrPreview.LocationURL.Substring(i + j, 1) != "#") { j++; }
				if (j > 0)
				{
					ThisParameters.VariantNumber = int.Parse(wbrPreview.LocationURL.Substring(i, j));
				}
				else
				{
					ThisParameters.VariantNumber = 0;
				}
			}
			// The text after the last "#" is the thumbnail number, with an optional leading "P";
			// if it does not parse, ThumbNumber stays 0.
			if (wbrPreview.LocationURL.LastIndexOf("#") > -1)
			{
				s = wbrPreview.LocationURL.Substring(wbrPreview.LocationURL.LastIndexOf("#") + 1);
				if (s.StartsWith("P"))
				{
					s = s.Substring(1);
				}
				try
				{
					ThisParameters.ThumbNumber = int.Parse(s);
				}
				catch
				{
				}
			}

			/* Set preview parameters by event */

			switch (EventName)
			{
				// The field setting picks the view. 1 drops the page, and 2 also drops the
				// thumbnail. 3 drops the page but keeps a thumbnail, defaulting to the title
				// page's 1-based position or 1. 4 keeps a page with the same default. Other
				// setting values leave DoNavigate false.
				case "FieldSelect":
				case "FieldBeginEdit":
					int t;
					if (EventName == "FieldSelect") { t = Settings.FieldSelect; } else { t = Settings.FieldBeginEdit; }
					ThisParameters.ThemeNumber = 0;
					ThisParameters.VariantNumber = 0;
					switch (t)
					{
						case 1: DoNavigate = true; ThisParameters.PageNumber = 0; break;
						case 2: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.ThumbNumber = 0; break;
						case 3: DoNavigate = true; ThisParameters.PageNumber = 0; if (ThisParameters.ThumbNumber < 1) { if (Album.albTitlePage == null) { ThisParameters.ThumbNumber = 1; } else { ThisParameters.ThumbNumber = Album.albTitlePage.Index + 1; } } break;
						case 4: DoNavigate = true; if (ThisParameters.PageNumber < 1) { if (Album.albTitlePage == null) { ThisParameters.PageNumber = 1; } else { ThisParameters.PageNumber = Album.albTitlePage.Index + 1; } } break;
					}
					break;
				case "PageMove":
				case "PageSelect":
				case "PageBeginEdit":
					// PageMove uses the PageSelect setting but never navigates (below); it only
					// updates the stored parameters.
					if (EventName == "PageBeginEdit") { t = Settings.PageBeginEdit; } else { t = Settings.PageSelect; }
					ThisParameters.ThemeNumber = 0;
					ThisParameters.VariantNumber = 0;
					switch (t)
					{
						case 1: DoNavigate = true; ThisParameters.PageNumber = 0; break;
						case 2: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.ThumbNumber = 0; break;
						// Item Index 4 gives ThumbNumber 5 and PageNumber -5. A negative page is
						// written into the URL and read back as 0 by the parsing above.
						case 3: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.ThumbNumber = ((ListViewItem)Sender).Index + 1; ThisParameters.PageNumber = -ThisParameters.ThumbNumber; break;
						case 4: DoNavigate = true; ThisParameters.PageNumber = ((ListViewItem)Sender).Index + 1; break;
					}
					if (EventName == "PageMove") { DoNavigate = false; }
					break;
				case "ThemeMove":
				case "ThemeSelect":
				case "ThemeBeginEdit":
				case "ThemeAutoDefault":
					// Themes take settings 1–5: the same choices as fields, plus 1, which sets
					// only the theme. ThemeAutoDefault uses ThemeSelect but neither navigates nor
					// keeps the theme.
					if (EventName == "ThemeBeginEdit") { t = Settings.ThemeBeginEdit; } else { t = Settings.ThemeSelect; }
					ThisParameters.VariantNumber = 0;
					switch (t)
					{
						case 1: DoNavigate = true; ThisParameters.ThemeNumber = ((ListViewItem)Sender).Index + 1; break;
						case 2: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.ThemeNumber = ((ListViewItem)Sender).Index + 1; break;
						case 3: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.ThumbNumber = 0; ThisParameters.ThemeNumber = ((ListViewItem)Sender).Index + 1; break;
						case 4: DoNavigate = true; ThisParameters.PageNumber = 0; if (ThisParameters.ThumbNumber < 1) { if (Album.albTitlePage == null) { ThisParameters.ThumbNumber = 1; } else { ThisParameters.ThumbNumber = Album.albTitlePage.Index + 1; } } ThisParameters.ThemeNumber = ((ListViewItem)Sender).Index + 1; break;
						case 5: DoNavigate = true; if (ThisParameters.PageNumber < 1) { if (Album.albTitlePage == null) { ThisParameters.PageNumber = 1; } else { ThisParameters.PageNumber = Album.albTitlePage.Index + 1; } } ThisParameters.ThemeNumber = ((ListViewItem)Sender).Index + 1; break;
					}
					if (EventName == "ThemeMove") { DoNavigate = false; }
					if (EventName == "ThemeAutoDefault") { DoNavigate = false; ThisParameters.ThemeNumber = 0; }
					break;
				case "VariantMove":
				case "VariantSelect":
				case "VariantBeginEdit":
					// Variants mirror themes, clearing the theme instead of the variant.
					if (EventName == "VariantBeginEdit") { t = Settings.VariantBeginEdit; } else { t = Settings.VariantSelect; }
					ThisParameters.ThemeNumber = 0;
					switch (t)
					{
						case 1: DoNavigate = true; ThisParameters.VariantNumber = ((ListViewItem)Sender).Index + 1; break;
						case 2: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.VariantNumber = ((ListViewItem)Sender).Index + 1; break;
						case 3: DoNavigate = true; ThisParameters.PageNumber = 0; ThisParameters.ThumbNumber = 0; ThisParameters.VariantNumber = ((ListViewItem)Sender).Index + 1; break;
						case 4: DoNavigate = true; ThisParameters.PageNumber = 0; if (ThisParameters.ThumbNumber < 1) { if (Album.albTitlePage == null) { ThisParameters.ThumbNumber = 1; } else { ThisParameters.ThumbNumber = Album.albTitlePage.Index + 1; } } ThisParameters.VariantNumber = ((ListViewItem)Sender).Index + 1; break;
						case 5: DoNavigate = true; if (ThisParameters.PageNumber < 1) { if (Album.albTitlePage == null) { ThisParameters.PageNumber = 1; } else { ThisParameters.PageNumber = Album.albTitlePage.Index + 1; } } ThisParameters.VariantNumber = ((ListViewItem)Sender).Index + 1; break;
					}
					if (EventName == "VariantMove") { DoNavigate = false; }
					break;
				case "PreviewTheme":
					// Explicit preview requests clear Wait, so they navigate immediately rather
					// than through the delayed thread.
					DoNavigate = true; ThisParameters.ThemeNumber = ((ListViewItem)Sender).Index + 1; ThisParameters.Wait = false;
					break;
				case "PreviewVariant":
					DoNavigate = true; ThisParameters.VariantNumber = ((ListViewItem)Sender).Index + 1; ThisParameters.ThemeNumber = 0; ThisParameters.Wait = false;
					break;
				default:
					// Any other event name navigates with the state read from the current URL.
					DoNavigate = true;
					break;
			}
			// Only a change in page, thumbnail, theme or variant is stored or navigated; Cancel
			// and Wait are not compared. The stored value also changes when DoNavigate is false.
			if (ThisParameters.PageNumber != PreviewParameters.PageNumber || ThisParameters.ThumbNumber != PreviewParameters.ThumbNumber || ThisParameters.ThemeNumber != PreviewParameters.ThemeNumber || ThisParameters.VariantNumber != PreviewParameters.VariantNumber)
			{
				PreviewParameters = ThisParameters;
				if (DoNavigate)
				{
					if (ThisParameters.Wait)
					{
						// At most one delay thread runs. While it sleeps, a newer request with
						// Wait true extends its wait instead of starting another thread.
						if (previewThread == null)
						{
							previewThread = new Thread(new ThreadStart(this.NavigatePreviewAsync));
							previewThread.Start();
						}
					}
					else
					{
						NavigatePreviewSync(ThisParameters);
					}
				}
			}
		}
		public void NavigatePreviewAsync()
		{
			// Each pass clears Wait and sleeps Settings.NavigateDelay. A new request during the
			// sleep sets Wait again, so navigation happens one delay after the last request.
			while (PreviewParameters.Wait)
			{
				PreviewParameters.Wait = false;
				Thread.Sleep(Settings.NavigateDelay);
			}
			// The thread field is cleared before navigating, so a request after this point starts
			// a new thread.
			previewThread = null;
			// The browser and the menus belong to the window's thread, which navigates with the
			// latest parameters; a window closed meanwhile has nothing left to preview.
			try
			{
				BeginInvoke(new MethodInvoker(delegate { NavigatePreviewSync(PreviewParameters); }));
			}
			catch (InvalidOperationException)
			{
			}
		}
		public void NavigatePreviewSync(NavigatePreviewParameters Parameters)
		{
			string s;

			// A new album with preview on shows the welcome page instead. A ShowWelcomePage of 2
			// or more always shows it, and 1 shows it only with quick start checked.
			if (Album.NewAlbum && mnuPreview.Checked)
			{
				if (Settings.ShowWelcomePage > 1 || (Settings.ShowWelcomePage > 0 && mnuQuickStart.Checked))
				{
					// UriBuilder turns the local path into a file URL with no query or fragment.
					UriBuilder UriInternal = new UriBuilder(System.IO.Path.Combine(Application.StartupPath, "Welcome.htm"));
					UriInternal.Scheme = System.Uri.UriSchemeFile;
					UriInternal.Path = System.IO.Path.Combine(Application.StartupPath, "Welcome.htm");
					UriInternal.Query = "";
					UriInternal.Fragment = "";
					try
					{
						// The remaining Navigate arguments are passed by reference as 0 and empty
						// strings.
						object Flags = 0; object Empty = "";
						wbrPreview.Navigate(UriInternal.Uri.AbsoluteUri, ref Flags, ref Empty, ref Empty, ref Empty);
					}
					catch
					{
					}
					return;
				}
			}

			// Cancel suppresses navigation, as does having preview turned off.
			if (Album != null && mnuPreview.Checked && !Parameters.Cancel)
			{
				UriBuilder UriInternal = new UriBuilder(System.IO.Path.Combine(Album.PreviewRootFolder.FullName, Album.AlbumPagePreviewName));
				UriInternal.Scheme = System.Uri.UriSchemeFile;
				UriInternal.Path = System.IO.Path.Combine(Album.PreviewRootFolder.FullName, Album.AlbumPagePreviewName);
				UriInternal.Query = "";
				UriInternal.Fragment = "";

				s = UriInternal.Uri.AbsoluteUri;

				// The minutes-seconds-hundredths stamp makes each address differ from the last
				// one, even when the parameters are the same.
				s = s + "?Unique=" + DateTime.Now.ToString("mmssff");
				s = s + "&Mode=Album";
				// "Theme=" is always present, even when empty, and the parsing in NavigatePreview
				// reads an empty value as 0.
				if (Parameters.ThemeNumber == 0)
				{
					s = s + "&Theme=";
				}
				else
				{
					s = s + "&Theme=" + Parameters.ThemeNumber.ToString();
				}
				if (Parameters.VariantNumber > 0)
				{
					s = s + "&IndVrnt=" + Parameters.VariantNumber.ToString() + "&PagVrnt=" + Parameters.VariantNumber.ToString();
				}
				// Theme 2, page 0 and thumbnail 5 give "…?Unique=…&Mode=Album&Theme=2#5"; a
				// negative page is written as it is.
				if (Parameters.PageNumber != 0)
				{
					s = s + "&Page=" + Parameters.PageNumber.ToString();
				}
				if (Parameters.ThumbNumber != 0)
				{
					s = s + "#" + Parameters.ThumbNumber.ToString();
				}

				try
				{
					object Flags = 0; object Empty = "";
					wbrPreview.Navigate(s, ref Flags, ref Empty, ref Empty, ref Empty);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Update appearance of controls based on current content.
		/// </summary>
		public void UpdateStatus(string Message)
		{
			/* Ignore events during suspension */

			if (SuspendStatus)
			{
				// This overload shows a fixed message with icon 1 and does no validation.
				return;
			}

			/* Pages count */

			statusBar.Panels[0].Text = lvwPages.Items.Count.ToString() + (lvwPages.Items.Count == 1 ? " Photo" : " Photos");

			/* Album size */

			statusBar.Panels[1].Text = Album.getFormattedBytes(Album.TotalBytes);

			/* Validity */

			statusBar.Panels[2].Text = Message;

			// Icon 1 is the same one used for an "Info" validation result.
			statusBar.Panels[2].Icon = getStatusIcon(1);

			ResizeProgressBar();
		}
		public void UpdateStatus(bool AlbumChanged)
		{
			/* Ignore events during suspension */

			if (SuspendStatus)
			{
				return;
			}

			/* Album state */

			if (AlbumChanged)
			{
				// An edit marks the album changed and no longer new, which affects the title's
				// asterisk and the welcome page.
				Album.NewAlbum = false;
				Album.Changed = true;
			}

			// Validation runs even during a load, but its result is applied to the status panel
			// only when no load is running.
			ValidateResult r = Album.Validate();

			/* Pages count */

			statusBar.Panels[0].Text = lvwPages.Items.Count.ToString() + (lvwPages.Items.Count == 1 ? " Photo" : " Photos");

			/* Album size */

			statusBar.Panels[1].Text = Album.getFormattedBytes(Album.TotalBytes);

			/* Progress bar */

			ResizeProgressBar();

			/* Hint */

			lblNoPages.Visible =
				(lvwPages.Items.Count == 0) &&
				((lvwPages.View == View.LargeIcon) || (lvwPages.View == View.List)) &&
				mnuAlbumTitles.Checked;

			// TitleBar 1 shows the album title and 2 the output page name, each with "*" when
			// changed; any other value shows only the product name.
			switch (Settings.TitleBar)
			{
				default:
					this.Text = Application.ProductName;
					break;
				case 1:
					this.Text = Album.Title + ((Album.Changed) ? "*" : "") + " - " + Application.ProductName;
					break;
				case 2:
					this.Text = Album.AlbumPageOutputName + ((Album.Changed) ? "*" : "") + " - " + Application.ProductName;
					break;
			}

			/* Description */

			System.IO.StringWriter s = new System.IO.StringWriter();

			// Each group lists its parts and a subtotal under a dashed rule. The final line shows
			// Album.TotalBytes itself, not a sum of the subtotals.
			s.WriteLine("Album Size:");
			s.WriteLine();
			s.WriteLine("\tAlbum Content:");
			s.WriteLine();
			s.WriteLine("\t\tPhotos (" + lvwPages.Items.Count + "):\t" + Album.getFormattedBytes(Album.TotalImageBytes));
			s.WriteLine("\t\tAudio/Video:\t" + Album.getFormattedBytes(Album.TotalMediaBytes));
			s.WriteLine("\t\t\t\t----------");
			s.WriteLine("\t\t\t\t" + Album.getFormattedBytes(Album.TotalImageBytes + Album.TotalMediaBytes));
			s.WriteLine();
			s.WriteLine("\tAlbum Resources:");
			s.WriteLine();
			s.WriteLine("\t\tAlbum Page:\t" + Album.getFormattedBytes(Album.AlbumPageBytes));
			s.WriteLine("\t\tAlbum Script:\t" + Album.getFormattedBytes(Album.AlbumScriptBytes));
			s.WriteLine("\t\t\t\t----------");
			s.WriteLine("\t\t\t\t" + Album.getFormattedBytes(Album.AlbumPageBytes + Album.AlbumScriptBytes));
			s.WriteLine();
			s.WriteLine("\tTelvovik Resources:");
			s.WriteLine();
			s.WriteLine("\t\tThemes (" + lvwThemes.Items.Count + "):\t" + Album.getFormattedBytes(Album.TotalThemeBytes));
			s.WriteLine("\t\tEngine:\t\t" + Album.getFormattedBytes(Album.TotalEngineBytes));
			s.WriteLine("\t\t\t\t----------");
			s.WriteLine("\t\t\t\t" + Album.getFormattedBytes(Album.TotalThemeBytes + Album.TotalEngineBytes));
			s.WriteLine();
			s.WriteLine("\t\t\t\t=====");
			s.WriteLine("\tTotal Album Size:\t\t" + Album.getFormattedBytes(Album.TotalBytes));
			txtProperties.Text = s.ToString();
			s.Close();

			// While LoadThread is set, the validity panel and the Locate Problem menu are left as
			// they are.
			if (LoadThread != null)
			{
				return;
			}

			// Results map to icons 0, 1, 3 and 4. The Locate Problem menu is enabled only when
			// there is a problem to show, and any other result leaves the panel unchanged.
			switch (r.Result)
			{
				case "Good":
					statusBar.Panels[2].Icon = getStatusIcon(0);
					statusBar.Panels[2].Text = "Ready";
					mnuLocateProblem.Enabled = false;
					break;
				case "Info":
					statusBar.Panels[2].Icon = getStatusIcon(1);
					statusBar.Panels[2].Text = r.ProblemDescription;
					mnuLocateProblem.Enabled = true;
					break;
				case "Warn":
					statusBar.Panels[2].Icon = getStatusIcon(3);
					statusBar.Panels[2].Text = r.ProblemDescription;
					mnuLocateProblem.Enabled = true;
					break;
				case "Fail":
					statusBar.Panels[2].Icon = getStatusIcon(4);
					statusBar.Panels[2].Text = r.ProblemDescription;
					mnuLocateProblem.Enabled = true;
					break;
			}
		}
		/// <summary>
		/// The status panel's icon for image Index of imlStatesSmall. Each is made once and kept,
		/// because an icon made from a bitmap's handle never frees that handle.
		/// </summary>
		private System.Drawing.Icon getStatusIcon(int Index)
		{
			// Icons are created on first use per index. Index must be 0–4 to fit statusIcons.
			if (statusIcons[Index] == null)
			{
				Bitmap bm = (Bitmap)imlStatesSmall.Images[Index];
				statusIcons[Index] = System.Drawing.Icon.FromHandle(bm.GetHicon());
			}
			return statusIcons[Index];
		}
		/// <summary>
		/// Holds one cached icon per status index, filled by getStatusIcon.
		/// </summary>
		private System.Drawing.Icon[] statusIcons = new System.Drawing.Icon[5];
	}

	/// <summary>
	/// Custom exception to identify user-generated interruptions to normal execution.
	/// </summary>
	public class InterruptedByUserException : System.ApplicationException
	{
		public InterruptedByUserException() : base()
		{
		}
	}
}
