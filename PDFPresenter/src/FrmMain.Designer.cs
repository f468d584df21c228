namespace PDFPresenter {
    partial class FrmMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.pagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.favouritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletelastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magentaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yellowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blushToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.limeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.azureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lavenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.canaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideMirrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.captureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearstorageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minimiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showNormalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFavouriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blackoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.handDrawingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nudgedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wholePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTxtPageNum = new System.Windows.Forms.ToolStripTextBox();
            this.imlMainMenu = new System.Windows.Forms.ImageList(this.components);
            this.tsDrawingTools = new System.Windows.Forms.ToolStrip();
            this.tbSelect = new System.Windows.Forms.ToolStripButton();
            this.tbText = new System.Windows.Forms.ToolStripButton();
            this.tbFreeform = new System.Windows.Forms.ToolStripButton();
            this.tbRect = new System.Windows.Forms.ToolStripButton();
            this.tbEllipse = new System.Windows.Forms.ToolStripButton();
            this.tbArrowCallout = new System.Windows.Forms.ToolStripButton();
            this.tbLineCallout = new System.Windows.Forms.ToolStripButton();
            this.tbLeftBigArrow = new System.Windows.Forms.ToolStripButton();
            this.tbRightBigArrow = new System.Windows.Forms.ToolStripButton();
            this.tbHighlightRect = new System.Windows.Forms.ToolStripButton();
            this.tbChisel = new System.Windows.Forms.ToolStripButton();
            this.tbStripTease = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pnlWorkArea = new System.Windows.Forms.Panel();
            this.glassLayer = new PDFPresenter.GlassLayer();
            this.pageFavList = new PDFPresenter.PageFavList();
            this.mainMenu.SuspendLayout();
            this.tsDrawingTools.SuspendLayout();
            this.pnlWorkArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.ImageScalingSize = new System.Drawing.Size(64, 64);
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pagesToolStripMenuItem,
            this.favouritesToolStripMenuItem,
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.colourToolStripMenuItem,
            this.highlightToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.quitToolStripMenuItem,
            this.minimiseToolStripMenuItem,
            this.showNormalToolStripMenuItem,
            this.addFavouriteToolStripMenuItem,
            this.blackoutToolStripMenuItem,
            this.handDrawingToolStripMenuItem,
            this.nudgedToolStripMenuItem,
            this.tsTxtPageNum});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.mainMenu.Size = new System.Drawing.Size(984, 78);
            this.mainMenu.Stretch = false;
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";
            // 
            // pagesToolStripMenuItem
            // 
            this.pagesToolStripMenuItem.Name = "pagesToolStripMenuItem";
            this.pagesToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.pagesToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.pagesToolStripMenuItem.Size = new System.Drawing.Size(50, 76);
            this.pagesToolStripMenuItem.Text = "Pages";
            this.pagesToolStripMenuItem.Click += new System.EventHandler(this.PagesToolStripMenuItem_Click);
            // 
            // favouritesToolStripMenuItem
            // 
            this.favouritesToolStripMenuItem.Name = "favouritesToolStripMenuItem";
            this.favouritesToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.favouritesToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.favouritesToolStripMenuItem.Size = new System.Drawing.Size(66, 76);
            this.favouritesToolStripMenuItem.Text = "Favorites";
            this.favouritesToolStripMenuItem.Click += new System.EventHandler(this.FavouritesToolStripMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.fileToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 76);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.openToolStripMenuItem.Text = "&Open ...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteAllToolStripMenuItem,
            this.deletelastToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.editToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 76);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // deleteAllToolStripMenuItem
            // 
            this.deleteAllToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            this.deleteAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)));
            this.deleteAllToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.deleteAllToolStripMenuItem.Text = "&Delete all";
            this.deleteAllToolStripMenuItem.Click += new System.EventHandler(this.DeleteAllToolStripMenuItem_Click);
            // 
            // deletelastToolStripMenuItem
            // 
            this.deletelastToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deletelastToolStripMenuItem.Name = "deletelastToolStripMenuItem";
            this.deletelastToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.deletelastToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.deletelastToolStripMenuItem.Text = "Delete &last";
            this.deletelastToolStripMenuItem.Click += new System.EventHandler(this.DeleteLastToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.redoToolStripMenuItem.Text = "&Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.RedoToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
            // 
            // colourToolStripMenuItem
            // 
            this.colourToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.redToolStripMenuItem,
            this.greenToolStripMenuItem,
            this.blueToolStripMenuItem,
            this.magentaToolStripMenuItem,
            this.yellowToolStripMenuItem,
            this.blackToolStripMenuItem});
            this.colourToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuRed;
            this.colourToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.colourToolStripMenuItem.Name = "colourToolStripMenuItem";
            this.colourToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.colourToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.colourToolStripMenuItem.Size = new System.Drawing.Size(112, 76);
            this.colourToolStripMenuItem.Text = "&Color";
            // 
            // redToolStripMenuItem
            // 
            this.redToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuRed;
            this.redToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.redToolStripMenuItem.Name = "redToolStripMenuItem";
            this.redToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.redToolStripMenuItem.Text = "&Red";
            this.redToolStripMenuItem.Click += new System.EventHandler(this.ColourToolStripMenuItem_Click);
            // 
            // greenToolStripMenuItem
            // 
            this.greenToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuGreen;
            this.greenToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.greenToolStripMenuItem.Name = "greenToolStripMenuItem";
            this.greenToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.greenToolStripMenuItem.Text = "&Green";
            this.greenToolStripMenuItem.Click += new System.EventHandler(this.ColourToolStripMenuItem_Click);
            // 
            // blueToolStripMenuItem
            // 
            this.blueToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuBlue;
            this.blueToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.blueToolStripMenuItem.Name = "blueToolStripMenuItem";
            this.blueToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.blueToolStripMenuItem.Text = "&Blue";
            this.blueToolStripMenuItem.Click += new System.EventHandler(this.ColourToolStripMenuItem_Click);
            // 
            // magentaToolStripMenuItem
            // 
            this.magentaToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuMagenta;
            this.magentaToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.magentaToolStripMenuItem.Name = "magentaToolStripMenuItem";
            this.magentaToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.magentaToolStripMenuItem.Text = "&Magenta";
            this.magentaToolStripMenuItem.Click += new System.EventHandler(this.ColourToolStripMenuItem_Click);
            // 
            // yellowToolStripMenuItem
            // 
            this.yellowToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuYellow;
            this.yellowToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.yellowToolStripMenuItem.Name = "yellowToolStripMenuItem";
            this.yellowToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.yellowToolStripMenuItem.Text = "&Yellow";
            this.yellowToolStripMenuItem.Click += new System.EventHandler(this.ColourToolStripMenuItem_Click);
            // 
            // blackToolStripMenuItem
            // 
            this.blackToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuBlack;
            this.blackToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.blackToolStripMenuItem.Name = "blackToolStripMenuItem";
            this.blackToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.blackToolStripMenuItem.Text = "Blac&k";
            this.blackToolStripMenuItem.Click += new System.EventHandler(this.ColourToolStripMenuItem_Click);
            // 
            // highlightToolStripMenuItem
            // 
            this.highlightToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blushToolStripMenuItem,
            this.limeToolStripMenuItem,
            this.azureToolStripMenuItem,
            this.lavenderToolStripMenuItem,
            this.canaryToolStripMenuItem,
            this.greyToolStripMenuItem});
            this.highlightToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuCanary;
            this.highlightToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.highlightToolStripMenuItem.Name = "highlightToolStripMenuItem";
            this.highlightToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.highlightToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.highlightToolStripMenuItem.Size = new System.Drawing.Size(133, 76);
            this.highlightToolStripMenuItem.Text = "&Highlight";
            // 
            // blushToolStripMenuItem
            // 
            this.blushToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuPink;
            this.blushToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.blushToolStripMenuItem.Name = "blushToolStripMenuItem";
            this.blushToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.blushToolStripMenuItem.Text = "&Pink";
            this.blushToolStripMenuItem.Click += new System.EventHandler(this.HighlightToolStripMenuItem_Click);
            // 
            // limeToolStripMenuItem
            // 
            this.limeToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuLime;
            this.limeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.limeToolStripMenuItem.Name = "limeToolStripMenuItem";
            this.limeToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.limeToolStripMenuItem.Text = "&Lime";
            this.limeToolStripMenuItem.Click += new System.EventHandler(this.HighlightToolStripMenuItem_Click);
            // 
            // azureToolStripMenuItem
            // 
            this.azureToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuAzure;
            this.azureToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.azureToolStripMenuItem.Name = "azureToolStripMenuItem";
            this.azureToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.azureToolStripMenuItem.Text = "&Azure";
            this.azureToolStripMenuItem.Click += new System.EventHandler(this.HighlightToolStripMenuItem_Click);
            // 
            // lavenderToolStripMenuItem
            // 
            this.lavenderToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuLavender;
            this.lavenderToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.lavenderToolStripMenuItem.Name = "lavenderToolStripMenuItem";
            this.lavenderToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.lavenderToolStripMenuItem.Text = "La&vender";
            this.lavenderToolStripMenuItem.Click += new System.EventHandler(this.HighlightToolStripMenuItem_Click);
            // 
            // canaryToolStripMenuItem
            // 
            this.canaryToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuCanary;
            this.canaryToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.canaryToolStripMenuItem.Name = "canaryToolStripMenuItem";
            this.canaryToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.canaryToolStripMenuItem.Text = "&Canary";
            this.canaryToolStripMenuItem.Click += new System.EventHandler(this.HighlightToolStripMenuItem_Click);
            // 
            // greyToolStripMenuItem
            // 
            this.greyToolStripMenuItem.Image = global::PDFPresenter.Properties.Resources.MnuGrey;
            this.greyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.greyToolStripMenuItem.Name = "greyToolStripMenuItem";
            this.greyToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.greyToolStripMenuItem.Text = "&Grey";
            this.greyToolStripMenuItem.Click += new System.EventHandler(this.HighlightToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.timerToolStripMenuItem,
            this.hideMirrorToolStripMenuItem,
            this.captureToolStripMenuItem,
            this.clearstorageToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolsToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 76);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // timerToolStripMenuItem
            // 
            this.timerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.timerToolStripMenuItem.Name = "timerToolStripMenuItem";
            this.timerToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.timerToolStripMenuItem.Text = "&Timer ...";
            this.timerToolStripMenuItem.Click += new System.EventHandler(this.TimerToolStripMenuItem_Click);
            // 
            // hideMirrorToolStripMenuItem
            // 
            this.hideMirrorToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.hideMirrorToolStripMenuItem.Name = "hideMirrorToolStripMenuItem";
            this.hideMirrorToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.hideMirrorToolStripMenuItem.Text = "&Hide mirror";
            this.hideMirrorToolStripMenuItem.Click += new System.EventHandler(this.HideMirrorToolStripMenuItem_Click);
            // 
            // captureToolStripMenuItem
            // 
            this.captureToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.captureToolStripMenuItem.Name = "captureToolStripMenuItem";
            this.captureToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.captureToolStripMenuItem.Text = "&Capture";
            this.captureToolStripMenuItem.Click += new System.EventHandler(this.CaptureToolStripMenuItem_Click);
            // 
            // clearstorageToolStripMenuItem
            // 
            this.clearstorageToolStripMenuItem.Name = "clearstorageToolStripMenuItem";
            this.clearstorageToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.clearstorageToolStripMenuItem.Text = "Clear &storage";
            this.clearstorageToolStripMenuItem.Click += new System.EventHandler(this.ClearStorageToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.aboutToolStripMenuItem.Text = "About ...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.quitToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.quitToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(12, 76);
            this.quitToolStripMenuItem.Text = "&Quit";
            this.quitToolStripMenuItem.Visible = false;
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.QuitToolStripMenuItem_Click);
            // 
            // minimiseToolStripMenuItem
            // 
            this.minimiseToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.minimiseToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.minimiseToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.minimiseToolStripMenuItem.Name = "minimiseToolStripMenuItem";
            this.minimiseToolStripMenuItem.Size = new System.Drawing.Size(12, 76);
            this.minimiseToolStripMenuItem.Text = "&Minimise";
            this.minimiseToolStripMenuItem.Visible = false;
            this.minimiseToolStripMenuItem.Click += new System.EventHandler(this.MinimiseToolStripMenuItem_Click);
            // 
            // showNormalToolStripMenuItem
            // 
            this.showNormalToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.showNormalToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showNormalToolStripMenuItem.Name = "showNormalToolStripMenuItem";
            this.showNormalToolStripMenuItem.Size = new System.Drawing.Size(12, 76);
            this.showNormalToolStripMenuItem.Text = "ShowNormal";
            this.showNormalToolStripMenuItem.Visible = false;
            this.showNormalToolStripMenuItem.Click += new System.EventHandler(this.ShowNormalToolStripMenuItem_Click);
            // 
            // addFavouriteToolStripMenuItem
            // 
            this.addFavouriteToolStripMenuItem.Name = "addFavouriteToolStripMenuItem";
            this.addFavouriteToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.addFavouriteToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.addFavouriteToolStripMenuItem.Size = new System.Drawing.Size(91, 76);
            this.addFavouriteToolStripMenuItem.Text = "Add fa&vourite";
            this.addFavouriteToolStripMenuItem.Click += new System.EventHandler(this.AddFavouriteToolStripMenuItem_Click);
            // 
            // blackoutToolStripMenuItem
            // 
            this.blackoutToolStripMenuItem.Name = "blackoutToolStripMenuItem";
            this.blackoutToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.blackoutToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.blackoutToolStripMenuItem.Size = new System.Drawing.Size(47, 76);
            this.blackoutToolStripMenuItem.Text = "&Black";
            this.blackoutToolStripMenuItem.Click += new System.EventHandler(this.BlackoutToolStripMenuItem_Click);
            // 
            // handDrawingToolStripMenuItem
            // 
            this.handDrawingToolStripMenuItem.Name = "handDrawingToolStripMenuItem";
            this.handDrawingToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.handDrawingToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.handDrawingToolStripMenuItem.Size = new System.Drawing.Size(63, 76);
            this.handDrawingToolStripMenuItem.Text = "Drawing";
            this.handDrawingToolStripMenuItem.Click += new System.EventHandler(this.HandDrawingToolStripMenuItem_Click);
            // 
            // nudgedToolStripMenuItem
            // 
            this.nudgedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.topToolStripMenuItem,
            this.bottomToolStripMenuItem,
            this.wholePageToolStripMenuItem});
            this.nudgedToolStripMenuItem.Name = "nudgedToolStripMenuItem";
            this.nudgedToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.nudgedToolStripMenuItem.Padding = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.nudgedToolStripMenuItem.Size = new System.Drawing.Size(62, 76);
            this.nudgedToolStripMenuItem.Text = "&Nudged";
            // 
            // topToolStripMenuItem
            // 
            this.topToolStripMenuItem.Name = "topToolStripMenuItem";
            this.topToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.topToolStripMenuItem.Text = "&Top";
            this.topToolStripMenuItem.Click += new System.EventHandler(this.TopToolStripMenuItem_Click);
            // 
            // bottomToolStripMenuItem
            // 
            this.bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
            this.bottomToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.bottomToolStripMenuItem.Text = "&Bottom";
            this.bottomToolStripMenuItem.Click += new System.EventHandler(this.BottomToolStripMenuItem_Click);
            // 
            // wholePageToolStripMenuItem
            // 
            this.wholePageToolStripMenuItem.Name = "wholePageToolStripMenuItem";
            this.wholePageToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.wholePageToolStripMenuItem.Text = "&Whole page";
            this.wholePageToolStripMenuItem.Click += new System.EventHandler(this.WholePageToolStripMenuItem_Click);
            // 
            // tsTxtPageNum
            // 
            this.tsTxtPageNum.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsTxtPageNum.BackColor = System.Drawing.SystemColors.Control;
            this.tsTxtPageNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tsTxtPageNum.CausesValidation = false;
            this.tsTxtPageNum.Enabled = false;
            this.tsTxtPageNum.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsTxtPageNum.Margin = new System.Windows.Forms.Padding(0, 0, 16, 0);
            this.tsTxtPageNum.Name = "tsTxtPageNum";
            this.tsTxtPageNum.ReadOnly = true;
            this.tsTxtPageNum.Size = new System.Drawing.Size(200, 76);
            this.tsTxtPageNum.Text = "Page";
            this.tsTxtPageNum.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tsTxtPageNum.Visible = false;
            // 
            // imlMainMenu
            // 
            this.imlMainMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMainMenu.ImageStream")));
            this.imlMainMenu.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.imlMainMenu.Images.SetKeyName(0, "MnuFile.bmp");
            // 
            // tsDrawingTools
            // 
            this.tsDrawingTools.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsDrawingTools.ImageScalingSize = new System.Drawing.Size(64, 64);
            this.tsDrawingTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbSelect,
            this.tbText,
            this.tbFreeform,
            this.tbRect,
            this.tbEllipse,
            this.tbArrowCallout,
            this.tbLineCallout,
            this.tbLeftBigArrow,
            this.tbRightBigArrow,
            this.tbHighlightRect,
            this.tbChisel,
            this.tbStripTease});
            this.tsDrawingTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsDrawingTools.Location = new System.Drawing.Point(914, 0);
            this.tsDrawingTools.Name = "tsDrawingTools";
            this.tsDrawingTools.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.tsDrawingTools.Size = new System.Drawing.Size(70, 607);
            this.tsDrawingTools.TabIndex = 1;
            this.tsDrawingTools.Text = "toolStrip1";
            this.tsDrawingTools.Click += new System.EventHandler(this.TsDrawingTools_Click);
            // 
            // tbSelect
            // 
            this.tbSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSelect.Image = ((System.Drawing.Image)(resources.GetObject("tbSelect.Image")));
            this.tbSelect.Margin = new System.Windows.Forms.Padding(0);
            this.tbSelect.Name = "tbSelect";
            this.tbSelect.Size = new System.Drawing.Size(65, 68);
            this.tbSelect.ToolTipText = "Marquee select tool for clipboard, deletes and moves";
            this.tbSelect.Click += new System.EventHandler(this.TbSelect_Click);
            // 
            // tbText
            // 
            this.tbText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbText.Image = ((System.Drawing.Image)(resources.GetObject("tbText.Image")));
            this.tbText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbText.Margin = new System.Windows.Forms.Padding(0);
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(65, 68);
            this.tbText.ToolTipText = "Text input tool";
            this.tbText.Click += new System.EventHandler(this.TbText_Click);
            // 
            // tbFreeform
            // 
            this.tbFreeform.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbFreeform.Image = ((System.Drawing.Image)(resources.GetObject("tbFreeform.Image")));
            this.tbFreeform.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbFreeform.Margin = new System.Windows.Forms.Padding(0);
            this.tbFreeform.Name = "tbFreeform";
            this.tbFreeform.Size = new System.Drawing.Size(65, 68);
            this.tbFreeform.ToolTipText = "Freeform drawing tool";
            this.tbFreeform.Click += new System.EventHandler(this.TbFreeform_Click);
            // 
            // tbRect
            // 
            this.tbRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRect.Image = ((System.Drawing.Image)(resources.GetObject("tbRect.Image")));
            this.tbRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRect.Margin = new System.Windows.Forms.Padding(0);
            this.tbRect.Name = "tbRect";
            this.tbRect.Size = new System.Drawing.Size(65, 68);
            this.tbRect.ToolTipText = "Rectangle with optional text";
            this.tbRect.Click += new System.EventHandler(this.TbRect_Click);
            // 
            // tbEllipse
            // 
            this.tbEllipse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbEllipse.Image = ((System.Drawing.Image)(resources.GetObject("tbEllipse.Image")));
            this.tbEllipse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbEllipse.Margin = new System.Windows.Forms.Padding(0);
            this.tbEllipse.Name = "tbEllipse";
            this.tbEllipse.Size = new System.Drawing.Size(65, 68);
            this.tbEllipse.ToolTipText = "Ellipse/circle with optional text";
            this.tbEllipse.Click += new System.EventHandler(this.TbEllipse_Click);
            // 
            // tbArrowCallout
            // 
            this.tbArrowCallout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbArrowCallout.Image = ((System.Drawing.Image)(resources.GetObject("tbArrowCallout.Image")));
            this.tbArrowCallout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbArrowCallout.Margin = new System.Windows.Forms.Padding(0);
            this.tbArrowCallout.Name = "tbArrowCallout";
            this.tbArrowCallout.Size = new System.Drawing.Size(65, 68);
            this.tbArrowCallout.ToolTipText = "Arrow with optional callout box";
            this.tbArrowCallout.Click += new System.EventHandler(this.TbArrowCallout_Click);
            // 
            // tbLineCallout
            // 
            this.tbLineCallout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLineCallout.Image = ((System.Drawing.Image)(resources.GetObject("tbLineCallout.Image")));
            this.tbLineCallout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbLineCallout.Margin = new System.Windows.Forms.Padding(0);
            this.tbLineCallout.Name = "tbLineCallout";
            this.tbLineCallout.Size = new System.Drawing.Size(65, 68);
            this.tbLineCallout.ToolTipText = "Line with optional callout box";
            this.tbLineCallout.Click += new System.EventHandler(this.TbLineCallout_Click);
            // 
            // tbLeftBigArrow
            // 
            this.tbLeftBigArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLeftBigArrow.Image = ((System.Drawing.Image)(resources.GetObject("tbLeftBigArrow.Image")));
            this.tbLeftBigArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbLeftBigArrow.Margin = new System.Windows.Forms.Padding(0);
            this.tbLeftBigArrow.Name = "tbLeftBigArrow";
            this.tbLeftBigArrow.Size = new System.Drawing.Size(65, 68);
            this.tbLeftBigArrow.ToolTipText = "Left pointing temporary arrow";
            this.tbLeftBigArrow.Click += new System.EventHandler(this.TbLeftBigArrow_Click);
            // 
            // tbRightBigArrow
            // 
            this.tbRightBigArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRightBigArrow.Image = ((System.Drawing.Image)(resources.GetObject("tbRightBigArrow.Image")));
            this.tbRightBigArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRightBigArrow.Margin = new System.Windows.Forms.Padding(0);
            this.tbRightBigArrow.Name = "tbRightBigArrow";
            this.tbRightBigArrow.Size = new System.Drawing.Size(64, 68);
            this.tbRightBigArrow.ToolTipText = "Right-pointing temporary arrow";
            this.tbRightBigArrow.Click += new System.EventHandler(this.TbRightBigArrow_Click);
            // 
            // tbHighlightRect
            // 
            this.tbHighlightRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbHighlightRect.Margin = new System.Windows.Forms.Padding(0);
            this.tbHighlightRect.Name = "tbHighlightRect";
            this.tbHighlightRect.Size = new System.Drawing.Size(64, 4);
            this.tbHighlightRect.ToolTipText = "Rectangle highlighter";
            this.tbHighlightRect.Click += new System.EventHandler(this.TbHighlightRect_Click);
            // 
            // tbChisel
            // 
            this.tbChisel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChisel.Margin = new System.Windows.Forms.Padding(0);
            this.tbChisel.Name = "tbChisel";
            this.tbChisel.Size = new System.Drawing.Size(64, 4);
            this.tbChisel.ToolTipText = "Freeform highlighter";
            this.tbChisel.Click += new System.EventHandler(this.TbChisel_Click);
            // 
            // tbStripTease
            // 
            this.tbStripTease.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbStripTease.Image = ((System.Drawing.Image)(resources.GetObject("tbStripTease.Image")));
            this.tbStripTease.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbStripTease.Margin = new System.Windows.Forms.Padding(0);
            this.tbStripTease.Name = "tbStripTease";
            this.tbStripTease.Size = new System.Drawing.Size(64, 68);
            this.tbStripTease.ToolTipText = "Successive reveal tool";
            this.tbStripTease.Click += new System.EventHandler(this.TbStripTease_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "pdf";
            this.openFileDialog.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
            this.openFileDialog.FilterIndex = 0;
            this.openFileDialog.Title = "Open PDF file to be presented";
            // 
            // pnlWorkArea
            // 
            this.pnlWorkArea.Controls.Add(this.glassLayer);
            this.pnlWorkArea.Controls.Add(this.tsDrawingTools);
            this.pnlWorkArea.Controls.Add(this.pageFavList);
            this.pnlWorkArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWorkArea.Location = new System.Drawing.Point(0, 78);
            this.pnlWorkArea.Name = "pnlWorkArea";
            this.pnlWorkArea.Size = new System.Drawing.Size(984, 607);
            this.pnlWorkArea.TabIndex = 4;
            // 
            // glassLayer
            // 
            this.glassLayer.BackColor = System.Drawing.Color.Black;
            this.glassLayer.CurrBrushColour = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.glassLayer.CurrentPage = null;
            this.glassLayer.CurrPenColour = System.Drawing.Color.Red;
            this.glassLayer.CurrToolType = PDFPresenter.ToolType.TTFreeForm;
            this.glassLayer.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.glassLayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glassLayer.HandDrawnTakeHomeFolder = null;
            this.glassLayer.Location = new System.Drawing.Point(240, 0);
            this.glassLayer.MirrorForm = null;
            this.glassLayer.Name = "glassLayer";
            this.glassLayer.SelectedScreen = null;
            this.glassLayer.ShownPart = PDFPresenter.ImagePart.Whole;
            this.glassLayer.Size = new System.Drawing.Size(674, 607);
            this.glassLayer.TabIndex = 3;
            this.glassLayer.Resize += new System.EventHandler(this.GlassLayer_Resize);
            // 
            // pageFavList
            // 
            this.pageFavList.Dock = System.Windows.Forms.DockStyle.Left;
            this.pageFavList.ImagePaths = ((System.Collections.Generic.List<string>)(resources.GetObject("pageFavList.ImagePaths")));
            this.pageFavList.Location = new System.Drawing.Point(0, 0);
            this.pageFavList.Name = "pageFavList";
            this.pageFavList.SelectedFavourite = null;
            this.pageFavList.SelectedImagePath = null;
            this.pageFavList.Size = new System.Drawing.Size(240, 607);
            this.pageFavList.Store = null;
            this.pageFavList.TabIndex = 2;
            this.pageFavList.Visible = false;
            this.pageFavList.PageChanged += new System.EventHandler(this.PageFavList_PageChanged);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(984, 685);
            this.Controls.Add(this.pnlWorkArea);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(998, 718);
            this.Name = "FrmMain";
            this.Text = "PDF Projector";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.tsDrawingTools.ResumeLayout(false);
            this.tsDrawingTools.PerformLayout();
            this.pnlWorkArea.ResumeLayout(false);
            this.pnlWorkArea.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletelastToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem colourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem magentaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yellowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blushToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem limeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem azureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lavenderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem canaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideMirrorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem captureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minimiseToolStripMenuItem;
        private System.Windows.Forms.ImageList imlMainMenu;
        private System.Windows.Forms.ToolStrip tsDrawingTools;
        private System.Windows.Forms.ToolStripButton tbSelect;
        private System.Windows.Forms.ToolStripButton tbText;
        private System.Windows.Forms.ToolStripButton tbFreeform;
        private System.Windows.Forms.ToolStripButton tbRect;
        private System.Windows.Forms.ToolStripButton tbEllipse;
        private System.Windows.Forms.ToolStripButton tbArrowCallout;
        private System.Windows.Forms.ToolStripButton tbLineCallout;
        private System.Windows.Forms.ToolStripButton tbLeftBigArrow;
        private System.Windows.Forms.ToolStripButton tbRightBigArrow;
        private System.Windows.Forms.ToolStripButton tbHighlightRect;
        private System.Windows.Forms.ToolStripButton tbChisel;
        private System.Windows.Forms.ToolStripButton tbStripTease;
        private System.Windows.Forms.ToolStripMenuItem showNormalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem addFavouriteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem handDrawingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nudgedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem favouritesToolStripMenuItem;
        private PageFavList pageFavList;
        private GlassLayer glassLayer;
        private System.Windows.Forms.ToolStripMenuItem topToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bottomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wholePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearstorageToolStripMenuItem;
        private System.Windows.Forms.Panel pnlWorkArea;
        private System.Windows.Forms.ToolStripTextBox tsTxtPageNum;
    }
}
