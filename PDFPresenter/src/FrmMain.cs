using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PDFPresenter {
  /// <summary>
  /// The main form for the file viewer / annotator
  /// </summary>
  public partial class FrmMain : Form {

    /// <summary>
    /// Unicode characters for the main menu item images
    /// </summary>
    private readonly char[] MenuCharacters = new char[] {
        '\uF12B', // MnuFile
        '\uF000', // MnuOpen
        '\uE70F', // MnuEdit
        '\uE74D', // MnuDelete
        '\uE75C', // MnuDeletePrev
        '\uE7A6', // MnuRedo
        '\uE8C6', // MnuCut
        '\uE8C8', // MnuCopy
        '\uE77F',  // MnuPaste
        '\uE713',  // MnuTools
        '\uEC7A', // not assigned to a menu item
        '\uF182', // MnuTimer
        '\uEA14', // MnuHideMirror
        '\uE722', // MnuCapture
        '\uE73F', // MnuShowNormal
        '\uE734', // MnuAddFavourite
        '\uE727', // MnuBlackout
        '\uE737', // MnuHandDrawing
        '\uE78B', // MnuNudged
        '\uF141', // MnuMinimise
        '\uF13D', // MnuQuit
        '\uE7C4', // MnuPages
        '\uE735', // MnuFavourites
        '\uE74A', // MnuTop
        '\uE74B', // MnuBottom
        '\uE799', // MnuWholePage
    };

    /// <summary>
    /// Unicode characters for the drawing tool item images
    /// </summary>
    private readonly char[] DrawingToolCharacters = new char[] {
        '\uE8B0', // TTSelect
        '\uE8D2', // TTText
        '\uF128', // TTFreeForm
        '\uE71A', // TTRect
        '\uF138', // TTEllipse
        '\uE7EA', // TTArrowCallOut
        '\uE738', // TTLineOrCallOut
        '\uEDD9', // TTBigArrow
        '\uEDDA', // TTRevBigArrow
        '\uE82A', // TTHighLight
        '\uE82A', // TTChisel
        '\uE745', // TTStripTease
        };

    /// <summary>
    /// A string representing the title; displayed in the non-maximised state
    /// </summary>
    string titleText;

    /// <summary>
    /// The Font-based images generated from unicode strings, held in a list
    /// </summary>
    List<Image> MenuImages;

    /// <summary>
    /// The Font-based images generated for the drawing tool, held in a list
    /// </summary>
    List<Image> DrawingToolImages;

    /// <summary>
    /// The MainForm state (Maximized or not) from the last resize
    /// </summary>
    FormWindowState lastState;

    /// <summary>
    /// The dictionary which pairs each PDF file (as the key) with its most recently viewed page
    /// </summary>
    private Dictionary<string, string> CurrFilePage { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// A debug window
    /// </summary>
    private FrmDebug frmDbg;

    /// <summary>
    /// The informative splash screen, seen when opening a file
    /// </summary>
    private SplashScreen splash;

    /// <summary>
    /// At program start this will be overwritten by the actual size of the projector display
    /// </summary>
    private Rectangle projectorBounds = new Rectangle(0, 0, 0, 0);

    /// <summary>
    /// Constructor
    /// </summary>
    public FrmMain() {
      InitializeComponent();

      // Must run after InitializeComponent, because it assigns images to the items that method
      // creates.
      this.LoadMenuImages(64);
      this.LoadDrawingToolImages(64);

      // Keep the designer title so it can be restored when the form is not maximised.
      this.titleText = this.Text;
    }

    /// <summary>
    /// End the application immediately
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void QuitToolStripMenuItem_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// Respond to a colour change from the menu
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ColourToolStripMenuItem_Click(object sender, EventArgs e) {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      this.colourToolStripMenuItem.Image = item.Image;
      this.colourToolStripMenuItem.Invalidate();
      // The Tag must be a Color, as set in LoadMenuImages.
      this.glassLayer.CurrPenColour = (Color)item.Tag;
    }

    /// <summary>
    /// Respond to a highlight change from the menu
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HighlightToolStripMenuItem_Click(object sender, EventArgs e) {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      this.highlightToolStripMenuItem.Image = item.Image;
      this.highlightToolStripMenuItem.Invalidate();
      this.glassLayer.CurrBrushColour = (Color)item.Tag;
    }

    /// <summary>
    /// Create a FontImageBuilder, derive .NET Image objects of each of the required
    /// characters from that font, assign them to ToolStripItems
    /// </summary>
    /// <param name="imgSize">The required image height and width in pixels</param>
    private void LoadMenuImages(int imgSize) {
      FontImageBuilder menuFIB = new FontImageBuilder(imgSize, Color.Transparent);
      this.MenuImages = new List<Image>();
      foreach (char ch in this.MenuCharacters) {
        this.MenuImages.Add(menuFIB.ImageFromCharacter(ch));
      }
      // These indices must follow the order of MenuCharacters. Index 10 is built but never
      // assigned.
      this.fileToolStripMenuItem.Image = this.MenuImages[0];
      this.openToolStripMenuItem.Image = this.MenuImages[1];
      this.editToolStripMenuItem.Image = this.MenuImages[2];
      this.deleteAllToolStripMenuItem.Image = this.MenuImages[3];
      this.deletelastToolStripMenuItem.Image = this.MenuImages[4];
      this.redoToolStripMenuItem.Image = this.MenuImages[5];
      this.cutToolStripMenuItem.Image = this.MenuImages[6];
      this.copyToolStripMenuItem.Image = this.MenuImages[7];
      this.pasteToolStripMenuItem.Image = this.MenuImages[8];
      this.toolsToolStripMenuItem.Image = this.MenuImages[9];
      this.timerToolStripMenuItem.Image = this.MenuImages[11];
      this.hideMirrorToolStripMenuItem.Image = this.MenuImages[12];
      this.captureToolStripMenuItem.Image = this.MenuImages[13];
      this.showNormalToolStripMenuItem.Image = this.MenuImages[14];
      this.addFavouriteToolStripMenuItem.Image = this.MenuImages[15];
      this.blackoutToolStripMenuItem.Image = this.MenuImages[16];
      this.handDrawingToolStripMenuItem.Image = this.MenuImages[17];
      this.nudgedToolStripMenuItem.Image = this.MenuImages[18];
      this.minimiseToolStripMenuItem.Image = this.MenuImages[19];
      this.quitToolStripMenuItem.Image = this.MenuImages[20];
      this.pagesToolStripMenuItem.Image = this.MenuImages[21];
      this.favouritesToolStripMenuItem.Image = this.MenuImages[22];
      this.topToolStripMenuItem.Image = this.MenuImages[23];
      this.bottomToolStripMenuItem.Image = this.MenuImages[24];
      this.wholePageToolStripMenuItem.Image = this.MenuImages[25];

      // ColourToolStripMenuItem_Click and HighlightToolStripMenuItem_Click cast these Tags to
      // Color, so each must hold a Color or the cast throws.
      this.redToolStripMenuItem.Tag = ToolColour.RedPen;
      this.greenToolStripMenuItem.Tag = ToolColour.GreenPen;
      this.blueToolStripMenuItem.Tag = ToolColour.BluePen;
      this.yellowToolStripMenuItem.Tag = ToolColour.YellowPen;
      this.magentaToolStripMenuItem.Tag = ToolColour.MagentaPen;
      this.blackToolStripMenuItem.Tag = ToolColour.BlackPen;
      this.blushToolStripMenuItem.Tag = ToolColour.PinkBrush;
      this.limeToolStripMenuItem.Tag = ToolColour.LimeBrush;
      this.azureToolStripMenuItem.Tag = ToolColour.AzureBrush;
      this.lavenderToolStripMenuItem.Tag = ToolColour.LavenderBrush;
      this.canaryToolStripMenuItem.Tag = ToolColour.CanaryBrush;
      this.greyToolStripMenuItem.Tag = ToolColour.GreyBrush;
    }


    /// <summary>
    /// Create a FontImageBuilder, derive .NET Image objects of each of the required
    /// characters from that font, assign them to ToolStripItems
    /// </summary>
    /// <param name="imgSize">The required image height and width in pixels</param>
    private void LoadDrawingToolImages(int imgSize) {
      FontImageBuilder drawFIB = new FontImageBuilder(imgSize, Color.Transparent);
      this.DrawingToolImages = new List<Image>();
      for(int i = 0; i < this.DrawingToolCharacters.Length; i++) {
        char ch = this.DrawingToolCharacters[i];
        Color foreColour = Color.Black; // Normal icons
        // Index 0 and 11 are black, 1 to 8 red, and 9 and 10 white, where the white glyph is drawn
        // on top of the colours set up next.
        if(i < 9 && i > 0) {
          foreColour = Color.Red;  // Icons which traditionally have red
        } else if(i < 11 && i >= 9) {
          foreColour = Color.White; // Highlight icons
        }
        // Only the rectangle highlighter gets a yellow background. The builder's BackColor
        // persists between calls, so it is reset to transparent for every other index.
        if(i == 9) {
          drawFIB.BackColor = Color.Yellow;
        } else {
          drawFIB.BackColor = Color.Transparent;
        }
        this.DrawingToolImages.Add(drawFIB.ImageFromCharacter(ch, foreColour));
        if(i == 9) {
          // Replaces the entry just added at index i, layering a black glyph over the
          // yellow-backed image.
          this.DrawingToolImages[i] = drawFIB.ImageFromCharacterAndImage('\uE7E6', Color.Black, this.DrawingToolImages[i]);
        } else if(i == 10) {
          // Two overlays in order, yellow glyph first and black glyph last, so the black one is
          // drawn on top.
          this.DrawingToolImages[i] = drawFIB.ImageFromCharacterAndImage('\uE891', Color.Yellow, this.DrawingToolImages[i]);
          this.DrawingToolImages[i] = drawFIB.ImageFromCharacterAndImage('\uE7E6', Color.Black, this.DrawingToolImages[i]);
        }
      }

      // These indices must follow the order of DrawingToolCharacters; reordering that array
      // reassigns the icons.
      this.tbSelect.Image = this.DrawingToolImages[0];
      this.tbText.Image = this.DrawingToolImages[1];
      this.tbFreeform.Image = this.DrawingToolImages[2];
      this.tbRect.Image = this.DrawingToolImages[3];
      this.tbEllipse.Image = this.DrawingToolImages[4];
      this.tbArrowCallout.Image = this.DrawingToolImages[5];
      this.tbLineCallout.Image = this.DrawingToolImages[6];
      this.tbLeftBigArrow.Image = this.DrawingToolImages[7];
      this.tbRightBigArrow.Image = this.DrawingToolImages[8];
      this.tbHighlightRect.Image = this.DrawingToolImages[9];
      this.tbChisel.Image = this.DrawingToolImages[10];
      this.tbStripTease.Image = this.DrawingToolImages[11];
      // Sets the starting tool and ticks its button. glassLayer already exists because
      // InitializeComponent has run.
      this.SetDrawingTool(ToolType.TTFreeForm);
    }

    /// <summary>
    /// Minimise the MainForm as if by clicking its standard Windows button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MinimiseToolStripMenuItem_Click(object sender, EventArgs e) {
      this.WindowState = FormWindowState.Minimized;
    }

    /// <summary>
    /// Restore (un-maximise) the MainForm
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShowNormalToolStripMenuItem_Click(object sender, EventArgs e) {
      this.WindowState = FormWindowState.Normal;
    }

    /// <summary>
    /// End the application
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ExitToolStripMenuItem_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// Pick a PDF file from anywhere on the system, remember its location, and load it
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OpenToolStripMenuItem_Click(object sender, EventArgs e) {
      try {
        this.splash = new SplashScreen();
        this.splash.SetMirror(this.glassLayer.MirrorForm);
        this.openFileDialog.InitialDirectory = Properties.Settings.Default.PDFSourceFolder;
        this.openFileDialog.FileName = Properties.Settings.Default.CurrFile;
        if(this.openFileDialog.ShowDialog(this) == DialogResult.OK) {
          // PDFPath is built from these two settings, so they must be set before LoadPDFFileAtPage
          // runs.
          Properties.Settings.Default.PDFSourceFolder = Path.GetDirectoryName(this.openFileDialog.FileName);
          Properties.Settings.Default.CurrFile = Path.GetFileName(this.openFileDialog.FileName);
          Properties.Settings.Default.Save();
          this.titleText = "PDF Projector - " + Properties.Settings.Default.CurrFile;
          // A maximised form shows an empty title (see FrmMain_Resize), so the title is only
          // written when it is not maximised.
          if(this.WindowState != FormWindowState.Maximized) {
            this.Text = this.titleText;
          }
          this.splash.ProgressText = "Loading PDF file: " + Properties.Settings.Default.CurrFile;
          this.LoadPDFFileAtPage();
        }
      } finally {
        // Runs even when the dialog is cancelled or loading throws; clearing the field leaves no
        // stale splash behind.
        this.splash.Close();
        this.splash = null;
      }
    }


    /// <summary>
    /// On program start, load the CurrFilePage dictionary from a formatted string in the settings
    /// </summary>
    private void LoadFileInfo() {
      // Replaces any existing dictionary, so entries held in memory and not saved are discarded.
      CurrFilePage = new Dictionary<string, string>();
      string fileData = Properties.Settings.Default.FilePages;
      if(!string.IsNullOrWhiteSpace(fileData)) {
        using(TextReader tr = new StringReader(fileData)) {
          string line = null;
          while((line = tr.ReadLine()) != null) {
            if(!string.IsNullOrWhiteSpace(line)) {
              // A line with no separator is read as a file with page "1".
              if(!line.Contains("$$")) {
                line += "$$1";  // Default to the first page
              }
              int pos = line.IndexOf("$$");
              string k = line.Substring(0, pos);
              // Everything after the first "$$" is the value. For example "Notes.pdf" becomes
              // "Notes.pdf$$1", giving key "Notes.pdf" and value "1"; "a.pdf$$x$$y" gives key
              // "a.pdf" and value "x$$y".
              string v = line.Substring(k.Length + 2);
              // Add throws ArgumentException if the same file name appears on two lines of the
              // stored text.
              CurrFilePage.Add(k, v);
            }
          }
        }
      }
    }

    /// <summary>
    /// Save the CurrFilePage dictionary to a formatted string in the settings
    /// </summary>
    private void SaveFileInfo() {
      StringBuilder fileData = new StringBuilder();
      foreach(string k in CurrFilePage.Keys) {
        // Each line is fileName$$pagePath. A file name that itself contains "$$" would be split at
        // its first "$$" when read back by LoadFileInfo.
        fileData.AppendLine(k + "$$" + CurrFilePage[k]);
      }
      Properties.Settings.Default.FilePages = fileData.ToString();
      Properties.Settings.Default.Save();
    }

    /// <summary>
    /// A PDF file has been selected by the open dialog.
    /// Create the images from that PDF file, if not already done, and load that file
    /// </summary>
    private void LoadPDFFileAtPage() {
      // Page images are generated only once per PDF; later opens reuse the existing folder.
      if(!PDFProcessor.PDFImageGenerator.ImagesAlreadyGenerated(this.PDFPath)) {
        PDFProcessor.PDFImageGenerator.Generate(this.PDFPath, 96, 0);
      }
      this.pageFavList.PopulateFromPDFImagesFolder(PDFProcessor.PDFImageGenerator.ImagesFolderFor(this.PDFPath));
      // Pages toggles on each click, so it is only clicked when pages are not already showing.
      if(!this.PagesSelected) {
        PagesToolStripMenuItem_Click(pagesToolStripMenuItem, EventArgs.Empty);
      }
      string fileName = Properties.Settings.Default.CurrFile;
      string lastPage = null;
      // For a file with no remembered page, lastPage stays null and no thumbnail is selected.
      this.CurrFilePage.TryGetValue(fileName, out lastPage);
      this.pageFavList.SelectedImagePath = lastPage; // Remember last page for this file in a previous session
    }

    /// <summary>
    /// The whole path of the selected PDF file
    /// </summary>
    public string PDFPath {
      get {
        return Path.Combine(Properties.Settings.Default.PDFSourceFolder, Properties.Settings.Default.CurrFile);
      }
    }

    /// <summary>
    /// Flag to indicate that the presentation should be blanked
    /// </summary>
    public bool Blackout { get; set; }

    /// <summary>
    /// Set the form into the state of displaying no graphical material
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BlackoutToolStripMenuItem_Click(object sender, EventArgs e) {
      // Toggles on each click; the highlighted menu background marks the blanked state.
      this.Blackout = !this.Blackout;
      if(this.Blackout) {
        this.blackoutToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      } else {
        this.blackoutToolStripMenuItem.BackColor = SystemColors.Control;
      }
      // The mirror may not exist yet, so the flag is only passed on when it does.
      if(this.glassLayer.MirrorForm != null) {
        this.glassLayer.MirrorForm.ForcedBlank = this.Blackout;
      }
      this.glassLayer.ForceRepaint();
    }

    /// <summary>
    /// Make a flag to indicate that page thumbnails should be displayed
    /// </summary>
    public bool PagesSelected { get; set; }

    /// <summary>
    /// Make a flag to indicate that user-saved presentation images 
    /// should be displayed. These are freeze-frames and screen captures.
    /// </summary>
    public bool FavouritesSelected { get; set; }

    /// <summary>
    /// Select pages thumbnails as the catalogue source.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PagesToolStripMenuItem_Click(object sender, EventArgs e) {
      this.FavouritesSelected = false;
      // Favourites is cleared first, so at most one of the two flags is ever true.
      this.PagesSelected = !this.PagesSelected;
      SetPageAndFavouriteVisibility();
    }

    /// <summary>
    /// Show only the selected thumbnails (mutual exclusion by design)
    /// </summary>
    private void SetPageAndFavouriteVisibility() {
      if(this.PagesSelected) {
        this.pagesToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      } else {
        this.pagesToolStripMenuItem.BackColor = SystemColors.Control;
      }
      if(this.FavouritesSelected) {
        this.favouritesToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      } else {
        this.favouritesToolStripMenuItem.BackColor = SystemColors.Control;
      }
      // The list is hidden when neither flag is set.
      this.pageFavList.Visible = this.PagesSelected || this.FavouritesSelected;
      if(this.PagesSelected) {
        this.pageFavList.ShowPages();
      }
      if(this.FavouritesSelected) {
        this.pageFavList.ShowFavourites();
      }
    }

    /// <summary>
    /// Select snapshots, screen captures, etc. stored by the user
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FavouritesToolStripMenuItem_Click(object sender, EventArgs e) {
      this.FavouritesSelected = !this.FavouritesSelected;
      this.PagesSelected = false;
      SetPageAndFavouriteVisibility();
    }

    /// <summary>
    /// Handle maximise / un-maximise settings
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FrmMain_Resize(object sender, EventArgs e) {
      // Resize fires on every size change; act only when the window state changes. lastState
      // starts as Normal, the enum default.
      if(this.WindowState != this.lastState) {
        this.lastState = this.WindowState;
        // When maximised, the caption bar is removed and these menu items stand in for its quit,
        // minimise and restore buttons, with the page number shown beside them.
        bool visibleMenuSubItems = this.lastState == FormWindowState.Maximized;
        minimiseToolStripMenuItem.Visible = visibleMenuSubItems;
        quitToolStripMenuItem.Visible = visibleMenuSubItems;
        showNormalToolStripMenuItem.Visible = visibleMenuSubItems;
        this.tsTxtPageNum.Visible = visibleMenuSubItems;

        if(visibleMenuSubItems) {
          this.tsTxtPageNum.Text = this.pageFavList.IndexAndLength;
          // With the caption text empty and no control box, the caption area is blank while
          // maximised.
          this.Text = string.Empty;
          this.ControlBox = false;
        } else {
          this.tsTxtPageNum.Text = string.Empty;
          this.ControlBox = true;
          this.Text = "PDF Projector - " + Properties.Settings.Default.CurrFile + "   " + this.pageFavList.IndexAndLength;
        }
      }
    }

    /// <summary>
    /// Fired when the user clicks on a thumbnail
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PageFavList_PageChanged(object sender, EventArgs e) {
      // Hand-drawn favourites need not exist as files on disk, so either test admits the page.
      if(PageFavList.IsHandDrawn(pageFavList.SelectedImagePath) || File.Exists(pageFavList.SelectedImagePath)) {
        // Reset the view to the whole page before the new page is shown.
        WholePageToolStripMenuItem_Click(sender, e);
        glassLayer.CurrentPage = pageFavList.SelectedImagePath;
        // Entries are keyed by file name only, without the folder, so two PDFs with the same name
        // in different folders share one remembered page. Saving on every page change means the
        // page survives an unexpected exit.
        CurrFilePage[Properties.Settings.Default.CurrFile] = pageFavList.SelectedImagePath;
        SaveFileInfo();
        string newTitle = "PDF Projector - " + Properties.Settings.Default.CurrFile + "   " + this.pageFavList.IndexAndLength;
        this.tsTxtPageNum.Text = this.pageFavList.IndexAndLength;
        if(this.WindowState != FormWindowState.Maximized) {
          this.Text = newTitle;
        }
      }
    }

    /// <summary>
    /// Set up a mirror form on the second display as large as the display,
    /// which renders the presentation and its annotations
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FrmMain_Load(object sender, EventArgs e) {
      GlassLayer.LoadCursors();
      this.frmDbg = new FrmDebug();
      // Display index 1 is taken as the projector. With one display, or a zero width, an 800 x 600
      // area at the origin is used instead.
      if(Displays.Instance.Count > 1) {
        this.projectorBounds = Displays.Instance.GetDisplayBounds(1);
      }
      if(this.projectorBounds.Width <= 0) {
        this.projectorBounds = new Rectangle(0, 0, 800, 600);
      }
      this.glassLayer.CreateMirrorAt(this.projectorBounds);
      this.splash = new SplashScreen();
      this.splash.SetMirror(this.glassLayer.MirrorForm);
      this.splash.ProgressText = "Loading . . .";
      Point ownerLocation = this.PointToScreen(Point.Empty);
      // Centres the splash over the form, for example a 998-wide form and a 400-wide splash give
      // an x offset of (998 - 400) / 2 = 299.
      ownerLocation.Offset((this.Width - this.splash.Width) / 2, (this.Height - this.splash.Height) / 2);
      this.splash.Location = ownerLocation;

      // The thumbnail list and the glass layer must share one annotation store.
      this.pageFavList.Store = this.glassLayer.AnnotationStore;
      WholePageToolStripMenuItem_Click(sender, EventArgs.Empty);
      // Until this runs, CurrFilePage is the empty dictionary from its initialiser.
      this.LoadFileInfo();
    }

    private void FrmMain_FormClosed(object sender, FormClosedEventArgs e) {
      // The glass layer stores a page's annotations only when the page changes, so the page on
      // screen is stored here.
      if(!string.IsNullOrWhiteSpace(this.glassLayer.CurrentPage)) {
        this.glassLayer.FlushAnnotationsToStateStore(GlassLayer.GetRelativePagePath(this.glassLayer.CurrentPage));
      }
    }


    /// <summary>
    /// Add the selected page to the favourites
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AddFavouriteToolStripMenuItem_Click(object sender, EventArgs e) {
      // Favourites can only be added from the pages view and only with a page selected.
      if(!String.IsNullOrWhiteSpace(this.pageFavList.SelectedImagePath) && this.PagesSelected) {
        this.pageFavList.AddFavourite(this.pageFavList.SelectedImagePath);
      }
    }

    /// <summary>
    /// Create a blank hand-drawn favourite and show the favourites
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandDrawingToolStripMenuItem_Click(object sender, EventArgs e) {
      // A null image is passed to create a blank favourite.
      this.pageFavList.CreateHandDrawnFavourite(null);
      if(!this.FavouritesSelected) {
        FavouritesToolStripMenuItem_Click(sender, e);
      }
    }

    /// <summary>
    /// Assert that only the top part of the page should be seen
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TopToolStripMenuItem_Click(object sender, EventArgs e) {
      this.topToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      this.bottomToolStripMenuItem.BackColor = SystemColors.Control;
      this.wholePageToolStripMenuItem.BackColor = SystemColors.Control;
      this.glassLayer.ShownPart = ImagePart.Top;
    }

    /// <summary>
    /// Assert that only the bottom part of the page should be seen
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BottomToolStripMenuItem_Click(object sender, EventArgs e) {
      this.topToolStripMenuItem.BackColor = SystemColors.Control;
      this.bottomToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      this.wholePageToolStripMenuItem.BackColor = SystemColors.Control;
      this.glassLayer.ShownPart = ImagePart.Bottom;
    }

    /// <summary>
    /// Assert that the whole of the page should be seen
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WholePageToolStripMenuItem_Click(object sender, EventArgs e) {
      this.topToolStripMenuItem.BackColor = SystemColors.Control;
      this.bottomToolStripMenuItem.BackColor = SystemColors.Control;
      this.wholePageToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      this.glassLayer.ShownPart = ImagePart.Whole;
    }

    /// <summary>
    /// Show a timer configuration form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TimerToolStripMenuItem_Click(object sender, EventArgs e) {
      // A new non-modal configuration form is created on every click.
      TimerConfiguration frmTimer = new TimerConfiguration();
      frmTimer.Mirror = this.glassLayer.MirrorForm;
      frmTimer.Show();
    }

    private void AboutToolStripMenuItem_Click(object sender, EventArgs e) {
      this.splash = new SplashScreen();
      this.splash.SetMirror(this.glassLayer.MirrorForm);
      // Unlike the loading splash, this one can be dismissed by the user; ShowDialog blocks until
      // then.
      this.splash.CanDismiss = true;
      this.splash.ShowDialog(this);
    }

    /// <summary>
    /// After you have selected a tool type, show a tick on its button
    /// </summary>
    /// <param name="tt">The currently selected tool</param>
    private void SetDrawingTool(ToolType tt) {
      // Exactly one tool button ends up checked: the one matching tt.
      this.glassLayer.CurrToolType = tt;
      this.tbSelect.Checked = tt == ToolType.TTSelect;
      this.tbText.Checked = tt == ToolType.TTText;
      this.tbFreeform.Checked = tt == ToolType.TTFreeForm;
      this.tbRect.Checked = tt == ToolType.TTRect;
      this.tbEllipse.Checked = tt == ToolType.TTEllipse;
      this.tbArrowCallout.Checked = tt == ToolType.TTArrowCallOut;
      this.tbLineCallout.Checked = tt == ToolType.TTLineOrCallOut;
      this.tbLeftBigArrow.Checked = tt == ToolType.TTBigArrow;
      this.tbRightBigArrow.Checked = tt == ToolType.TTRevBigArrow;
      this.tbHighlightRect.Checked = tt == ToolType.TTHighLight;
      this.tbChisel.Checked = tt == ToolType.TTChisel;
      this.tbStripTease.Checked = tt == ToolType.TTStripTease;
    }

    #region Drawing Tool functions, one for each choice
    private void TbSelect_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTSelect);
    }

    private void TbText_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTText);
    }

    private void TbFreeform_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTFreeForm);
    }

    private void TbRect_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTRect);
    }

    private void TbEllipse_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTEllipse);
    }

    private void TbArrowCallout_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTArrowCallOut);
    }

    private void TbLineCallout_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTLineOrCallOut);
    }

    private void TbLeftBigArrow_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTBigArrow);
    }

    private void TbRightBigArrow_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTRevBigArrow);
    }

    private void TbStripTease_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTStripTease);
    }

    private void TbHighlightRect_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTHighLight);
    }

    private void TbChisel_Click(object sender, EventArgs e) {
      this.SetDrawingTool(ToolType.TTChisel);
    }

    #endregion

    /// <summary>
    /// Hide the mirror while minimised, show it otherwise unless the user has hidden it
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GlassLayer_Resize(object sender, EventArgs e) {
      // MirrorForm is null until CreateMirrorAt runs in FrmMain_Load, and Resize can fire before
      // that.
      if(this.glassLayer.MirrorForm != null) {
        if(this.WindowState == FormWindowState.Minimized) {
          this.glassLayer.MirrorForm.Hide();
        } else if(!this.MirrorHidden) {
          this.glassLayer.MirrorForm.Show();
        }
      }
    }

    /// <summary>
    /// Obliterate all annotations and favourite images, and clear all caches of same, with prejudice.
    /// This also deletes the "Thumbnails" folder.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClearStorageToolStripMenuItem_Click(object sender, EventArgs e) {
      // Only OK proceeds; Cancel or closing the box leaves everything in place.
      if(DialogResult.OK == MessageBox.Show(this, "Clicking 'OK' will irretrievably delete\r\nall annotations, and all favourites.\r\nThis is usually done when starting a\r\nnew course. Do you wish to proceed?", "Are you sure?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) {
        this.glassLayer.AnnotationStore.RenewStore();
        // The page on screen drops its annotations too, or its next flush would store them again.
        this.glassLayer.AttachAnnotations(null);
        this.FavouritesSelected = false;
        this.PagesSelected = true;
        SetPageAndFavouriteVisibility();
        this.pageFavList.ClearFavourites();
        // Only .png files directly in the folder are removed; subfolders are left to the recursive
        // delete below.
        foreach(string fn in Directory.EnumerateFiles(Application.LocalUserAppDataPath, "*.png")) {
          File.Delete(fn);
        }
        string folder = Path.Combine(Application.LocalUserAppDataPath, "Thumbnails");
        if(Directory.Exists(folder)) {
          Directory.Delete(folder, true);
        }

      }
    }

    /// <summary>
    /// Make the debug window appear with ctrl+(mouse up on) the Drawing Tools menu
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TsDrawingTools_Click(object sender, EventArgs e) {
      // ModifierKeys is read when the click arrives. frmDbg is created in FrmMain_Load.
      if((ModifierKeys & Keys.Control) != 0 && this.frmDbg != null) { // assert that the control key is down
        this.frmDbg.Show();
      }
    }

    /// <summary>
    /// Commit the selected annotation and its annotation data to the clipboard, and delete it from the presentation form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CutToolStripMenuItem_Click(object sender, EventArgs e) {
      this.glassLayer.CutAnnotations();
    }

    /// <summary>
    /// Keep the selected annotation and its annotation data to the clipboard, but leave it on the presentation form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CopyToolStripMenuItem_Click(object sender, EventArgs e) {
      this.glassLayer.CopyAnnotations();
    }

    /// <summary>
    /// Append the annotation and its annotation data to the current page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PasteToolStripMenuItem_Click(object sender, EventArgs e) {
      this.glassLayer.PasteAnnotations();
    }

    /// <summary>
    /// Remove all annotations on the current page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteAllToolStripMenuItem_Click(object sender, EventArgs e) {
      this.glassLayer.UndoAllItems();
    }

    /// <summary>
    /// Remove a single annotation from the current page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteLastToolStripMenuItem_Click(object sender, EventArgs e) {
      this.glassLayer.UndoOneItem();
    }


    /// <summary>
    /// Snatch an annotation back from the brink of execution.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RedoToolStripMenuItem_Click(object sender, EventArgs e) {
      this.glassLayer.Redo();
    }

    /// <summary>
    /// Flag to indicate that the mirror window should not appear
    /// </summary>
    public bool MirrorHidden { get; set; }

    /// <summary>
    /// A ticky control to allow the mirror form to appear / not appear
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HideMirrorToolStripMenuItem_Click(object sender, EventArgs e) {
      this.MirrorHidden = !this.MirrorHidden;
      if(this.MirrorHidden) {
        this.hideMirrorToolStripMenuItem.BackColor = Color.FromArgb(200, 226, 255);
      } else {
        this.hideMirrorToolStripMenuItem.BackColor = SystemColors.Control;
      }
      this.glassLayer.MirrorForm.Visible = !this.MirrorHidden;
    }

    /// <summary>
    /// Screen-scrape the projector display (whatever else is covering it) into a .NET image,
    /// add it as a new hand-drawn favourite, and show the favourites. The user may then draw on it.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CaptureToolStripMenuItem_Click(object sender, EventArgs e) {
      // Hide the mirror first so the screen scrape captures what lies beneath it rather than the
      // mirror itself.
      bool wasShown = !this.MirrorHidden;
      if(wasShown) {
        this.HideMirrorToolStripMenuItem_Click(sender, e);
      }
      // Let the pending hide and repaint messages run before the capture; without this the mirror
      // can still be on screen when the pixels are copied.
      Application.DoEvents();
      Image img = GlassLayer.ScreenScrape(this.projectorBounds);
      this.pageFavList.CreateHandDrawnFavourite(img);
      if(!this.FavouritesSelected) {
        this.FavouritesToolStripMenuItem_Click(sender, e);
      }
      // The mirror is shown again only if it was shown before the capture.
      if(wasShown) {
        this.HideMirrorToolStripMenuItem_Click(sender, e);
      }
    }
  }
}
