/*
 * Compares the files of a master folder against the same relative paths under a compare folder,
 * lists each missing or differing file (and, optionally, each match) in a list view, and can copy
 * the master copies over the ones that differ. Begin runs Compare, which gathers master files
 * through the extension filter, checks each against its mirrored compare path and calls AddItem
 * per result. Reconcile then walks those list rows and rebuilds each master path from the row's
 * compare folder. Both long loops run on the UI thread and call Application.DoEvents, which is the
 * only way a Stop click can set m_stop while they run. The counters m_total, m_totalmatch and
 * m_totaldiff are shared between Compare and the summary message in btnBegin_Click.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using FileLib;

namespace FileCompare
{
	public class FC : System.Windows.Forms.Form
	{
		#region ControlHandling
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picMaster;
		private System.Windows.Forms.PictureBox picCompare;
		private System.Windows.Forms.Label lblMaster;
		private System.Windows.Forms.Label lblCompare;
		private System.Windows.Forms.TextBox txtMaster;
		private System.Windows.Forms.TextBox txtCompare;
		private System.Windows.Forms.CheckBox chkSubDir;
		private System.Windows.Forms.CheckBox chkSize;
		private System.Windows.Forms.CheckBox chkDate;
		private System.Windows.Forms.CheckBox chkHide;
		private System.Windows.Forms.Button btnMasterDir;
		private System.Windows.Forms.Button btnCompareDir;
		private System.Windows.Forms.ListView lvFC;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnAbout;
		private System.Windows.Forms.Button btnReconsile;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.CheckBox chkSave;
		private System.Windows.Forms.RadioButton optEX;
		private System.Windows.Forms.RadioButton optIN;
		private System.Windows.Forms.TextBox txtEXT;
		private System.Windows.Forms.Label lblExample;
		private System.Windows.Forms.Button btnBegin;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ColumnHeader colResult;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader colComparePath;
		private System.Windows.Forms.ColumnHeader colFileName;
		private System.Windows.Forms.ColumnHeader colMasterSize;
		private System.Windows.Forms.ColumnHeader colCompareSize;
		private System.Windows.Forms.ColumnHeader colMasterDate;
		private System.Windows.Forms.ColumnHeader colCompareDate;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel statusMessage;
		private System.Windows.Forms.ToolStripStatusLabel statusStats;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mnuRemove;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btnStop;
		
		#endregion
		
		#region Variables
		
		/// <summary>
		/// Shared file-system helper used for listing, existence checks, sizes, dates, folder
		/// creation and copying.
		/// </summary>
		private FileLib.IO	io = new FileLib.IO();
		/// <summary>
		/// Sort state for lvFC: which column is sorted and in which direction, changed by
		/// lvFC_ColumnClick.
		/// </summary>
		private ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();
		/// <summary>
		/// Number of master files left after filtering; set by Compare and reported in the finish
		/// message.
		/// </summary>
		private long	m_total;
		/// <summary>
		/// Files reported as not found or differing. Compare adds to it, so btnBegin_Click must
		/// zero it before each run.
		/// </summary>
		private long	m_totaldiff;
		/// <summary>
		/// Files reported as matching, counted even when chkHide keeps them out of the list.
		/// </summary>
		private long	m_totalmatch;
		/// <summary>
		/// Cancel flag set by either Stop button and polled inside Compare and Reconcile. It is
		/// cleared before and after each run so a late click cannot cancel the next one.
		/// </summary>
		private bool	m_stop;
		private System.Windows.Forms.Button btnStopRecon;
		private System.Windows.Forms.Button btnRegister;
		#endregion

		#region New and Dispose
		public FC()
		{
			InitializeComponent();
			// The sorter can only be attached here, after InitializeComponent has created lvFC.
			lvFC.ListViewItemSorter = lvwColumnSorter;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns the context menu and image list, so disposing it releases them
				// with the form.
				if(components != null)	components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Configuration Properties
		/// <summary>
		/// Builds the layout. btnStop sits on top of btnBegin and btnStopRecon on top of
		/// btnReconsile, and the handlers show one of each pair at a time. Image list entries 0, 1
		/// and 2 are the icons AddItem uses for match, difference and not found. Begin and
		/// Reconcile start disabled until a valid folder pair and results exist. Enter triggers
		/// Begin and Escape triggers Exit.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FC));
			this.picMaster = new System.Windows.Forms.PictureBox();
			this.picCompare = new System.Windows.Forms.PictureBox();
			this.lblMaster = new System.Windows.Forms.Label();
			this.lblCompare = new System.Windows.Forms.Label();
			this.txtMaster = new System.Windows.Forms.TextBox();
			this.txtCompare = new System.Windows.Forms.TextBox();
			this.chkSubDir = new System.Windows.Forms.CheckBox();
			this.chkSize = new System.Windows.Forms.CheckBox();
			this.chkDate = new System.Windows.Forms.CheckBox();
			this.chkHide = new System.Windows.Forms.CheckBox();
			this.btnMasterDir = new System.Windows.Forms.Button();
			this.btnCompareDir = new System.Windows.Forms.Button();
			this.lvFC = new System.Windows.Forms.ListView();
			this.colResult = new System.Windows.Forms.ColumnHeader();
			this.colComparePath = new System.Windows.Forms.ColumnHeader();
			this.colFileName = new System.Windows.Forms.ColumnHeader();
			this.colMasterSize = new System.Windows.Forms.ColumnHeader();
			this.colCompareSize = new System.Windows.Forms.ColumnHeader();
			this.colMasterDate = new System.Windows.Forms.ColumnHeader();
			this.colCompareDate = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnSave = new System.Windows.Forms.Button();
			this.btnAbout = new System.Windows.Forms.Button();
			this.btnReconsile = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.chkSave = new System.Windows.Forms.CheckBox();
			this.optEX = new System.Windows.Forms.RadioButton();
			this.optIN = new System.Windows.Forms.RadioButton();
			this.txtEXT = new System.Windows.Forms.TextBox();
			this.lblExample = new System.Windows.Forms.Label();
			this.btnBegin = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.statusMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusStats = new System.Windows.Forms.ToolStripStatusLabel();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnStopRecon = new System.Windows.Forms.Button();
			this.btnRegister = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picMaster)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCompare)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// picMaster
			// 
			this.picMaster.Image = ((System.Drawing.Image)(resources.GetObject("picMaster.Image")));
			this.picMaster.Location = new System.Drawing.Point(8, 12);
			this.picMaster.Name = "picMaster";
			this.picMaster.Size = new System.Drawing.Size(40, 40);
			this.picMaster.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picMaster.TabIndex = 0;
			this.picMaster.TabStop = false;
			// 
			// picCompare
			// 
			this.picCompare.Image = ((System.Drawing.Image)(resources.GetObject("picCompare.Image")));
			this.picCompare.Location = new System.Drawing.Point(8, 64);
			this.picCompare.Name = "picCompare";
			this.picCompare.Size = new System.Drawing.Size(40, 40);
			this.picCompare.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCompare.TabIndex = 1;
			this.picCompare.TabStop = false;
			// 
			// lblMaster
			// 
			this.lblMaster.AutoSize = true;
			this.lblMaster.Location = new System.Drawing.Point(54, 12);
			this.lblMaster.Name = "lblMaster";
			this.lblMaster.Size = new System.Drawing.Size(299, 13);
			this.lblMaster.TabIndex = 2;
			this.lblMaster.Text = "Master Folder  (This is the folder that contains the correct files)";
			// 
			// lblCompare
			// 
			this.lblCompare.AutoSize = true;
			this.lblCompare.Location = new System.Drawing.Point(54, 64);
			this.lblCompare.Name = "lblCompare";
			this.lblCompare.Size = new System.Drawing.Size(336, 13);
			this.lblCompare.TabIndex = 3;
			this.lblCompare.Text = "Compare Folder  (This is the folder that contains the questionable files)";
			// 
			// txtMaster
			// 
			this.txtMaster.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtMaster.Location = new System.Drawing.Point(54, 32);
			this.txtMaster.Name = "txtMaster";
			this.txtMaster.ReadOnly = true;
			this.txtMaster.Size = new System.Drawing.Size(566, 20);
			this.txtMaster.TabIndex = 0;
			this.txtMaster.TabStop = false;
			this.txtMaster.TextChanged += new System.EventHandler(this.txtMaster_TextChanged);
			// 
			// txtCompare
			// 
			this.txtCompare.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtCompare.Location = new System.Drawing.Point(54, 84);
			this.txtCompare.Name = "txtCompare";
			this.txtCompare.ReadOnly = true;
			this.txtCompare.Size = new System.Drawing.Size(566, 20);
			this.txtCompare.TabIndex = 2;
			this.txtCompare.TabStop = false;
			this.txtCompare.TextChanged += new System.EventHandler(this.txtCompare_TextChanged);
			// 
			// chkSubDir
			// 
			this.chkSubDir.AutoSize = true;
			this.chkSubDir.Location = new System.Drawing.Point(54, 114);
			this.chkSubDir.Name = "chkSubDir";
			this.chkSubDir.Size = new System.Drawing.Size(120, 17);
			this.chkSubDir.TabIndex = 6;
			this.chkSubDir.Text = "Include Sub-Folders";
			this.chkSubDir.UseVisualStyleBackColor = true;
			// 
			// chkSize
			// 
			this.chkSize.AutoSize = true;
			this.chkSize.Location = new System.Drawing.Point(54, 133);
			this.chkSize.Name = "chkSize";
			this.chkSize.Size = new System.Drawing.Size(98, 17);
			this.chkSize.TabIndex = 7;
			this.chkSize.Text = "Match File Size";
			this.chkSize.UseVisualStyleBackColor = true;
			// 
			// chkDate
			// 
			this.chkDate.AutoSize = true;
			this.chkDate.Location = new System.Drawing.Point(54, 152);
			this.chkDate.Name = "chkDate";
			this.chkDate.Size = new System.Drawing.Size(101, 17);
			this.chkDate.TabIndex = 8;
			this.chkDate.Text = "Match File Date";
			this.chkDate.UseVisualStyleBackColor = true;
			// 
			// chkHide
			// 
			this.chkHide.AutoSize = true;
			this.chkHide.Location = new System.Drawing.Point(54, 171);
			this.chkHide.Name = "chkHide";
			this.chkHide.Size = new System.Drawing.Size(159, 17);
			this.chkHide.TabIndex = 9;
			this.chkHide.Text = "Don\'t Show Files that Match";
			this.chkHide.UseVisualStyleBackColor = true;
			// 
			// btnMasterDir
			// 
			this.btnMasterDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMasterDir.Location = new System.Drawing.Point(627, 29);
			this.btnMasterDir.Name = "btnMasterDir";
			this.btnMasterDir.Size = new System.Drawing.Size(30, 23);
			this.btnMasterDir.TabIndex = 1;
			this.btnMasterDir.Text = "...";
			this.btnMasterDir.UseVisualStyleBackColor = true;
			this.btnMasterDir.Click += new System.EventHandler(this.btnMasterDir_Click);
			// 
			// btnCompareDir
			// 
			this.btnCompareDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCompareDir.Location = new System.Drawing.Point(627, 81);
			this.btnCompareDir.Name = "btnCompareDir";
			this.btnCompareDir.Size = new System.Drawing.Size(30, 23);
			this.btnCompareDir.TabIndex = 3;
			this.btnCompareDir.Text = "...";
			this.btnCompareDir.UseVisualStyleBackColor = true;
			this.btnCompareDir.Click += new System.EventHandler(this.btnCompareDir_Click);
			// 
			// lvFC
			// 
			this.lvFC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvFC.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colResult,
            this.colComparePath,
            this.colFileName,
            this.colMasterSize,
            this.colCompareSize,
            this.colMasterDate,
            this.colCompareDate});
			this.lvFC.ContextMenuStrip = this.contextMenuStrip1;
			this.lvFC.FullRowSelect = true;
			this.lvFC.Location = new System.Drawing.Point(0, 194);
			this.lvFC.Name = "lvFC";
			this.lvFC.Size = new System.Drawing.Size(667, 237);
			this.lvFC.SmallImageList = this.imageList1;
			this.lvFC.TabIndex = 15;
			this.lvFC.UseCompatibleStateImageBehavior = false;
			this.lvFC.View = System.Windows.Forms.View.Details;
			this.lvFC.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFC_ColumnClick);
			this.lvFC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFC_KeyDown);
			// 
			// colResult
			// 
			this.colResult.Text = "Result";
			this.colResult.Width = 100;
			// 
			// colComparePath
			// 
			this.colComparePath.Text = "Compare Path";
			this.colComparePath.Width = 100;
			// 
			// colFileName
			// 
			this.colFileName.Text = "File Name";
			this.colFileName.Width = 100;
			// 
			// colMasterSize
			// 
			this.colMasterSize.Text = "Master Size";
			this.colMasterSize.Width = 80;
			// 
			// colCompareSize
			// 
			this.colCompareSize.Text = "Compare Size";
			this.colCompareSize.Width = 80;
			// 
			// colMasterDate
			// 
			this.colMasterDate.Text = "Master Date";
			this.colMasterDate.Width = 80;
			// 
			// colCompareDate
			// 
			this.colCompareDate.Text = "Compare Date";
			this.colCompareDate.Width = 80;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRemove});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(165, 26);
			// 
			// mnuRemove
			// 
			this.mnuRemove.Image = ((System.Drawing.Image)(resources.GetObject("mnuRemove.Image")));
			this.mnuRemove.Name = "mnuRemove";
			this.mnuRemove.Size = new System.Drawing.Size(164, 22);
			this.mnuRemove.Text = "Remove from list";
			this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "check01.ico");
			this.imageList1.Images.SetKeyName(1, "no02.ico");
			this.imageList1.Images.SetKeyName(2, "x04.ico");
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Enabled = false;
			this.btnSave.Location = new System.Drawing.Point(339, 437);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 24;
			this.btnSave.Text = "Save...";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnAbout
			// 
			this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAbout.Location = new System.Drawing.Point(258, 437);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(75, 23);
			this.btnAbout.TabIndex = 23;
			this.btnAbout.Text = "About...";
			this.btnAbout.UseVisualStyleBackColor = true;
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// btnReconsile
			// 
			this.btnReconsile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReconsile.Enabled = false;
			this.btnReconsile.Location = new System.Drawing.Point(420, 437);
			this.btnReconsile.Name = "btnReconsile";
			this.btnReconsile.Size = new System.Drawing.Size(75, 23);
			this.btnReconsile.TabIndex = 25;
			this.btnReconsile.Text = "Reconcile";
			this.btnReconsile.UseVisualStyleBackColor = true;
			this.btnReconsile.Click += new System.EventHandler(this.btnReconsile_Click);
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(582, 437);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 23);
			this.btnExit.TabIndex = 27;
			this.btnExit.Text = "Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// chkSave
			// 
			this.chkSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkSave.AutoSize = true;
			this.chkSave.Location = new System.Drawing.Point(12, 441);
			this.chkSave.Name = "chkSave";
			this.chkSave.Size = new System.Drawing.Size(86, 17);
			this.chkSave.TabIndex = 21;
			this.chkSave.Text = "Save on Exit";
			this.chkSave.UseVisualStyleBackColor = true;
			// 
			// optEX
			// 
			this.optEX.AutoSize = true;
			this.optEX.Location = new System.Drawing.Point(268, 113);
			this.optEX.Name = "optEX";
			this.optEX.Size = new System.Drawing.Size(110, 17);
			this.optEX.TabIndex = 12;
			this.optEX.Text = "Exclude Extention";
			this.optEX.UseVisualStyleBackColor = true;
			// 
			// optIN
			// 
			this.optIN.AutoSize = true;
			this.optIN.Location = new System.Drawing.Point(268, 132);
			this.optIN.Name = "optIN";
			this.optIN.Size = new System.Drawing.Size(112, 17);
			this.optIN.TabIndex = 13;
			this.optIN.Text = "Include Extentions";
			this.optIN.UseVisualStyleBackColor = true;
			// 
			// txtEXT
			// 
			this.txtEXT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEXT.Location = new System.Drawing.Point(305, 150);
			this.txtEXT.Name = "txtEXT";
			this.txtEXT.Size = new System.Drawing.Size(315, 20);
			this.txtEXT.TabIndex = 14;
			// 
			// lblExample
			// 
			this.lblExample.AutoSize = true;
			this.lblExample.Location = new System.Drawing.Point(302, 172);
			this.lblExample.Name = "lblExample";
			this.lblExample.Size = new System.Drawing.Size(116, 13);
			this.lblExample.TabIndex = 21;
			this.lblExample.Text = "(Example:  txt;bmp;exe)";
			// 
			// btnBegin
			// 
			this.btnBegin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBegin.Enabled = false;
			this.btnBegin.Location = new System.Drawing.Point(501, 437);
			this.btnBegin.Name = "btnBegin";
			this.btnBegin.Size = new System.Drawing.Size(75, 23);
			this.btnBegin.TabIndex = 26;
			this.btnBegin.Text = "Begin";
			this.btnBegin.UseVisualStyleBackColor = true;
			this.btnBegin.Click += new System.EventHandler(this.btnBegin_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusMessage,
            this.statusStats});
			this.statusStrip1.Location = new System.Drawing.Point(0, 466);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(667, 22);
			this.statusStrip1.TabIndex = 27;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// statusMessage
			// 
			this.statusMessage.AutoSize = false;
			this.statusMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.statusMessage.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.statusMessage.Name = "statusMessage";
			this.statusMessage.Size = new System.Drawing.Size(200, 17);
			this.statusMessage.Text = "Ready";
			this.statusMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// statusStats
			// 
			this.statusStats.Name = "statusStats";
			this.statusStats.Size = new System.Drawing.Size(0, 17);
			this.statusStats.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnStop
			// 
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStop.Location = new System.Drawing.Point(501, 437);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(75, 23);
			this.btnStop.TabIndex = 26;
			this.btnStop.Text = "Stop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Visible = false;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnStopRecon
			// 
			this.btnStopRecon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStopRecon.Location = new System.Drawing.Point(420, 437);
			this.btnStopRecon.Name = "btnStopRecon";
			this.btnStopRecon.Size = new System.Drawing.Size(75, 23);
			this.btnStopRecon.TabIndex = 24;
			this.btnStopRecon.Text = "Stop";
			this.btnStopRecon.UseVisualStyleBackColor = true;
			this.btnStopRecon.Visible = false;
			this.btnStopRecon.Click += new System.EventHandler(this.btnStopRecon_Click);
			// 
			// btnRegister
			// 
			this.btnRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRegister.Location = new System.Drawing.Point(177, 437);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(75, 23);
			this.btnRegister.TabIndex = 22;
			this.btnRegister.Text = "Register...";
			this.btnRegister.UseVisualStyleBackColor = true;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// FC
			// 
			this.AcceptButton = this.btnBegin;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(667, 488);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.btnBegin);
			this.Controls.Add(this.lblExample);
			this.Controls.Add(this.txtEXT);
			this.Controls.Add(this.optIN);
			this.Controls.Add(this.optEX);
			this.Controls.Add(this.chkSave);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnReconsile);
			this.Controls.Add(this.btnAbout);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lvFC);
			this.Controls.Add(this.btnCompareDir);
			this.Controls.Add(this.btnMasterDir);
			this.Controls.Add(this.chkHide);
			this.Controls.Add(this.chkDate);
			this.Controls.Add(this.chkSize);
			this.Controls.Add(this.chkSubDir);
			this.Controls.Add(this.txtCompare);
			this.Controls.Add(this.txtMaster);
			this.Controls.Add(this.lblCompare);
			this.Controls.Add(this.lblMaster);
			this.Controls.Add(this.picCompare);
			this.Controls.Add(this.picMaster);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnStopRecon);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FC";
			this.Text = "File Compare";
			this.Load += new System.EventHandler(this.FC_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FC_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.picMaster)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCompare)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		
		#region Functions
		/// <summary>
		/// Save setting to configuration file
		/// </summary>
		private void SaveSettings()
		{
			// Errors while writing settings are swallowed, so closing the form is never blocked by
			// a settings failure.
			try
			{
				// Settings are written only when "Save on Exit" is ticked. Otherwise the
				// previously saved values stay as they were.
				if (chkSave.Checked)
				{
					Properties.Settings.Default.masterfolder = txtMaster.Text;
					Properties.Settings.Default.comparefolder = txtCompare.Text;
					Properties.Settings.Default.subdir = chkSubDir.Checked;
					Properties.Settings.Default.size = chkSize.Checked;
					Properties.Settings.Default.date = chkDate.Checked;
					Properties.Settings.Default.hide = chkHide.Checked;
                    // The include or exclude choice is stored as one flag, true meaning exclude.
                    if (optEX.Checked)
                    {Properties.Settings.Default.filterexclude = true;}
                    else
                    {Properties.Settings.Default.filterexclude = false;}
                    Properties.Settings.Default.ext = txtEXT.Text;
					Properties.Settings.Default.Save();
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Retrieve stting from configuration file
		/// </summary>
		private void LoadSettings()
		{
			// Any failure while reading settings leaves the controls at their designer defaults.
			try
			{
                txtMaster.Text = Properties.Settings.Default.masterfolder ;
                txtCompare.Text = Properties.Settings.Default.comparefolder ;
                chkSubDir.Checked = Properties.Settings.Default.subdir;
                chkSize.Checked = Properties.Settings.Default.size;
                chkDate.Checked = Properties.Settings.Default.date;
                chkHide.Checked = Properties.Settings.Default.hide;
                // One of the two radio buttons is always checked after loading, because a false
                // flag selects include mode.
                if (Properties.Settings.Default.filterexclude)
                { optEX.Checked = true; }
                else
                { optIN.Checked = true; }
                txtEXT.Text = Properties.Settings.Default.ext;
                // If any saved folder or extension text is non-empty, "Save on Exit" is ticked
                // again so the next close keeps saving.
                if (txtMaster.Text != "" || txtCompare.Text != "" || txtEXT.Text != "")
                { chkSave.Checked = true; }
			}
			catch
			{}
		}

		/// <summary>
		/// Collects the master files, then gives each one exactly one outcome: not found, match, or
		/// a size or date difference. Each outcome adds one to m_totalmatch or m_totaldiff, so
		/// their sum equals the number of files processed.
		/// </summary>
		private void Compare()
		{
            string[] master;
			string comparePath;
            ArrayList includearray = new ArrayList();
            SeachingOptions searchoption;
                                    
            // The extension list is split on semicolons, with empty pieces dropped. For example,
            // "txt;;bmp" gives two entries.
            string[] extCharacters = txtEXT.Text.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		    string masterPath = txtMaster.Text;
			string toPath = txtCompare.Text; 
			long srcSize = 0;
			long dstSize = 0;
			DateTime srcDate = DateTime.MinValue;
			DateTime dstDate = DateTime.MinValue;

			//Check if path ends with \
			if (!masterPath.EndsWith("\\")) masterPath += "\\";
			if (!toPath.EndsWith("\\")) toPath += "\\";

            // Option to search in all or only in current directory 
            if (chkSubDir.Checked)
                searchoption = SeachingOptions.AllFolders;
            else
                searchoption = SeachingOptions.TopFolderOnly;
             
            // A blank or whitespace-only filter lists every file, even when the include option is
            // selected.
            if (txtEXT.Text.Trim() == "") // No filter
            {
                master = io.GetFiles(masterPath, "*.*", searchoption);
                Application.DoEvents();
            }
            else
            {
                // Exclude mode lists every file once, then keeps only those whose extension
                // matches none of the entries.
                if (optEX.Checked)
                {
                    bool include = false;
                    master = io.GetFiles(masterPath, "*.*", searchoption);
                    Application.DoEvents();
                    foreach (string file in master)
                    {
                        if (m_stop) break;
                        foreach (string ext in extCharacters)
                        {
                            if (m_stop) break;
                            // Entries may be written as "txt" or "*.txt". Splitting on "." and
                            // taking the second piece when there is one turns "*.txt" into "txt".
                            // An entry like "tar.gz" becomes "gz", and any pieces after the second
                            // are ignored.
                            string[] ext2 = ext.Split(".".ToCharArray());
                            if (ext2.GetLength(0) > 1)
                            {
                                // Extensions are compared case-insensitively by upper-casing both
                                // sides, so "TXT" excludes "a.txt".
                                if (io.GetExtension(file).ToUpper() == "." + ext2[1].ToUpper()) include = true;
                            }
                            else
                            {
                                if (io.GetExtension(file).ToUpper() == "." + ext2[0].ToUpper()) include = true;
                            }
                        }
                        if (!include) includearray.Add(file);
                        // The flag must be reset for every file, or one excluded file would
                        // exclude every file after it.
                        include = false;
                    }
                    master = (string[])includearray.ToArray(typeof(string));
                }
                else
                {
                    // Include mode runs one search per extension and appends the results. Any part
                    // of the filter without "*." gets it prepended, so "bmp" is searched as
                    // "*.bmp".
                    foreach (string ext in extCharacters)
                    {
                        if (m_stop) break;
                        string newext = ext;
                        if (!newext.StartsWith("*.")) newext = "*."+ext;
                        master = io.GetFiles(masterPath, newext, searchoption);
                        Application.DoEvents();
                        foreach (string file in master)
                        {
                            if (m_stop) break;
                            includearray.Add(file);
                        }
                    }
                    master = (string[])includearray.ToArray(typeof(string));
                }
            }

            // If Stop was pressed during filtering, this counts only the files gathered so far,
            // and the loop below exits straight away.
            m_total = master.GetLength(0);
            foreach (string fullpath in master)
            {
                // Messages are pumped once per hundred processed files, including before the
                // first, so the Stop button stays responsive without paying for DoEvents on every
                // file.
                if ((m_totalmatch + m_totaldiff) % 100 == 0)
                    Application.DoEvents();
                if (m_stop)
                    break;
                // Mirrors the relative path onto the compare root. For example, with master
                // "C:\A\" and file "C:\A\x\f.txt", the compare path becomes "D:\B\x\f.txt" when
                // the compare root is "D:\B\".
                comparePath = toPath + fullpath.Substring(masterPath.Length);
                // The values are reset for each file so that a property left unchecked stays at
                // zero or MinValue, which AddItem shows as an empty cell.
                srcSize = 0;
                dstSize = 0;
                srcDate = DateTime.MinValue;
                dstDate = DateTime.MinValue;
                
                // A missing compare file always counts as a difference. Only its master size and
                // date are available to show.
                if (!io.FileExist(comparePath))
                {
                    if (chkSize.Checked) srcSize = io.GetFileSize(fullpath);
                    if (chkDate.Checked) srcDate = io.GetLastWriteTime(fullpath);

                    AddItem(2, "Not Found", comparePath, srcSize, dstSize, srcDate, dstDate);
                    m_totaldiff += 1;
                }
                else
                {
                    if (chkSize.Checked) { srcSize = io.GetFileSize(fullpath); dstSize = io.GetFileSize(comparePath); }
                    if (chkDate.Checked) { srcDate = io.GetLastWriteTime(fullpath); dstDate = io.GetLastWriteTime(comparePath); }

                    // With both checks on, the four branches cover every combination of equal and
                    // unequal size and date, so exactly one runs.
                    if (chkSize.Checked && chkDate.Checked)
                    {
                        if (srcSize == dstSize && srcDate == dstDate)
                        {
                            if (!chkHide.Checked) AddItem(0, "Match", comparePath, srcSize, dstSize, srcDate, dstDate);
                            m_totalmatch += 1;
                        }
                        else if (srcSize != dstSize && srcDate != dstDate)
                        {
                            AddItem(1, "Size & Date", comparePath, srcSize, dstSize, srcDate, dstDate);
                            m_totaldiff += 1;
                        }
                        else if (srcSize != dstSize)
                        {
                            AddItem(1, "Size", comparePath, srcSize, dstSize, srcDate, dstDate);
                            m_totaldiff += 1;
                        }
                        else if (srcDate != dstDate)
                        {
                            AddItem(1, "Date", comparePath, srcSize, dstSize, srcDate, dstDate);
                            m_totaldiff += 1;
                        }
                    }
                    else
                    {
                        // With neither check on, an existing compare file counts as a match.
                        if (!chkSize.Checked && !chkDate.Checked)
                        {
                            if (!chkHide.Checked) AddItem(0, "Match", comparePath, srcSize, dstSize, srcDate, dstDate);
                            m_totalmatch += 1;
                        }

                        // Only one of the size and date checks is on here, so only one of these
                        // two blocks runs.
                        if (chkSize.Checked)
                        {
                            if (srcSize == dstSize)
                            {
                                if (!chkHide.Checked) AddItem(0, "Match", comparePath, srcSize, dstSize, srcDate, dstDate);
                                m_totalmatch += 1;
                            }
                            else
                            {
                                AddItem(1, "Size", comparePath, srcSize, dstSize, srcDate, dstDate);
                                m_totaldiff += 1;
                            }
                        }

                        if (chkDate.Checked)
                        {
                            if (srcDate == dstDate)
                            {
                                if (!chkHide.Checked) AddItem(0, "Match", comparePath, srcSize, dstSize, srcDate, dstDate);
                                m_totalmatch += 1;
                            }
                            else
                            {
                                AddItem(1, "Date", comparePath, srcSize, dstSize, srcDate, dstDate);
                                m_totaldiff += 1;
                            }
                        }
                    }
                }
			}
            return;
		}

        /// <summary>
        /// Add item to current listview
        /// </summary>
        private void AddItem(int Icon, string result, string FileName, long MasterSize, long CompareSize, DateTime MasterDate, DateTime CompareDate)
        {
            // Every column starts as an empty string, so unset cells are blank rather than null
            // when saved or sorted.
            string[] arr = new string[7];
            arr[0] = "";
            arr[1] = "";
            arr[2] = "";
            arr[3] = "";
            arr[4] = "";
            arr[5] = "";
            arr[6] = "";

            arr[0] = result;
            // Column 1 holds the compare folder with a trailing backslash. Reconcile joins it
            // directly to the file name in column 2.
            arr[1] = io.GetFolderName(FileName);
            if (!arr[1].EndsWith("\\"))
                arr[1] += "\\";
            arr[2] = io.GetFileName(FileName);

            if (chkSize.Checked)
            {
                // Sizes are zero-padded to twelve digits with group separators so that text
                // sorting follows numeric order. For example, 1234 becomes "000,000,001,234". A
                // size of zero is left blank.
                if (MasterSize > 0) arr[3] = String.Format("{0:000,000,000,00#}", MasterSize);
                if (CompareSize > 0) arr[4] = String.Format("{0:000,000,000,00#}", CompareSize);
            }

            if (chkDate.Checked)
            {
                // The "s" format is the sortable ISO-style date and time, so text order follows
                // time order. MinValue, meaning not read, stays blank.
                if (MasterDate > DateTime.MinValue) arr[5] = String.Format("{0:s}", MasterDate);
                if (CompareDate > DateTime.MinValue) arr[6] = String.Format("{0:s}", CompareDate);
            }
			
            ListViewItem itm;
			itm = lvFC.Items.Add(new ListViewItem(arr));
            // The icon index selects from imageList1: 0 for match, 1 for a difference, 2 for not
            // found.
            itm.ImageIndex = Icon;
        }
        
        /// <summary>
        /// Copies the master file over the compare file for every listed row except "Match" rows.
        /// Rows the user removed from the list are not touched.
        /// </summary>
        private void Reconcile()
		{
			foreach (ListViewItem itm in lvFC.Items)
			{
                if (m_stop)
                    break;
				// The test relies on the exact result text written by AddItem.
				if (itm.SubItems[0].Text != "Match")
					{
						//Create folder, if the folder doesn't exist
						io.FolderCreate(itm.SubItems[1].Text);
						// The master path is rebuilt by replacing the compare-folder prefix of the
						// row with the master folder. For example, with compare "D:\B", row folder
						// "D:\B\sub\" and master "C:\A", the source is "C:\A\sub\f.txt" and the
						// target is "D:\B\sub\f.txt". The final argument passes true, which is the
						// overwrite choice.
						io.FileCopyEx(txtMaster.Text+itm.SubItems[1].Text.Substring(txtCompare.Text.Length)+itm.SubItems[2].Text, itm.SubItems[1].Text+itm.SubItems[2].Text, true);
						// Pumping messages after each copy is what lets the Stop Reconcile click
						// reach m_stop.
						Application.DoEvents();
					}
			}
		}
		#endregion

		#region Event Handlers
		private void FC_Load(object sender, EventArgs e)
		{
			AssemblyTitleAttribute atta = (AssemblyTitleAttribute) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
			// The window title is the assembly title followed by its full version string.
			this.Text = atta.Title +" "+ Assembly.GetExecutingAssembly().GetName().Version.ToString();
			LoadSettings();
            // The Register button is shown only while registration is not yet in place.
            btnRegister.Visible = !Common.Registration.IsRegistered();
        }

		private void FC_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs on every close path, including Exit, Escape and the window's close box.
			SaveSettings();
		}
		
		private void txtMaster_TextChanged(object sender, EventArgs e)
		{
            // Begin is enabled only when both folders are non-blank and their texts differ
            // exactly. The boxes are read-only, so this runs after a browse or when settings are
            // loaded.
            btnBegin.Enabled = txtMaster.Text.Trim().Length > 0 && txtCompare.Text.Trim().Length > 0 && txtMaster.Text != txtCompare.Text;
		}

		private void txtCompare_TextChanged(object sender, EventArgs e)
		{
            btnBegin.Enabled = txtMaster.Text.Trim().Length > 0 && txtCompare.Text.Trim().Length > 0 && txtMaster.Text != txtCompare.Text;
		}

		private void btnMasterDir_Click(object sender, EventArgs e)
		{
			// The same dialog serves both folders, so its description is set again before each
			// use.
			folderBrowserDialog1.ShowNewFolderButton = false;	
			folderBrowserDialog1.Description = "Select Master Folder...";
            DialogResult result = folderBrowserDialog1.ShowDialog();
			
			if (result == DialogResult.OK)
			{
				txtMaster.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		private void btnCompareDir_Click(object sender, EventArgs e)
		{
			folderBrowserDialog1.ShowNewFolderButton = false;	
			folderBrowserDialog1.Description = "Select Compare Folder...";
            DialogResult result = folderBrowserDialog1.ShowDialog();
			
			if (result == DialogResult.OK)
			{
				txtCompare.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		private void mnuRemove_Click(object sender, EventArgs e)
		{
            Cursor.Current = Cursors.WaitCursor;
			// Selected rows are removed from the highest index down, so each removal does not
			// shift the indices still waiting to be removed.
			for(int ix=lvFC.SelectedIndices.Count-1;ix>=0;ix--)
			 lvFC.Items.RemoveAt(lvFC.SelectedIndices[ix]);

			// The count is shown with group separators, for example "1,250 results". Save and
			// Reconcile are disabled once the list is empty.
			statusStrip1.Items[0].Text = String.Format("{0:#,0}",lvFC.Items.Count) + " results";
			btnSave.Enabled = lvFC.Items.Count > 0;
			btnReconsile.Enabled = lvFC.Items.Count > 0;
            Cursor.Current = Cursors.Default;
		}

		private void lvFC_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key behaves like the context menu's "Remove from list".
			if (e.KeyCode == Keys.Delete)
				mnuRemove_Click(this, new EventArgs());
		}

		private void lvFC_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Determine if clicked column is already the column that is being sorted.
			if ( e.Column == lvwColumnSorter.SortColumn )
			{
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending)
				{
					lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			lvFC.Sort();
			Cursor.Current = Cursors.Default;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			System.IO.StreamWriter file = null;
            string strError=null;           

			// Writes one line per row with the seven columns separated by tabs, in list order,
			// including any sort the user applied.
			saveFileDialog1.Filter = "Tab Delimited (*.txt)|*.txt";
			DialogResult result = saveFileDialog1.ShowDialog();
			
			if (result == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;

				try
				{
					file = System.IO.File.CreateText(saveFileDialog1.FileName);
					// AutoFlush pushes each line to disk as it is written, so a later failure
					// keeps the lines already written.
					file.AutoFlush = true;
					
					foreach (ListViewItem itm in lvFC.Items)
					{
						file.WriteLine(itm.SubItems[0].Text + "\t" + itm.SubItems[1].Text + "\t" 
							+ itm.SubItems[2].Text + "\t" + itm.SubItems[3].Text + "\t" 
							+ itm.SubItems[4].Text + "\t" + itm.SubItems[5].Text + "\t" 
							+ itm.SubItems[6].Text);
					}
					
					file.Close();
					Cursor.Current = Cursors.Default;
				}
				catch(Exception ex)
				{
					 strError = ex.Message;
				}
				finally
				{
					// Release the file when a write failed; that error is already in strError
					try { if (file != null) file.Close(); } catch {}
				}

				// The outcome is reported only after the file has been released.
				if (strError == null)
					MessageBox.Show("File saved.", "Finished",  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				else
					MessageBox.Show("Cannot save file, "+strError, "Error Saving", MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				Cursor.Current = Cursors.Default;
			}
		}

        private void btnRegister_Click(object sender, EventArgs e)
        {
            Common.Forms.Register fm = new Common.Forms.Register();
            fm.ShowDialog();
            // The Register button's visibility is checked again after the dialog closes, so a
            // completed registration hides it at once.
            btnRegister.Visible = !Common.Registration.IsRegistered();		
        }

		private void btnAbout_Click(object sender, EventArgs e)
		{
			Common.Forms.About fm = new Common.Forms.About();
			fm.ShowDialog();
		}

		private void btnReconsile_Click(object sender, EventArgs e)
		{
			string strError = null;
            // The flag is cleared before the confirmation so that an earlier Stop click cannot
            // cancel this run.
            m_stop = false;

			DialogResult result = MessageBox.Show("All files that don't match will be copied from the Master to Compare folders. This process can take time."+Environment.NewLine+Environment.NewLine+"Do you want to continue?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
                // Stop Reconcile takes the place of Reconcile, so Reconcile cannot be started
                // again while the copy loop is pumping messages.
                btnReconsile.Visible = false;
                btnStopRecon.Visible = true;
				Cursor.Current = Cursors.WaitCursor;
				DateTime datStart = DateTime.Now;
                statusStrip1.Items[0].Text = "Working...";
				statusStrip1.Items[1].Text = "";
                // Refresh paints the "Working..." status before the long loop starts.
                Refresh();

				try
				{
					Reconcile();
				}
				catch(Exception ex)
				{
					strError = ex.Message;
				}

				TimeSpan tstElapsed = DateTime.Now - datStart;
                statusStrip1.Items[0].Text = String.Format("{0:#,0}", lvFC.Items.Count) + " results";
                statusStrip1.Items[1].Text = "Elapsed time (sec) = " + String.Format("{0:#,0}", tstElapsed.TotalSeconds);
                // The flag is cleared so a Stop click that came late does not carry into the next
                // run.
                m_stop = false;
                btnReconsile.Visible = true;
                btnStopRecon.Visible = false;
				Cursor.Current = Cursors.Default;

				if (strError == null)
				{
					result = MessageBox.Show("Reconcile complete."+Environment.NewLine+Environment.NewLine+"Do you want to confirm?", "Finished", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.Yes)
					{
						// Confirming reruns the full comparison, which clears the list and
						// rebuilds it from the folders as they now stand.
						btnBegin_Click(this, new EventArgs());
					}
				}
				else
					MessageBox.Show("Cannot reconcile, "+strError, "Error Reconciling", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnBegin_Click(object sender, EventArgs e)
		{
            lvFC.Items.Clear();
            btnReconsile.Enabled = false;
            btnSave.Enabled = false;
			// The counters are reset here because Compare only adds to them.
			m_total = 0;
			m_totaldiff = 0;
			m_totalmatch = 0;
            m_stop = false;
     		string strError = null;
            // Begin is swapped for Stop so a second comparison cannot start while Compare pumps
            // messages.
            btnBegin.Visible = false;
            btnStop.Visible = true;
			Cursor.Current = Cursors.WaitCursor;
			DateTime datStart = DateTime.Now;
			statusStrip1.Items[0].Text = "Working...";
			statusStrip1.Items[1].Text = "";
			Refresh();
			
			// Any exception thrown inside Compare ends the run, and its message is shown. Rows
			// added before the failure stay in the list.
			try
			{
				Compare();
			}
			catch(Exception ex)
			{
				 strError = ex.Message;
			}
			
			TimeSpan tstElapsed = DateTime.Now - datStart;
			statusStrip1.Items[0].Text = String.Format("{0:#,0}",lvFC.Items.Count) + " results";
			statusStrip1.Items[1].Text = "Elapsed time (sec) = " + String.Format("{0:#,0}", tstElapsed.TotalSeconds);
			// Save and Reconcile become available only if the run produced at least one row. With
			// chkHide ticked, that means at least one file was not found or differed.
			btnSave.Enabled = lvFC.Items.Count > 0;
			btnReconsile.Enabled = lvFC.Items.Count > 0;
            m_stop = false;
            btnBegin.Visible = true;
            btnStop.Visible = false;
            Cursor.Current = Cursors.Default;

			if (strError == null)
			{
				MessageBox.Show("File compare complete."+Environment.NewLine+Environment.NewLine+"Total files = "+String.Format("{0:#,0}",m_total)+Environment.NewLine+"Matching files = "+ String.Format("{0:#,0}",m_totalmatch)+Environment.NewLine+"Different files = "+String.Format("{0:#,0}",m_totaldiff), "Finished",  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
				MessageBox.Show("Cannot compare, "+strError, "Error Comparing", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Compare reads this flag only at its polling points and at the next DoEvents, so
            // cancelling may take up to a hundred more files.
            m_stop = true;
        }

        private void btnStopRecon_Click(object sender, EventArgs e)
        {
            // Reconcile checks the flag before each row, so the copy already in progress still
            // finishes.
            m_stop = true;
        }
    
		private void btnExit_Click(object sender, EventArgs e)
		{
			// Close raises FormClosing, which saves the settings.
			Close();
		}
		#endregion
	}
}
