namespace D2Editor
{
    partial class Form1
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.OrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StepForwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StepBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.ClearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.AddToGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveFromGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MakePathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CutContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.OrderContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StepForwardContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StepBackContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ClAllContextToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.AddToGroupToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveFromGroupToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.MakePathContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditPathContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.labelEllip = new System.Windows.Forms.Label();
            this.labelTrian = new System.Windows.Forms.Label();
            this.labelRect = new System.Windows.Forms.Label();
            this.PrimPropertyGrid = new global::D2Editor.SpecPropertyGrid();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(880, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.fileToolStripMenuItem.Text = "Файл";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(115, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.exitToolStripMenuItem.Text = "Выход";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator6,
            this.OrderToolStripMenuItem,
            this.toolStripSeparator9,
            this.ClearAllToolStripMenuItem,
            this.toolStripSeparator3,
            this.AddToGroupToolStripMenuItem,
            this.RemoveFromGroupToolStripMenuItem,
            this.toolStripSeparator5,
            this.MakePathToolStripMenuItem,
            this.EditPathToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.editToolStripMenuItem.Text = "Правка";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
            this.cutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.cutToolStripMenuItem.Text = "Вырезать";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.copyToolStripMenuItem.Text = "Копировать";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.pasteToolStripMenuItem.Text = "Вставить";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(201, 6);
            // 
            // OrderToolStripMenuItem
            // 
            this.OrderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StepForwardToolStripMenuItem,
            this.StepBackToolStripMenuItem});
            this.OrderToolStripMenuItem.Name = "OrderToolStripMenuItem";
            this.OrderToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.OrderToolStripMenuItem.Text = "Порядок";
            // 
            // StepForwardToolStripMenuItem
            // 
            this.StepForwardToolStripMenuItem.Name = "StepForwardToolStripMenuItem";
            this.StepForwardToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.StepForwardToolStripMenuItem.Text = "Переместить вперед";
            this.StepForwardToolStripMenuItem.Click += new System.EventHandler(this.StepForwardToolStripMenuItem_Click);
            // 
            // StepBackToolStripMenuItem
            // 
            this.StepBackToolStripMenuItem.Name = "StepBackToolStripMenuItem";
            this.StepBackToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.StepBackToolStripMenuItem.Text = "Переместить назад";
            this.StepBackToolStripMenuItem.Click += new System.EventHandler(this.StepBackToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(201, 6);
            // 
            // ClearAllToolStripMenuItem
            // 
            this.ClearAllToolStripMenuItem.Name = "ClearAllToolStripMenuItem";
            this.ClearAllToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.ClearAllToolStripMenuItem.Text = "Удалить все";
            this.ClearAllToolStripMenuItem.Click += new System.EventHandler(this.ClearAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(201, 6);
            // 
            // AddToGroupToolStripMenuItem
            // 
            this.AddToGroupToolStripMenuItem.Name = "AddToGroupToolStripMenuItem";
            this.AddToGroupToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.AddToGroupToolStripMenuItem.Text = "Сгруппировать";
            this.AddToGroupToolStripMenuItem.Click += new System.EventHandler(this.AddToGroupToolStripMenuItem_Click);
            // 
            // RemoveFromGroupToolStripMenuItem
            // 
            this.RemoveFromGroupToolStripMenuItem.Name = "RemoveFromGroupToolStripMenuItem";
            this.RemoveFromGroupToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.RemoveFromGroupToolStripMenuItem.Text = "Разгруппировать";
            this.RemoveFromGroupToolStripMenuItem.Click += new System.EventHandler(this.RemoveFromGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(201, 6);
            // 
            // MakePathToolStripMenuItem
            // 
            this.MakePathToolStripMenuItem.Name = "MakePathToolStripMenuItem";
            this.MakePathToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.MakePathToolStripMenuItem.Text = "Показать объект";
            this.MakePathToolStripMenuItem.Click += new System.EventHandler(this.MakePathToolStripMenuItem_Click);
            // 
            // EditPathToolStripMenuItem
            // 
            this.EditPathToolStripMenuItem.Name = "EditPathToolStripMenuItem";
            this.EditPathToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.EditPathToolStripMenuItem.Text = "Редактировать объект";
            this.EditPathToolStripMenuItem.Click += new System.EventHandler(this.EditPathToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpShowToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.helpToolStripMenuItem.Text = "Справка";
            // 
            // helpShowToolStripMenuItem
            // 
            this.helpShowToolStripMenuItem.Name = "helpShowToolStripMenuItem";
            this.helpShowToolStripMenuItem.ShortcutKeyDisplayString = "F1";
            this.helpShowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpShowToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.helpShowToolStripMenuItem.Text = "Справка";
            this.helpShowToolStripMenuItem.Click += new System.EventHandler(this.helpShowToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.pasteToolStripButton,
            this.toolStripSeparator1,
            this.helpToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(880, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // cutToolStripButton
            // 
            this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripButton.Image")));
            this.cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripButton.Name = "cutToolStripButton";
            this.cutToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.cutToolStripButton.Text = "C&ut";
            this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripButton.Image")));
            this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.copyToolStripButton.Text = "&Copy";
            this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripButton
            // 
            this.pasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripButton.Image")));
            this.pasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripButton.Name = "pasteToolStripButton";
            this.pasteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.pasteToolStripButton.Text = "&Paste";
            this.pasteToolStripButton.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripButton.Image")));
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Text = "He&lp";
            this.helpToolStripButton.Click += new System.EventHandler(this.helpShowToolStripMenuItem_Click);
            //
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CutContextToolStripMenuItem,
            this.CopyContextToolStripMenuItem,
            this.PasteContextToolStripMenuItem,
            this.toolStripSeparator4,
            this.OrderContextToolStripMenuItem,
            this.toolStripSeparator7,
            this.ClAllContextToolStripMenuItem1,
            this.toolStripSeparator8,
            this.AddToGroupToolStripContextMenuItem,
            this.RemoveFromGroupToolStripContextMenuItem,
            this.toolStripSeparator10,
            this.MakePathContextToolStripMenuItem,
            this.EditPathContextToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(205, 226);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // CutContextToolStripMenuItem
            // 
            this.CutContextToolStripMenuItem.Name = "CutContextToolStripMenuItem";
            this.CutContextToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+X";
            this.CutContextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.CutContextToolStripMenuItem.Text = "Вырезать";
            this.CutContextToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // CopyContextToolStripMenuItem
            // 
            this.CopyContextToolStripMenuItem.Name = "CopyContextToolStripMenuItem";
            this.CopyContextToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.CopyContextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.CopyContextToolStripMenuItem.Text = "Копировать";
            this.CopyContextToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // PasteContextToolStripMenuItem
            // 
            this.PasteContextToolStripMenuItem.Name = "PasteContextToolStripMenuItem";
            this.PasteContextToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
            this.PasteContextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.PasteContextToolStripMenuItem.Text = "Вставить";
            this.PasteContextToolStripMenuItem.Click += new System.EventHandler(this.pasteContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(201, 6);
            // 
            // OrderContextToolStripMenuItem
            // 
            this.OrderContextToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StepForwardContextToolStripMenuItem,
            this.StepBackContextToolStripMenuItem});
            this.OrderContextToolStripMenuItem.Name = "OrderContextToolStripMenuItem";
            this.OrderContextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.OrderContextToolStripMenuItem.Text = "Порядок";
            // 
            // StepForwardContextToolStripMenuItem
            // 
            this.StepForwardContextToolStripMenuItem.Name = "StepForwardContextToolStripMenuItem";
            this.StepForwardContextToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.StepForwardContextToolStripMenuItem.Text = "Переместить вперед";
            this.StepForwardContextToolStripMenuItem.Click += new System.EventHandler(this.StepForwardToolStripMenuItem_Click);
            // 
            // StepBackContextToolStripMenuItem
            // 
            this.StepBackContextToolStripMenuItem.Name = "StepBackContextToolStripMenuItem";
            this.StepBackContextToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.StepBackContextToolStripMenuItem.Text = "Переместить назад";
            this.StepBackContextToolStripMenuItem.Click += new System.EventHandler(this.StepBackToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(201, 6);
            // 
            // ClAllContextToolStripMenuItem1
            // 
            this.ClAllContextToolStripMenuItem1.Name = "ClAllContextToolStripMenuItem1";
            this.ClAllContextToolStripMenuItem1.Size = new System.Drawing.Size(204, 22);
            this.ClAllContextToolStripMenuItem1.Text = "Удалить все";
            this.ClAllContextToolStripMenuItem1.Click += new System.EventHandler(this.ClearAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(201, 6);
            // 
            // AddToGroupToolStripContextMenuItem
            // 
            this.AddToGroupToolStripContextMenuItem.Name = "AddToGroupToolStripContextMenuItem";
            this.AddToGroupToolStripContextMenuItem.Size = new System.Drawing.Size(204, 22);
            this.AddToGroupToolStripContextMenuItem.Text = "Сгруппировать";
            this.AddToGroupToolStripContextMenuItem.Click += new System.EventHandler(this.AddToGroupToolStripMenuItem_Click);
            // 
            // RemoveFromGroupToolStripContextMenuItem
            // 
            this.RemoveFromGroupToolStripContextMenuItem.Name = "RemoveFromGroupToolStripContextMenuItem";
            this.RemoveFromGroupToolStripContextMenuItem.Size = new System.Drawing.Size(204, 22);
            this.RemoveFromGroupToolStripContextMenuItem.Text = "Разгруппировать";
            this.RemoveFromGroupToolStripContextMenuItem.Click += new System.EventHandler(this.RemoveFromGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(201, 6);
            // 
            // MakePathContextToolStripMenuItem
            // 
            this.MakePathContextToolStripMenuItem.Name = "MakePathContextToolStripMenuItem";
            this.MakePathContextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.MakePathContextToolStripMenuItem.Text = "Показать объект";
            this.MakePathContextToolStripMenuItem.Click += new System.EventHandler(this.MakePathToolStripMenuItem_Click);
            // 
            // EditPathContextToolStripMenuItem
            // 
            this.EditPathContextToolStripMenuItem.Name = "EditPathContextToolStripMenuItem";
            this.EditPathContextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.EditPathContextToolStripMenuItem.Text = "Редактировать объект";
            this.EditPathContextToolStripMenuItem.Click += new System.EventHandler(this.EditPathToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(880, 597);
            this.splitContainer1.SplitterDistance = 564;
            this.splitContainer1.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.AllowDrop = true;
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.AutoScrollMinSize = new System.Drawing.Size(1000, 700);
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainer2.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer2.Size = new System.Drawing.Size(880, 564);
            this.splitContainer2.SplitterDistance = 249;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer3.Panel1.Controls.Add(this.labelEllip);
            this.splitContainer3.Panel1.Controls.Add(this.labelTrian);
            this.splitContainer3.Panel1.Controls.Add(this.labelRect);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.PrimPropertyGrid);
            this.splitContainer3.Size = new System.Drawing.Size(249, 564);
            this.splitContainer3.SplitterDistance = 297;
            this.splitContainer3.TabIndex = 0;
            // 
            // labelEllip
            // 
            this.labelEllip.Image = global::D2Editor.Properties.Resources.Bitmap5;
            this.labelEllip.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelEllip.Location = new System.Drawing.Point(26, 153);
            this.labelEllip.Name = "labelEllip";
            this.labelEllip.Size = new System.Drawing.Size(50, 55);
            this.labelEllip.TabIndex = 2;
            this.labelEllip.Tag = "Ellip";
            this.labelEllip.Text = "         ";
            this.labelEllip.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.labelEllip, "Эллипс");
            this.labelEllip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelRect_MouseDown);
            // 
            // labelTrian
            // 
            this.labelTrian.Image = global::D2Editor.Properties.Resources.Bitmap1;
            this.labelTrian.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelTrian.Location = new System.Drawing.Point(26, 86);
            this.labelTrian.Name = "labelTrian";
            this.labelTrian.Size = new System.Drawing.Size(50, 54);
            this.labelTrian.TabIndex = 1;
            this.labelTrian.Tag = "Trian";
            this.labelTrian.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.labelTrian, "Треугольник");
            this.labelTrian.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelRect_MouseDown);
            // 
            // labelRect
            // 
            this.labelRect.Image = global::D2Editor.Properties.Resources.Bitmap2;
            this.labelRect.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelRect.Location = new System.Drawing.Point(26, 18);
            this.labelRect.Name = "labelRect";
            this.labelRect.Size = new System.Drawing.Size(50, 54);
            this.labelRect.TabIndex = 0;
            this.labelRect.Tag = "Rect";
            this.labelRect.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.labelRect, "Прямоугольник");
            this.labelRect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelRect_MouseDown);
            // 
            // PrimPropertyGrid
            // 
            this.PrimPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrimPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.PrimPropertyGrid.Name = "PrimPropertyGrid";
            this.PrimPropertyGrid.Size = new System.Drawing.Size(245, 259);
            this.PrimPropertyGrid.TabIndex = 0;
            this.PrimPropertyGrid.ToolbarVisible = false;
            this.PrimPropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.PrimPropertyGrid_SelectedGridItemChanged);
            this.PrimPropertyGrid.SelectedObjectsChanged += new System.EventHandler(this.PrimPropertyGrid_SelectedObjectsChanged);
            this.PrimPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PrimPropertyGrid_PropertyValueChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1000, 700);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragDrop);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragEnter);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(880, 646);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Редактор";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
