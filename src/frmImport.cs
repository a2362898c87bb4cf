/*
 * Import dialog where the user picks a source album page, ticks the items to import, chooses
 * whether to combine or replace, and picks the variant to use for original images. Leaving the
 * path box runs UpdateList. It reads the page, follows its first script reference, derives the
 * variant numbers from that script, builds the variant array and fills the list with a preselected
 * default. Callers read the public checkboxes, radio buttons and the two SourceVariant properties
 * after the dialog closes. The owner must be a frmMain, since browsing and UpdateList cast Owner
 * to it.
 */
#region Using

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace Telvovik
{
  public class frmImport : System.Windows.Forms.Form
	{
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    internal System.Windows.Forms.RadioButton rdbAdd;
		internal System.Windows.Forms.RadioButton rdbNew;
		public System.Windows.Forms.CheckBox chbPages;
		public System.Windows.Forms.CheckBox chbThemes;
		public System.Windows.Forms.CheckBox chbVariants;
		public System.Windows.Forms.CheckBox chbDescription;
		public System.Windows.Forms.CheckBox chbFiles;
		public System.Windows.Forms.CheckBox chbSettingsHard;
		public System.Windows.Forms.CheckBox chbSettingsUser;
		public System.Windows.Forms.CheckBox chbPaths;
		public System.Windows.Forms.CheckBox chbSettingsLayout;
		internal System.Windows.Forms.GroupBox gbxItems;
		internal System.Windows.Forms.GroupBox gbxSource;
    internal System.Windows.Forms.Label lblVariants;
    public System.Windows.Forms.ListBox lbxVariants;
    public System.Windows.Forms.TextBox txtPagePath;
		public System.Windows.Forms.CheckBox chbSettingsLanguage;
    private System.Windows.Forms.Button btnBrowsePage;

    /// <summary>
    /// Variants from the last UpdateList run that reached a positive variant count, in the same
    /// order as the lbxVariants items; null before that.
    /// </summary>
    private AlbumVariant[] variant;

    #region Initialization
    // ---------------------------------------------- InitializeComponent

    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmImport));
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gbxItems = new System.Windows.Forms.GroupBox();
      this.chbSettingsLayout = new System.Windows.Forms.CheckBox();
      this.chbPaths = new System.Windows.Forms.CheckBox();
      this.chbFiles = new System.Windows.Forms.CheckBox();
      this.lbxVariants = new System.Windows.Forms.ListBox();
      this.chbSettingsHard = new System.Windows.Forms.CheckBox();
      this.lblVariants = new System.Windows.Forms.Label();
      this.chbPages = new System.Windows.Forms.CheckBox();
      this.chbThemes = new System.Windows.Forms.CheckBox();
      this.chbSettingsUser = new System.Windows.Forms.CheckBox();
      this.chbVariants = new System.Windows.Forms.CheckBox();
      this.chbDescription = new System.Windows.Forms.CheckBox();
      this.gbxSource = new System.Windows.Forms.GroupBox();
      this.rdbAdd = new System.Windows.Forms.RadioButton();
      this.rdbNew = new System.Windows.Forms.RadioButton();
      this.btnBrowsePage = new System.Windows.Forms.Button();
      this.txtPagePath = new System.Windows.Forms.TextBox();
      this.chbSettingsLanguage = new System.Windows.Forms.CheckBox();
      this.gbxItems.SuspendLayout();
      this.gbxSource.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(340, 309);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(72, 24);
      this.btnOK.TabIndex = 0;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(416, 309);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(72, 24);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // gbxItems
      // 
      this.gbxItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.gbxItems.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.chbSettingsLanguage,
                                                                           this.chbSettingsLayout,
                                                                           this.chbPaths,
                                                                           this.chbFiles,
                                                                           this.lbxVariants,
                                                                           this.chbSettingsHard,
                                                                           this.lblVariants,
                                                                           this.chbPages,
                                                                           this.chbThemes,
                                                                           this.chbSettingsUser,
                                                                           this.chbVariants,
                                                                           this.chbDescription});
      this.gbxItems.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.gbxItems.Location = new System.Drawing.Point(4, 100);
      this.gbxItems.Name = "gbxItems";
      this.gbxItems.Size = new System.Drawing.Size(484, 204);
      this.gbxItems.TabIndex = 3;
      this.gbxItems.TabStop = false;
      this.gbxItems.Text = "Items to Import";
      // 
      // chbSettingsLayout
      // 
      this.chbSettingsLayout.Location = new System.Drawing.Point(8, 100);
      this.chbSettingsLayout.Name = "chbSettingsLayout";
      this.chbSettingsLayout.Size = new System.Drawing.Size(116, 20);
      this.chbSettingsLayout.TabIndex = 4;
      this.chbSettingsLayout.Text = "Layout Settings";
      // 
      // chbPaths
      // 
      this.chbPaths.Location = new System.Drawing.Point(8, 180);
      this.chbPaths.Name = "chbPaths";
      this.chbPaths.Size = new System.Drawing.Size(116, 20);
      this.chbPaths.TabIndex = 8;
      this.chbPaths.Text = "Support Paths";
      // 
      // chbFiles
      // 
      this.chbFiles.Location = new System.Drawing.Point(8, 160);
      this.chbFiles.Name = "chbFiles";
      this.chbFiles.Size = new System.Drawing.Size(116, 20);
      this.chbFiles.TabIndex = 7;
      this.chbFiles.Text = "Support Files";
      // 
      // lbxVariants
      // 
      this.lbxVariants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.lbxVariants.IntegralHeight = false;
      this.lbxVariants.Location = new System.Drawing.Point(152, 64);
      this.lbxVariants.Name = "lbxVariants";
      this.lbxVariants.Size = new System.Drawing.Size(324, 132);
      this.lbxVariants.TabIndex = 10;
      // 
      // chbSettingsHard
      // 
      this.chbSettingsHard.Location = new System.Drawing.Point(8, 140);
      this.chbSettingsHard.Name = "chbSettingsHard";
      this.chbSettingsHard.Size = new System.Drawing.Size(116, 20);
      this.chbSettingsHard.TabIndex = 6;
      this.chbSettingsHard.Text = "Hard Settings";
      // 
      // lblVariants
      // 
      this.lblVariants.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.lblVariants.Location = new System.Drawing.Point(152, 44);
      this.lblVariants.Name = "lblVariants";
      this.lblVariants.Size = new System.Drawing.Size(324, 20);
      this.lblVariants.TabIndex = 37;
      this.lblVariants.Text = "Variant to use for original images";
      this.lblVariants.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chbPages
      // 
      this.chbPages.Location = new System.Drawing.Point(136, 20);
      this.chbPages.Name = "chbPages";
      this.chbPages.Size = new System.Drawing.Size(88, 20);
      this.chbPages.TabIndex = 9;
      this.chbPages.Text = "Photos";
      this.chbPages.CheckedChanged += new System.EventHandler(this.chbPages_CheckedChanged);
      // 
      // chbThemes
      // 
      this.chbThemes.Location = new System.Drawing.Point(8, 40);
      this.chbThemes.Name = "chbThemes";
      this.chbThemes.Size = new System.Drawing.Size(116, 20);
      this.chbThemes.TabIndex = 1;
      this.chbThemes.Text = "Themes";
      // 
      // chbSettingsUser
      // 
      this.chbSettingsUser.Location = new System.Drawing.Point(8, 80);
      this.chbSettingsUser.Name = "chbSettingsUser";
      this.chbSettingsUser.Size = new System.Drawing.Size(116, 20);
      this.chbSettingsUser.TabIndex = 3;
      this.chbSettingsUser.Text = "User Settings";
      // 
      // chbVariants
      // 
      this.chbVariants.Location = new System.Drawing.Point(8, 60);
      this.chbVariants.Name = "chbVariants";
      this.chbVariants.Size = new System.Drawing.Size(116, 20);
      this.chbVariants.TabIndex = 2;
      this.chbVariants.Text = "Quality Variants";
      // 
      // chbDescription
      // 
      this.chbDescription.Location = new System.Drawing.Point(8, 20);
      this.chbDescription.Name = "chbDescription";
      this.chbDescription.Size = new System.Drawing.Size(116, 20);
      this.chbDescription.TabIndex = 0;
      this.chbDescription.Text = "Title/Description";
      // 
      // gbxSource
      // 
      this.gbxSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.gbxSource.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.rdbAdd,
                                                                           this.rdbNew,
                                                                           this.btnBrowsePage,
                                                                           this.txtPagePath});
      this.gbxSource.Location = new System.Drawing.Point(4, 4);
      this.gbxSource.Name = "gbxSource";
      this.gbxSource.Size = new System.Drawing.Size(484, 92);
      this.gbxSource.TabIndex = 2;
      this.gbxSource.TabStop = false;
      this.gbxSource.Text = "Source Album";
      // 
      // rdbAdd
      // 
      this.rdbAdd.Location = new System.Drawing.Point(8, 48);
      this.rdbAdd.Name = "rdbAdd";
      this.rdbAdd.Size = new System.Drawing.Size(244, 20);
      this.rdbAdd.TabIndex = 2;
      this.rdbAdd.Text = "Combine imported items with current items";
      // 
      // rdbNew
      // 
      this.rdbNew.Location = new System.Drawing.Point(8, 68);
      this.rdbNew.Name = "rdbNew";
      this.rdbNew.Size = new System.Drawing.Size(244, 20);
      this.rdbNew.TabIndex = 3;
      this.rdbNew.Text = "Replace current items with imported items";
      // 
      // btnBrowsePage
      // 
      this.btnBrowsePage.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top);
      this.btnBrowsePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.btnBrowsePage.Image = ((System.Drawing.Bitmap)(resources.GetObject("btnBrowsePage.Image")));
      this.btnBrowsePage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnBrowsePage.Location = new System.Drawing.Point(452, 21);
      this.btnBrowsePage.Name = "btnBrowsePage";
      this.btnBrowsePage.Size = new System.Drawing.Size(24, 20);
      this.btnBrowsePage.TabIndex = 1;
      this.btnBrowsePage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnBrowsePage.Click += new System.EventHandler(this.btnBrowsePage_Click);
      // 
      // txtPagePath
      // 
      this.txtPagePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.txtPagePath.Location = new System.Drawing.Point(8, 20);
      this.txtPagePath.Name = "txtPagePath";
      this.txtPagePath.Size = new System.Drawing.Size(444, 21);
      this.txtPagePath.TabIndex = 0;
      this.txtPagePath.Text = "";
      this.txtPagePath.Validated += new System.EventHandler(this.txtPagePath_Validated);
      // 
      // chbSettingsLanguage
      // 
      this.chbSettingsLanguage.Location = new System.Drawing.Point(8, 120);
      this.chbSettingsLanguage.Name = "chbSettingsLanguage";
      this.chbSettingsLanguage.Size = new System.Drawing.Size(116, 20);
      this.chbSettingsLanguage.TabIndex = 5;
      this.chbSettingsLanguage.Text = "Language Settings";
      // 
      // frmImport
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(492, 338);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.gbxSource,
                                                                  this.gbxItems,
                                                                  this.btnOK,
                                                                  this.btnCancel});
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(356, 372);
      this.Name = "frmImport";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Import";
      this.gbxItems.ResumeLayout(false);
      this.gbxSource.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    // ---------------------------------------------- Dispose

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Constructor and variables
    // ---------------------------------------------- Constructor and variables

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public frmImport(System.Windows.Forms.Form Owner)
    {
      this.Owner = Owner;

      InitializeComponent();

      // Preset to Cancel so that closing the form any way other than OK reports Cancel; btnOK's
      // own DialogResult switches it to OK.
      this.DialogResult = DialogResult.Cancel;
    }
    #endregion

    // ---------------------------------------------- Handlers

    #region Public Part

    public AlbumVariant SourceVariant
    {
      get
      {
        // Needs a selected list entry, because SelectedIndex is -1 when nothing is selected and
        // that cannot index the array.
        return variant[lbxVariants.SelectedIndex];
      }
    }

    public int SourceVariantIndex
    {
      get
      {
        // Turns the zero-based list position into the one-based numbering the script uses, so the
        // first entry gives 1 and no selection gives 0.
        return lbxVariants.SelectedIndex + 1;
      }
    }

    #endregion

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void btnBrowsePage_Click(object sender, System.EventArgs e)
    {
      frmMain owner = (frmMain)(this.Owner);

      owner.BrowseFile(txtPagePath, "Album");
    }

    private void chbPages_CheckedChanged(object sender, System.EventArgs e)
    {
      lbxVariants.Enabled = chbPages.Checked;
      // When disabled, the list takes the group box background so it looks inactive; when enabled,
      // it takes the text box background.
      lbxVariants.BackColor = chbPages.Checked ? txtPagePath.BackColor : gbxItems.BackColor;
    }

    private void txtPagePath_Validated(object sender, System.EventArgs e)
    {
      UpdateList();
    }

    public void UpdateList()
    {
      Cursor.Current = Cursors.WaitCursor;

      // Cleared first, so a path that fails any later check leaves the list empty.
      lbxVariants.Items.Clear();

      FileInfo file;

      try
      {
        // A malformed path makes the FileInfo constructor throw, and the catch drops out quietly.
        file = new FileInfo(txtPagePath.Text);
      }
      catch
      {
        return;
      }
      if (!file.Exists)
      {
        return;
      }
      StreamReader reader = file.OpenText();
      string strScript = reader.ReadToEnd();
      reader.Close();

      // Collapses each run of spaces to one space, then strips spaces beside '=' so that lookups
      // see "name=value". For example, "a   =  1" becomes "a = 1" and then "a=1".
      while (strScript.IndexOf("  ") > -1)
      {
        strScript = strScript.Replace("  ", " ");
      }
      strScript = strScript.Replace(" =", "=");
      strScript = strScript.Replace("= ", "=");

      FileInfo fileScript;

      // 13 is the length of the search text, so the start lands just after the opening quote. If
      // there is no match, indexS becomes 12 and the Substring below can throw, which is caught.
      int indexS = strScript.IndexOf("<script src=\"") + 13;
      int indexE = strScript.IndexOf("\">", indexS);
      try
      {
        // The script path is taken relative to the page's folder.
        fileScript = new FileInfo(Path.Combine(file.DirectoryName, strScript.Substring(indexS, indexE - indexS)));
      }
      catch
      {
        return;
      }
      if (!fileScript.Exists)
      {
        return;
      }
      reader = fileScript.OpenText();
      strScript = reader.ReadToEnd();
      reader.Close();

      while (strScript.IndexOf("  ") > -1)
      {
        strScript = strScript.Replace("  ", " ");
      }
      strScript = strScript.Replace(" =", "=");
      strScript = strScript.Replace("= ", "=");

      string strType = "album";

      int variantCount = Album.getScriptInteger(strScript, strType + "VariantCount", 1, 0);
      int variantSmall = Album.getScriptInteger(strScript, strType + "VariantSmall", 1, 0);
      int variantLarge = Album.getScriptInteger(strScript, strType + "VariantLarge", 1, 0);
      int variantPage = Album.getScriptInteger(strScript, strType + "VariantPage", 1, 0);
      int variantBest = Album.getScriptInteger(strScript, strType + "VariantBest", 1, 0);

      // Older key names are read as fallbacks when the newer keys give zero.
      if (variantSmall == 0)
      {
        variantSmall = Album.getScriptInteger(strScript, strType + "IndexVariant", 1, 0);
      }
      if (variantPage == 0)
      {
        variantPage = Album.getScriptInteger(strScript, strType + "PageVariant", 1, 0);
      }
      // Example: small=2 and page=4 give large=3, while small=2 and page=3 give large=2.
      if (variantLarge == 0 && variantSmall > 0)
      {
        if (variantPage > variantSmall + 1)
        {
          variantLarge = variantSmall + 1;
        }
        else
        {
          variantLarge = variantSmall;
        }
      }
      if (variantBest == 0)
      {
        // Example: count=5, small=2 and large=3 give best=5; with large=5 the last condition
        // fails, so best=large=5.
        if (variantSmall > 0 && variantLarge > variantSmall && variantLarge < variantCount)
        {
          variantBest = variantCount;
        }
        else if (variantLarge > 0)
        {
          variantBest = variantLarge;
        }
      }

      // The default preference is best, then page, then 1. Example: best=0 and page=3 give 3.
      int variantPageDefault = variantBest == 0 ? variantPage == 0 ? 1 : variantPage : variantBest;

      if (variantCount > 0)
      {
        variant = new AlbumVariant[variantCount];

        frmMain owner = (frmMain)(this.Owner);

        for (int i = 0; i < variantCount; i++)
        {
          variant[i] = new AlbumVariant(owner.Album);

          variant[i].SuspendStatus = true;

          // Script arrays are read with the one-based index i + 1.
          variant[i].Name = Album.getScriptString(strScript, "albumVariantName[i]", i + 1, "");
          variant[i].Path = Album.getScriptString(strScript, "albumVariantPath[i]", i + 1, "");
          variant[i].CompoundMode = Album.getScriptString(strScript, "albumVariantMode[i]", i + 1, "");
          variant[i].CompoundFormat = Album.getScriptString(strScript, "albumVariantFormat[i]", i + 1, "");

          // At most one variant gets each flag, the one whose one-based number equals the derived
          // value.
          variant[i].PageVariant = variantPage == i + 1;
          variant[i].BestVariant = variantBest == i + 1;

          lbxVariants.Items.Add(variant[i].Name);
        }
        // The bounds check keeps the default inside the list; out of range, nothing is selected.
        if ((variantPageDefault > 0) && (variantPageDefault - 1 < lbxVariants.Items.Count))
        {
          lbxVariants.SelectedIndex = variantPageDefault - 1;
        }
      }
      Cursor.Current = Cursors.Default;
    }

  }
}
