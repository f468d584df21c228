/*
 * Shows a page image in a picture box and lets the user draw annotations over it, keeping every
 * annotation in a space 4096 units wide that is scaled to the picture box's current width on each
 * paint and mouse event. Setting CurrentPage stores the old page's undeleted annotations in a
 * shared state store keyed by page path, may write a hand-drawn page out as a PNG, then attaches
 * the new page's list and loads and scales its image. Mouse handlers branch on CurrToolType: they
 * add items to Annotations and draw quick previews straight onto the picture box, repeating them
 * on the Mirror form when one exists. Undo only flags items as Deleted and stacks them for Redo,
 * so painting, saving and selection all skip flagged items.
 */
namespace PDFPresenter
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	/// <summary>
	/// A user control hosting one picture box, paintArea, that holds the scaled page image and
	/// receives all drawing and mouse input.
	/// </summary>
	public class GlassLayer : UserControl
	{
		#region -- constructor --
		public GlassLayer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region -- public members (non-UI) --
		public const int DefaultGridSpacing = 60;
		/// <summary>
		/// Sentinel for StripTeaseYCoord meaning no strip is shown; every check tests "less than"
		/// this value to decide a strip is active.
		/// </summary>
		public const int NoStripTease = 16384;
		/// <summary>
		/// Font height in annotation units; PaintAreaFontHeight turns it into pixels, so at a paint
		/// area 1024 pixels wide it becomes 48 * 1024 / 4096 = 12.
		/// </summary>
		public const float AnnotationUnitFontHeight = 48f;

		/// <summary>
		/// Shared by all instances and indexed by the numeric value of ToolType; stays null until
		/// LoadCursors runs.
		/// </summary>
		private static List<Cursor> toolCursors = null;

		private ToolType currToolType;
		public string HandDrawnTakeHomeFolder { get; set; }
		public Color CurrPenColour { get; set; } = Color.Red;
		public Color CurrBrushColour { get; set; } = ToolColour.CanaryBrush;
		public Screen SelectedScreen { get; set; } = Screen.PrimaryScreen;
		public Mirror MirrorForm { get; set; }

		private static Cursor LoadCursorFromResource(byte[] binaryResource)
		{
			using (MemoryStream ms = new MemoryStream(binaryResource))
			{
				return new Cursor(ms);
			}
		}

		/// <summary>
		/// Entry order must match ToolType's numeric order, because GetCursorForTool indexes this
		/// list with the cast enum value.
		/// </summary>
		public static void LoadCursors()
		{
			toolCursors = new List<Cursor>()
			{
				Cursors.Arrow,
				Cursors.Arrow,
				LoadCursorFromResource(Properties.Resources.text),
				LoadCursorFromResource(Properties.Resources.freehand),
				LoadCursorFromResource(Properties.Resources.rect),
				LoadCursorFromResource(Properties.Resources.ellipse),
				LoadCursorFromResource(Properties.Resources.callout),
				LoadCursorFromResource(Properties.Resources.line),
				LoadCursorFromResource(Properties.Resources.arrow),
				LoadCursorFromResource(Properties.Resources.revarrow),
				LoadCursorFromResource(Properties.Resources.hilite),
				LoadCursorFromResource(Properties.Resources.freehilite),
				LoadCursorFromResource(Properties.Resources.striptease),
			};
		}

		/// <summary>
		/// Falls back to the arrow cursor when cursors were never loaded or the tool's value lies
		/// past the end of the list.
		/// </summary>
		private Cursor GetCursorForTool(ToolType tt)
		{
			if (toolCursors == null || (int)tt >= toolCursors.Count)
			{
				return Cursors.Arrow;
			}

			return toolCursors[(int)tt];
		}

		public ToolType CurrToolType
		{
			get
			{
				return this.currToolType;
			}

			// Switching to the select tool clears the selection, so its marquee list starts empty.
			set
			{
				this.currToolType = value;
				this.Cursor = GetCursorForTool(this.currToolType);
				if (this.currToolType == ToolType.TTSelect)
				{
					this.selectedList.Clear();
				}
			}
		}

		/// <summary>
		/// The live list for the current page; undone items stay in it with Deleted set until the
		/// page is flushed.
		/// </summary>
		public List<GraphicalItem> Annotations { get; private set; }

		/// <summary>
		/// Text editing is closed first so typed text is in its item before storing. The store gets
		/// a new filtered list, which drops undone items for good.
		/// </summary>
		public void FlushAnnotationsToStateStore(string tag)
		{
			EndTextMode();
			if (Annotations != null)
			{
				AnnotationStore[tag] = Annotations.Where(gi => !gi.Deleted).ToList();
			}
			else
			{
				AnnotationStore[tag] = null;
			}
		}

		/// <summary>
		/// A blank tag, a missing entry or a stored value that is not a List&lt;GraphicalItem&gt;
		/// all give a fresh empty list. A found list is used as-is, so later edits go into the
		/// stored object until the next flush replaces it.
		/// </summary>
		public void AttachAnnotations(string tag)
		{
			this.Annotations = null;
			if (!string.IsNullOrWhiteSpace(tag))
			{
				this.Annotations = this.AnnotationStore[tag] as List<GraphicalItem>;
			}

			if (this.Annotations == null)
			{
				this.Annotations = new List<GraphicalItem>();
			}
		}

		/// <summary>
		/// Static, so every GlassLayer shares one store, loaded lazily from the annotationPath of
		/// whichever instance first reads AnnotationStore.
		/// </summary>
		private static StateStore.StateStore annStoreInst = null;
		public StateStore.StateStore AnnotationStore
		{
			get
			{
				if (annStoreInst == null)
				{
					annStoreInst = StateStore.StateStore.Load(this.annotationPath, true);
				}

				return annStoreInst;
			}
		}

		public void EndTextMode()
		{
			GraphicalItem.EndTextBox();
		}

		private ImagePart shownPart;
		public ImagePart ShownPart
		{
			get
			{
				return this.shownPart;
			}

			set
			{
				// Reloading and repainting happen only on a real change, since LoadImage rescales
				// and can rebuild the cached image.
				bool partChanged = this.shownPart != value;
				this.shownPart = value;
				if (partChanged)
				{
					this.LoadImage(this.CurrentPage);
					this.ForceRepaint();
				}
			}
		}

		private string currImagePath = null;
		private Image currImage = null;
		private string currPagePath;

		/// <summary>
		/// Reloads the source image only when the path differs ignoring case. It then sizes and
		/// places paintArea to fit the control with the image's aspect ratio kept, and rebuilds the
		/// resized copy only when that size or the path changed.
		/// </summary>
		public void LoadImage(string imagePath)
		{
			if (string.Compare(imagePath, this.currImagePath, true) != 0)
			{
				if (this.currImage != null)
				{
					currImage.Dispose();
				}

				if (!string.IsNullOrWhiteSpace(imagePath))
				{
					currImage = PageFavList.GetImageFromPath(imagePath);
				}
				else
				{
					this.currImage = null;
				}
			}

			// No image: the mirror is cleared and paintArea shrinks to a 32-pixel square, which
			// also makes PaintArea_Paint return early.
			if (currImage == null)
			{
				if (this.MirrorForm != null)
				{
					this.MirrorForm.LoadImage(null, this.ShownPart);
				}

				paintArea.Image = null;
				paintArea.SetBounds(32, 32, 32, 32);
			}
			else // is big enough for something, let's try it
			{
				Size interimSize = Size.Empty;
				
				// if the Image is going to be rescaled, we need to discard the cached stuff
				if (paintArea.Image != null)
				{
					// Remembers the cached image's size so a layout that did not change it can
					// skip resizing below.
					interimSize = paintArea.Image.Size;
				}

				if (this.ShownPart == ImagePart.Whole)
				{
					// Example: an 800x600 image in a 1000x500 control has ratio 1.33 against 2.0,
					// so it is height-bound: scale 500/600, width 666, left (1000 - 666) / 2 =
					// 167.
					if ((double)currImage.Width / currImage.Height < (double)this.Width / this.Height)  // image narrower than panel
					{
						double scale = (double)this.Height / currImage.Height;
						paintArea.Top = 0;
						paintArea.Height = this.Height;
						paintArea.Width = (int)(currImage.Width * scale);
						paintArea.Left = (this.Width - paintArea.Width) / 2;
					}
					else
					{
						double scale = (double)this.Width / currImage.Width;
						paintArea.Left = 0;
						paintArea.Width = this.Width;
						paintArea.Height = (int)(currImage.Height * scale);
						paintArea.Top = (this.Height - paintArea.Height) / 2;
					}
				}
				else
				{
					//measure height in terms of half the image
					if ((double)currImage.Width / currImage.Height > (double)this.Width / 2 / this.Height)
					{
						paintArea.Left = 0;
						paintArea.Width = this.Width;
					}
					else
					{
						// Half the image fills the height. Example: a 600x800 image in a 1000x500
						// control gives 500 * 600 / 400 = 750 wide, left 125; the full image is
						// then 1000 high, and Bottom sets top to 500 - 1000 = -500 so its lower
						// half shows.
						paintArea.Width = (int)(this.Height * currImage.Width / (.5 * currImage.Height));
						paintArea.Left = (this.Width - paintArea.Width) / 2;
					}

					double scale = (double)paintArea.Width / currImage.Width;
					paintArea.Height = (int)(scale * currImage.Height);
					if (this.ShownPart == ImagePart.Bottom)
					{
						paintArea.Top = this.Height - paintArea.Height;
					}
					else
					{
						paintArea.Top = 0;
					}
				}

				// Trigger, if needed, cachedImage refresh
				if (paintArea.Size != interimSize || imagePath != currImagePath)
				{
					// The old cached image is disposed only after the new one is assigned, so the
					// picture box never holds a disposed image.
					Image oldImage = paintArea.Image;
					paintArea.Image = PageFavList.ResizeImage(currImage, paintArea.Size);
					oldImage?.Dispose();
				}

				if (this.MirrorForm != null)
				{
					// The mirror gets the full-size image and the part to show, and does its own
					// fitting.
					this.MirrorForm.LoadImage(this.currImage, this.ShownPart);
				}
			}

			// Stored even when null, so the next call compares against what is loaded now.
			this.currImagePath = imagePath;
		}
		
		/// <summary>
		/// Hand-drawn page names pass through unchanged; file paths become absolute, and that form
		/// is the key used in the annotation store.
		/// </summary>
		public static string GetRelativePagePath(string path)
		{
			if (PageFavList.IsHandDrawn(path))
			{
				return path;
			}

			string rawPath = Path.GetFullPath(path);
			return Path.Combine(Path.GetDirectoryName(rawPath), Path.GetFileName(rawPath));
		}

		public string CurrentPage
		{
			get
			{
				return this.currPagePath;
			}

			// Order matters: the old page is flushed under its own key and saved as a PNG while
			// Annotations and paintArea still describe it, and only then are the new page's list
			// and image attached. The big arrow and strip-tease are cleared so they don't carry
			// over.
			set
			{
				if (!string.IsNullOrWhiteSpace(this.CurrentPage))
				{
					this.FlushAnnotationsToStateStore(GetRelativePagePath(this.CurrentPage));
				}

				this.bigArrowRect.Width = 0;
				this.StripTeaseYCoord = NoStripTease;

				SaveIfHandDrawn(this.CurrentPage);

				this.currPagePath = value;
				this.AttachAnnotations(this.currPagePath);
				if (string.IsNullOrWhiteSpace(this.currPagePath))
				{
					// With no page the picture box fills the whole control.
					this.paintArea.SetBounds(0, 0, this.Width, this.Height);
				}
				else
				{
					// Items from the store are pointed back at this control and un-flagged. Redo
					// and selection are cleared because they refer to the previous page's items.
					foreach (GraphicalItem gi in this.Annotations)
					{
						gi.surface = this;
						gi.Deleted = false;
					}

					this.ClearRedoList();
					this.selectedList.Clear();
				}

				this.LoadImage(this.CurrentPage);
				this.ForceRepaint();
			}
		}

		/// <summary>
		/// Acts only for hand-drawn pages when a take-home folder is set; the file name is the page
		/// name with ".png" added, and the folder is created on demand.
		/// </summary>
		public void SaveIfHandDrawn(string hdPath)
		{
			if (PageFavList.IsHandDrawn(hdPath) && !string.IsNullOrWhiteSpace(this.HandDrawnTakeHomeFolder))
			{
				if (!Directory.Exists(this.HandDrawnTakeHomeFolder))
				{
					Directory.CreateDirectory(this.HandDrawnTakeHomeFolder);
				}

				hdPath = Path.Combine(this.HandDrawnTakeHomeFolder, hdPath + ".png");
				this.WriteGraphicFile(hdPath);
			}
		}

		/// <summary>
		/// Does nothing unless the path ends in .png and the list has items. An existing file is
		/// replaced by a bitmap the size of paintArea with every undeleted item drawn on it; Chisel
		/// and highlight items are drawn without a picture box.
		/// </summary>
		private void WriteGraphicFile(string path)
		{
			if (!path.ToLower().EndsWith(".png"))
			{
				return;
			}

			if (this.Annotations == null || this.Annotations.Any() == false)
			{
				return;
			}

			if (File.Exists(path))
			{
				File.Delete(path);
			}

			using (Bitmap bmp = new Bitmap(this.paintArea.Width, this.paintArea.Height))
			{
				using (Graphics gr = Graphics.FromImage(bmp))
				{
					// Items are in annotation units, scaled to the bitmap as PaintArea_Paint does.
					float fFactor = (float)(this.paintArea.Width / 4096d);
					gr.ScaleTransform(fFactor, fFactor);
					foreach (GraphicalItem gi in this.Annotations.Where(i => !i.Deleted))
					{
						if (gi is Chisel || gi.IsHighlight)
						{
							gi.Draw(null, gr);
						}
						else
						{
							gi.Draw(this.paintArea, gr);
						}
					}
				}

				bmp.Save(path, ImageFormat.Png);
			}
		}

		//// Visual members
		public int StripTeaseYCoord { get; private set; }
		/// Function members
		public void Redo()
		{
			// Undone items were never removed from Annotations, so clearing the flag on the most
			// recently undone one brings it back.
			if (this.redoList.Count > 0)
			{
				this.redoList.Pop().Deleted = false;
				this.ForceRepaint();
			}
		}

		public void ClearRedoList()
		{
			this.redoList.Clear();
		}

		/// <summary>
		/// The flag hides the item from painting, saving and selection; the stack makes Redo
		/// restore items newest first.
		/// </summary>
		public void AddToRedoList(GraphicalItem gi)
		{
			gi.Deleted = true;
			this.redoList.Push(gi);
		}

		/// <summary>
		/// Copies the selection, then UndoOneItem flags it and clears it. With nothing selected the
		/// clipboard gets an empty list and UndoOneItem undoes the last annotation instead.
		/// </summary>
		public void CutAnnotations()
		{
			this.CopyAnnotations();
			this.UndoOneItem();
		}

		public void CopyAnnotations()
		{
			// Stores a copy of the selection list as the clipboard contents: a clipboard that reads
			// the list only when pasting would otherwise find it emptied by Cut.
			GraphicalItem.ClipBoardItems = this.selectedList.ToList();
		}

		/// <summary>
		/// A clipboard value that is null or not a List&lt;GraphicalItem&gt; leaves an empty
		/// selection and pastes nothing. Otherwise each item is re-parented to this control, moved
		/// 32 annotation units right and down, appended, and the pasted items become the selection.
		/// </summary>
		public void PasteAnnotations()
		{
			this.selectedList = GraphicalItem.ClipBoardItems as List<GraphicalItem>;
			if (this.selectedList == null)
			{
				this.selectedList = new List<GraphicalItem>();
			}
			else
			{
				Point pasteOffset = new Point(32, 32);
				foreach (GraphicalItem gi in this.selectedList)
				{
					gi.surface = this;
					gi.MoveBy(pasteOffset);
					this.Annotations.Add(gi);
				}
			}

			this.ForceRepaint();
		}

		/// <summary>
		/// Trailing invisible items are first removed from the list outright. Returns true when
		/// nothing more may be undone: no undeleted items, a lone background item, or two items
		/// whose last is a blank title. Otherwise it flags the last undeleted item for redo and
		/// returns false.
		/// </summary>
		private bool UndoAnnotation()
		{
			while (this.Annotations.Count > 0 && this.Annotations[this.Annotations.Count - 1].IsInvisible())
			{
				this.Annotations.RemoveAt(this.Annotations.Count - 1);
			}

			int undeletedAnnotationCount = this.UndeletedAnnotationCount;
			if (undeletedAnnotationCount == 0)
			{
				return true;
			}
			else if ((undeletedAnnotationCount == 1 && this.GetFirstUndeletedAnnotation().IsBackGround)
				|| (undeletedAnnotationCount == 2 && this.GetLastUndeletedAnnotation().IsBlankTitle))
			{
				return true;
			}

			this.AddToRedoList(this.GetLastUndeletedAnnotation());
			return false;
		}
		private int UndeletedAnnotationCount
		{
			get
			{
				return this.Annotations.Count(gi => !gi.Deleted);
			}
		}

		/// <summary>
		/// Null when every item is flagged or the list is empty.
		/// </summary>
		private GraphicalItem GetFirstUndeletedAnnotation()
		{
			for (int i = 0; i < this.Annotations.Count; i++)
			{
				GraphicalItem gi = this.Annotations[i];
				if (!gi.Deleted)
				{
					return gi;
				}
			}

			return null;
		}

		/// <summary>
		/// Scans the whole list and keeps the last unflagged item; null if none.
		/// </summary>
		private GraphicalItem GetLastUndeletedAnnotation()
		{
			GraphicalItem returnVal = null;
			for (int i = 0; i < this.Annotations.Count; i++)
			{
				GraphicalItem gi = this.Annotations[i];
				if (!gi.Deleted)
				{
					returnVal = gi;
				}
			}

			return returnVal;
		}

		/// <summary>
		/// Invalidate followed by Update paints at once instead of waiting for the message queue;
		/// the mirror is included only when it can draw.
		/// </summary>
		public void ForceRepaint()
		{
			if (this.MirrorForm != null && this.MirrorForm.CanDraw)
			{
				this.MirrorForm.paintArea.Invalidate();
				this.MirrorForm.paintArea.Update();
			}

			this.paintArea.Invalidate();
			this.paintArea.Update();
		}

		/// <summary>
		/// With a selection every selected item is undone and the selection cleared; otherwise only
		/// the latest annotation is. An empty list does nothing, even if a selection exists.
		/// </summary>
		public void UndoOneItem()
		{
			if (this.Annotations.Count > 0)
			{
				if (this.selectedList.Count != 0)
				{
					foreach (GraphicalItem gi in this.selectedList)
					{
						this.AddToRedoList(gi);
					}

					this.selectedList.Clear();
				}
				else
				{
					this.UndoAnnotation();
				}

				this.ForceRepaint();
			}
		}

		/// <summary>
		/// Each false return flags one more item, so the undeleted count falls until UndoAnnotation
		/// reports nothing left and the loop ends.
		/// </summary>
		public void UndoAllItems()
		{
			if (this.Annotations.Count > 0)
			{
				while (!this.UndoAnnotation())
				{
					;
				}

				this.ForceRepaint();
			}
		}

		private void RemoveStripTease()
		{
			this.StripTeaseYCoord = NoStripTease;
			this.ForceRepaint();
		}

		/// <summary>
		/// Works in annotation units and squares the sides, so sign is ignored: 8x8 gives 128 and
		/// is rejected, 9x8 gives 145 and is kept.
		/// </summary>
		private static bool BigEnough(Rectangle r)
		{
			// The Hypotenuse squared of the sides must be more than 128
			return r.Width * r.Width + r.Height * r.Height > 128;
		}

		/// <summary>
		/// r is in annotation units and is converted separately for each picture box, since their
		/// widths differ. Unlike the parameterless overload, this one does not check CanDraw on the
		/// mirror.
		/// </summary>
		public void ForceRepaint(Rectangle r)
		{
			if (this.MirrorForm != null)
			{
				this.MirrorForm.paintArea.Invalidate(AnnotationToPaintAreaCoord(r, this.MirrorForm.paintArea), false /* don't bother erase*/);
				this.MirrorForm.paintArea.Update();
			}

			this.paintArea.Invalidate(AnnotationToPaintAreaCoord(r, this.paintArea));
			this.paintArea.Update();
		}
		#endregion

		#region -- event handlers --

		/// <summary>
		/// Undone items for the current page, newest on top; cleared when the page changes.
		/// </summary>
		private readonly Stack<GraphicalItem> redoList = new Stack<GraphicalItem>();
		/// <summary>
		/// Items chosen with the select tool; replaced wholesale by a rubber-band selection or a
		/// paste.
		/// </summary>
		private List<GraphicalItem> selectedList = new List<GraphicalItem>();

		/// <summary>
		/// Clears any earlier big arrow and strip-tease (unless the strip tool is active) and ends
		/// text editing, then acts by tool. The tracker receives only the press point and returns
		/// the finished line, rectangle or drag offset, so shapes are built here with their final
		/// geometry.
		/// </summary>
		private void PaintArea_MouseDown(object sender, MouseEventArgs e)
		{
			// Width above zero means an arrow is drawn on screen; it was never an annotation, so
			// repainting its area erases it.
			if (this.bigArrowRect.Width > 0)
			{
				// Erase old big arrow before starting new operation
				this.ForceRepaint(this.bigArrowRect);
				this.bigArrowRect.Width = 0;
			}

			if (this.StripTeaseYCoord < GlassLayer.NoStripTease && this.CurrToolType != ToolType.TTStripTease)
			{
				this.RemoveStripTease();
			}

			this.EndTextMode();

			if (this.CurrToolType == ToolType.TTArrowCallOut || this.CurrToolType == ToolType.TTLineOrCallOut)
			{
				// TrackLine's left/top is the start point and right/bottom the end; the line
				// becomes a two-point FreeForm, with an arrowhead for the arrow callout tool.
				this.theRect = PaintAreaToAnnotationCoord(this.rt.TrackLine(e.X, e.Y), this.paintArea);
				if (!BigEnough(this.theRect))
				{
					return;  // Don't make (or complete painting) it (a tiny tiny rectangle, we probably shouldn't infer that was the intent)
				}
				else
				{
					FreeForm line = new FreeForm(this, new Point(this.theRect.Left, this.theRect.Top), this.CurrPenColour);
					this.Annotations.Add(line);
					line.AddPoint(new Point(this.theRect.Right, this.theRect.Bottom));
					if (this.CurrToolType == ToolType.TTArrowCallOut)
					{
						line.SetArrow();
					}
				}
			}

			// Pressing inside a selected item drags the whole selection: the union of their outer
			// rectangles is tracked in pixels, and the returned offset is converted back to
			// annotation units and applied to each. Pressing elsewhere rubber-bands a new
			// selection of undeleted items.
			if (this.CurrToolType == ToolType.TTSelect)  // special case, capture moving item
			{
				Point p = PaintAreaToAnnotationCoord(new Point(e.X, e.Y), this.paintArea);
				if (this.selectedList.Any(gi => gi.Contains(p)))  // moving one of the previously SELECTED items
				{
					GraphicalItem gi = this.selectedList[0];
					Rectangle r = gi.OuterRect();
					for (int i = 1; i < this.selectedList.Count; i++)
					{
						gi = this.selectedList[i];
						r = Rectangle.Union(r, gi.OuterRect());
					}

					r = AnnotationToPaintAreaCoord(r, this.paintArea);
					Point delta = this.rt.DragRect(e.X, e.Y, r);
					delta = PaintAreaToAnnotationCoord(delta, this.paintArea);
					foreach (GraphicalItem gg in this.selectedList)
					{
						gg.MoveBy(delta);
					}
				}
				else // Re-selecting
				{
					this.theRect = PaintAreaToAnnotationCoord(this.rt.TrackRect(e.X, e.Y), this.paintArea);
					this.selectedList = this.Annotations.Where(i => !i.Deleted && i.WithinRect(this.theRect)).ToList();
				}
			}
			else if (this.CurrToolType == ToolType.TTEllipse
				|| this.CurrToolType == ToolType.TTHighLight
				|| this.CurrToolType == ToolType.TTRect
				|| this.CurrToolType == ToolType.TTText)
			{
				// Converted to annotation units before any size test or item creation.
				this.theRect = PaintAreaToAnnotationCoord(this.rt.TrackRect(e.X, e.Y), this.paintArea);

				if (this.CurrToolType == ToolType.TTRect)
				{
					if (!BigEnough(this.theRect))
					{
						return;  // Don't make (or complete painting) it (a tiny tiny rectangle, we probably shouldn't infer that was the intent)
					}
					else
					{
						this.Annotations.Add(new RectShape(this, this.theRect, this.CurrPenColour, Color.Transparent, this.CurrPenColour));
					}
				}

				if (this.CurrToolType == ToolType.TTHighLight)
				{
					if (!BigEnough(this.theRect))
					{
						return;  // Don't make (or complete painting) it (a tiny tiny rectangle, we probably shouldn't infer that was the intent)
					}
					else
					{
						// A highlight is a plain item with no outline and the brush colour at
						// alpha 0x40.
						this.Annotations.Add(new GraphicalItem(this, this.theRect, Color.Transparent, Color.FromArgb(0x40, this.CurrBrushColour), Color.Transparent));
					}
				}

				if (this.CurrToolType == ToolType.TTText)
				{
					// Clicking on an existing item's text reopens it for editing; a blank title
					// keeps its own colours.
					GraphicalItem found = null;
					foreach (GraphicalItem gi in this.Annotations)
					{
						if (gi.TextFoundAt(this.theRect))
						{
							found = gi;
							break;
						}
					}

					if (found != null)
					{
						found.surface = this;
						if (!found.IsBlankTitle)
						{
							found.TextColour = this.CurrPenColour;
							found.PenColour = this.CurrPenColour;
						}

						found.Edit(found.Text);
						return;
					}
					else
					{
						// A new text box is added and painted before editing starts, and the
						// control takes focus so key presses reach GlassLayer_KeyPress.
						found = new GraphicalItem(this, this.theRect, Color.Transparent, Color.White, this.CurrPenColour);
						this.Annotations.Add(found);
						this.ForceRepaint();
						this.Focus();
						Point newPosition = Cursor.Position;
						newPosition.Offset(1, 1);
						Cursor.Position = newPosition;
						found.Edit("\r");
						return;
					}
				}

				if (this.CurrToolType == ToolType.TTEllipse)
				{
					if (!BigEnough(this.theRect))
					{
						return;  // Don't make (or complete painting) it (a tiny tiny rectangle, we probably shouldn't infer that was the intent)
					}
					else
					{
						// Fall through... if the drawn thing was big enough, go on to create the ellipse...
						this.Annotations.Add(new Ellipse(this, this.theRect, this.CurrPenColour, Color.Transparent, this.CurrPenColour));
					}
				}
			}
			else if (this.CurrToolType == ToolType.TTFreeForm || this.CurrToolType == ToolType.TTChisel)
			{
				// setup mouse-motion resolution
				this.prevPoint.X = e.X;
				this.prevPoint.Y = e.Y;

				Point point = PaintAreaToAnnotationCoord(this.prevPoint, this.paintArea);

				// draw the freeform starting spot, even if it's just a dot
				if (this.CurrToolType == ToolType.TTFreeForm)
				{
					// Three annotation units in pixels; at a paint area 1024 wide the radius is
					// 0.75.
					float spotRadius = (float)AnnotationToPaintAreaCoord(3d, this.paintArea);

					using (Graphics gr = this.paintArea.CreateGraphics())
					using (SolidBrush spotBrush = new SolidBrush(this.CurrPenColour))
					{
						gr.SmoothingMode = SmoothingMode.AntiAlias;
						gr.FillEllipse(spotBrush, e.X - spotRadius, e.Y - spotRadius, 2 * spotRadius, 2 * spotRadius);
					}

					if (this.MirrorForm != null && this.MirrorForm.CanDraw)
					{
						// The spot is in this layer's pixels; the scale takes it to the mirror's.
						using (Graphics mpGr = this.MirrorForm.paintArea.CreateGraphics())
						using (SolidBrush spotBrush = new SolidBrush(this.CurrPenColour))
						{
							mpGr.SmoothingMode = SmoothingMode.AntiAlias;
							// Example: a mirror 2048 wide over a layer 1024 wide gives scale 2.
							float scale = this.MirrorForm.paintArea.Width / (float)this.paintArea.Width;
							mpGr.ScaleTransform(scale, scale);
							mpGr.FillEllipse(spotBrush, e.X - spotRadius, e.Y - spotRadius, 2 * spotRadius, 2 * spotRadius);
						}
					}
				}

				// fInProgress stays set until MouseUp; MouseMove appends points only while it is
				// non-null.
				if (this.CurrToolType == ToolType.TTFreeForm)
				{
					this.fInProgress = new FreeForm(this, point, this.CurrPenColour);
				}
				else
				{
					this.fInProgress = new Chisel(this, point, this.CurrBrushColour);
				}

				this.Annotations.Add(this.fInProgress);
				return;
			}
			else if (this.CurrToolType == ToolType.TTBigArrow || this.CurrToolType == ToolType.TTRevBigArrow)
			{
				// The press point becomes the arrow's tip in annotation units; the body extends
				// 192 units to the right, or to the left for the reversed arrow by mirroring each
				// X about the tip.
				int left = PaintAreaToAnnotationCoord(e.X, this.paintArea);
				int top = PaintAreaToAnnotationCoord(e.Y, this.paintArea);

				Point[] aPoints = new Point[]
				{
					new Point(0, 0),

					new Point(192, -78),
					new Point(160, 0),
					new Point(192, 78)
				};
				for (int i = 0; i < aPoints.Length; i++)
				{
					if (this.CurrToolType == ToolType.TTRevBigArrow)
					{
						aPoints[i].X = left - aPoints[i].X;
					}
					else
					{
						aPoints[i].X += left;
					}

					aPoints[i].Y += top;
				}

				// Bounds cover the polygon's X span of 192 and Y span of ±78 with a 4-unit margin;
				// the reversed arrow's box starts 192 units further left.
				this.bigArrowRect = new Rectangle(left - 4, top - 82, 200, 164);
				if (this.CurrToolType == ToolType.TTRevBigArrow)
				{
					this.bigArrowRect.X -= 192;
				}

				// Drawn straight onto the screen, not added to Annotations, so the next paint of
				// that area removes it.
				using (Graphics gr = this.paintArea.CreateGraphics())
				{
					float arrowToGraphicsDim = (float)(this.paintArea.Width / 4096d);
					gr.ScaleTransform(arrowToGraphicsDim, arrowToGraphicsDim);
					gr.SmoothingMode = SmoothingMode.AntiAlias;
					gr.FillPolygon(new SolidBrush(Color.LightBlue), aPoints);
					gr.DrawPolygon(new Pen(Color.DarkBlue, 3f), aPoints);
				}

				if (this.MirrorForm != null && this.MirrorForm.CanDraw)
				{
					using (Graphics gr = this.MirrorForm.paintArea.CreateGraphics())
					{
						gr.SmoothingMode = SmoothingMode.AntiAlias;
						float arrowToGraphicsDim = (float)(this.MirrorForm.paintArea.Width / 4096d);
						gr.ScaleTransform(arrowToGraphicsDim, arrowToGraphicsDim);
						gr.FillPolygon(new SolidBrush(Color.LightBlue), aPoints);
						gr.DrawPolygon(new Pen(Color.DarkBlue, 3f), aPoints);
					}
				}

				return;
			}
			else if (this.CurrToolType == ToolType.TTStripTease)
			{
				// Stored in annotation units so the strip stays in place when the paint area is
				// rescaled.
				this.StripTeaseYCoord = PaintAreaToAnnotationCoord(e.Y, this.paintArea);
				this.ForceRepaint();
				return;
			}

			// Reached by the line, callout, select, rectangle, highlight and ellipse paths; focus
			// lets later key presses reach this control.
			this.ForceRepaint();
			this.Focus();
		}

		/// <summary>
		/// While the left button is held during a stroke, only the new segment is drawn, straight
		/// to the screen in pixels, and the point is added to the item in annotation units; the
		/// full stroke is redrawn from the item on the next paint.
		/// </summary>
		private void PaintArea_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.CurrToolType == ToolType.TTFreeForm || this.CurrToolType == ToolType.TTChisel)
			{
				if (e.Button == MouseButtons.Left && this.fInProgress != null)
				{
					// Pen width is kept in annotation units, so the preview line matches what the
					// item later draws.
					float lineThick = (float)AnnotationToPaintAreaCoord(GraphicalItem.PenWidth, this.paintArea);
					Point newPoint = new Point(e.X, e.Y);
					Point newAnnotationCoord = PaintAreaToAnnotationCoord(newPoint, this.paintArea);

					// avoid stuttering
					if (newPoint != this.prevPoint)
					{
						using (Graphics gr = this.paintArea.CreateGraphics())
						{
							gr.SmoothingMode = SmoothingMode.AntiAlias;

							if (this.CurrToolType == ToolType.TTChisel)
							{
								Chisel.DrawLine(gr, this.paintArea, this.prevPoint, newPoint, this.CurrBrushColour);
								if (this.MirrorForm != null && this.MirrorForm.CanDraw)
								{
									using (Graphics mpGr = this.MirrorForm.paintArea.CreateGraphics())
									{
										mpGr.SmoothingMode = SmoothingMode.AntiAlias;
										// The segment's points are in this layer's pixels, so the
										// mirror scales by the ratio of the widths.
										float scale = this.MirrorForm.paintArea.Width / (float)this.paintArea.Width;
										mpGr.ScaleTransform(scale, scale);
										Chisel.DrawLine(mpGr, this.MirrorForm.paintArea, this.prevPoint, newPoint, this.CurrBrushColour);
									}
								}
							}
							else // a lovely freehand line
							{
								Pen linePen = new Pen(
									this.CurrPenColour, lineThick)
								{
									StartCap = LineCap.Round,
									EndCap = LineCap.Round
								};
								gr.DrawLine(linePen, this.prevPoint, newPoint);

								if (this.MirrorForm != null && this.MirrorForm.CanDraw)
								{
									using (Graphics mpGr = this.MirrorForm.paintArea.CreateGraphics())
									{
										mpGr.SmoothingMode = SmoothingMode.AntiAlias;
										float scale = this.MirrorForm.paintArea.Width / (float)this.paintArea.Width;
										mpGr.ScaleTransform(scale, scale);
										mpGr.DrawLine(linePen, this.prevPoint, newPoint);
									}
								}

								linePen.Dispose();
							}
						}
					}

					// Advanced on every call, so the next segment starts where this one ended.
					this.prevPoint = newPoint;
					this.fInProgress.AddPoint(newAnnotationCoord);
				}
			}
		}

		private void PaintArea_MouseUp(object sender, MouseEventArgs e)
		{
			// Handles the release point as a last move, so the stroke ends exactly where the
			// button was let go.
			this.PaintArea_MouseMove(sender, e);

			// left down means end of freeform item
			if (this.fInProgress != null)
			{
				// Finishes the point list and drops the reference so later moves don't extend this
				// stroke.
				this.fInProgress.EndPointList();
				this.fInProgress = null;
			}
		}

		private void PaintArea_Paint(object sender, PaintEventArgs e)
		{
			// Can't paint before we have a background image (quell a silly error)
			if (this.paintArea.Image == null)
			{
				return;
			}

			// Local vari for function
			Graphics gr = e.Graphics;

			// Erase tease arrow if want to drop next to it
			if (this.bigArrowRect.Width > 0)
			{
				// Any paint drops the big-arrow marker; the mirror's matching area is repainted so
				// the arrow goes there as well.
				if (this.MirrorForm != null && this.MirrorForm.CanDraw)
				{
					Rectangle mirrorArrowRect = ScaleRect(this.bigArrowRect, this.MirrorForm.paintArea.Width, 4096);
					this.MirrorForm.paintArea.Invalidate(mirrorArrowRect);
					this.MirrorForm.paintArea.Update();
				}

				this.bigArrowRect.Width = 0;
			}

			// Annotations are drawn inside a container scaled by width / 4096, so items draw in
			// annotation units. Ending the container restores pixel units for the overlays that
			// follow.
			GraphicsContainer gc = gr.BeginContainer();

			float fFactor = (float)(this.paintArea.Width / 4096d);
			gr.ScaleTransform(fFactor, fFactor);

			gr.SmoothingMode = SmoothingMode.AntiAlias;
			gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

			// Draw graphical elements, if any
			if (!string.IsNullOrWhiteSpace(this.CurrentPage))
			{
				foreach (GraphicalItem gi in this.Annotations.Where(i => !i.Deleted))
				{
					gi.Draw(this.paintArea, gr);
				}
			}

			// draw all the marquee's if any
			if (this.CurrToolType == ToolType.TTSelect)
			{
				foreach (GraphicalItem gi in this.selectedList)
				{
					gi.DrawMarquee(gr);
				}
			}

			gr.EndContainer(gc);

			// do strip-tease on top of glassheet after drawing
			if (this.StripTeaseYCoord < GlassLayer.NoStripTease)
			{
				// Shades from the strip's pixel row down to the bottom of the paint area with the
				// pen colour at alpha 64.
				int stripPixel = AnnotationToPaintAreaCoord(this.StripTeaseYCoord, this.paintArea);
				using (SolidBrush stripBrush = new SolidBrush(Color.FromArgb(64, this.CurrPenColour)))
				{
					gr.FillRectangle(stripBrush, 0, stripPixel, this.paintArea.Width, this.paintArea.Height - stripPixel);
				}
			}

			// do a very noticeable blank on top of glassheet after drawing for blanked forms
			if (this.MirrorForm != null && this.MirrorForm.ForcedBlank)
			{
				using (SolidBrush dimBrush = new SolidBrush(Color.FromArgb(64, Color.Black)))
				using (StringFormat stringFormat = StringFormat.GenericDefault)
				using (Font blankFont = new Font("Arial", 84))
				using (SolidBrush textBrush = new SolidBrush(Color.Red))
				{
					gr.FillRectangle(dimBrush, 0, 0, this.paintArea.Width, this.paintArea.Height);
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Center;

					gr.DrawString(
						"Projector blanked",
						blankFont,
						textBrush,
						new RectangleF(0, 0, this.paintArea.Width, this.paintArea.Height),
						stringFormat);
				}
			}
		}

		// It's important to grab keydown for tool select vs. delete
		private void GlassLayer_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete in select mode goes through UndoOneItem, so deleted items can be brought back
			// with Redo.
			if (e.KeyCode == Keys.Delete && this.CurrToolType == ToolType.TTSelect)
			{
				this.UndoOneItem(); // instead of delete which just killed the selected ones, undo matches onscreen to manage refresh
				e.Handled = true;
				return;
			}

			e.Handled = false;
		}

		// It's important to grab keypress for tools that it applies to, along with ctl keys general
		private void GlassLayer_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Presume we will not decide otherwise
			if (e != null)
			{
				e.Handled = false;
			}

			// selected tools 'typing in'
			if (!char.IsControl(e.KeyChar) && this.Annotations.Count > 0)
			{
				if (this.CurrToolType == ToolType.TTLineOrCallOut
					|| this.CurrToolType == ToolType.TTEllipse
					|| this.CurrToolType == ToolType.TTRect
					|| this.CurrToolType == ToolType.TTText
					|| this.CurrToolType == ToolType.TTArrowCallOut)
				{
					e.Handled = true;
					this.Annotations.Last().Edit(new string(e.KeyChar, 1));
					return;
				}
			}

			// ctl- for accelarated special cut/copy/paste transfers between pages within / between applications
			if (char.IsControl(e.KeyChar))
			{
				// Control characters 3, 24 and 22 are the codes produced by Ctrl+C, Ctrl+X and
				// Ctrl+V.
				if (e.KeyChar == 3)
				{
					this.CopyAnnotations();
				}
				else if (e.KeyChar == 24)
				{
					this.CutAnnotations();
				}
				else if (e.KeyChar == 22)
				{
					this.PasteAnnotations();
				}
			}
		}

		/// <summary>
		/// Annotation space is always 4096 units wide; both axes use the width ratio, so aspect is
		/// kept. Example: at width 1024, pixel (100, 50) becomes (400, 200).
		/// </summary>
		public static Point PaintAreaToAnnotationCoord(Point mp, PictureBox p)
		{
			return GlassLayer.ScalePoint(mp, 4096, p.Width);
		}

		public static Size PaintAreaToAnnotationCoord(Size ms, PictureBox p)
		{
			return GlassLayer.ScaleSize(ms, 4096, p.Width);
		}

		public static Rectangle PaintAreaToAnnotationCoord(Rectangle r, PictureBox p)
		{
			return GlassLayer.ScaleRect(r, 4096, p.Width);
		}

		public static int PaintAreaToAnnotationCoord(int x, PictureBox p)
		{
			return GlassLayer.ScaleInt(x, 4096, p.Width);
		}

		public static double PaintAreaToAnnotationCoord(double v, PictureBox p)
		{
			// The double overloads skip rounding, which suits sub-pixel sizes such as pen widths
			// and dot radii.
			return (v * 4096d) / p.Width;
		}

		public static Point AnnotationToPaintAreaCoord(Point ap, PictureBox p)
		{
			return GlassLayer.ScalePoint(ap, p.Width, 4096);
		}

		public static Size AnnotationToPaintAreaCoord(Size ans, PictureBox p)
		{
			return GlassLayer.ScaleSize(ans, p.Width, 4096);
		}

		public static Rectangle AnnotationToPaintAreaCoord(Rectangle r, PictureBox p)
		{
			return GlassLayer.ScaleRect(r, p.Width, 4096);
		}

		public static int AnnotationToPaintAreaCoord(int x, PictureBox p)
		{
			return GlassLayer.ScaleInt(x, p.Width, 4096);
		}

		public static double AnnotationToPaintAreaCoord(double v, PictureBox p)
		{
			return (v * p.Width) / 4096d;
		}

		public static int ScaleInt(int unscaled, int scaleNumerator, int scaleDenominator)
		{
			// Adds half the denominator before integer division to round to nearest: 3 * 1024 /
			// 4096 gives (3072 + 2048) / 4096 = 1. Division truncates toward zero, so negative
			// values round differently: -3 gives 0. The product is computed in int.
			return ((unscaled * scaleNumerator) + (scaleDenominator / 2)) / scaleDenominator;
		}

		public static Point ScalePoint(Point p, int scaleNumerator, int scaleDenominator)
		{
			return new Point(GlassLayer.ScaleInt(p.X, scaleNumerator, scaleDenominator), GlassLayer.ScaleInt(p.Y, scaleNumerator, scaleDenominator));
		}

		public static Size ScaleSize(Size s, int scaleNumerator, int scaleDenominator)
		{
			return new Size(GlassLayer.ScaleInt(s.Width, scaleNumerator, scaleDenominator), GlassLayer.ScaleInt(s.Height, scaleNumerator, scaleDenominator));
		}

		public static Rectangle ScaleRect(Rectangle r, int scaleNumerator, int scaleDenominator)
		{
			// Location and size are scaled separately, so the right edge can differ by one unit
			// from scaling the edge itself.
			return new Rectangle(GlassLayer.ScalePoint(r.Location, scaleNumerator, scaleDenominator), GlassLayer.ScaleSize(r.Size, scaleNumerator, scaleDenominator));
		}

		private void GlassLayer_SizeChanged(object sender, EventArgs e)
		{
			// Reassigning the page runs the whole setter: the annotations are flushed and
			// reattached, a hand-drawn page is saved, redo and selection are cleared, and the
			// image is refitted to the new size.
			this.CurrentPage = this.CurrentPage;
		}

		#endregion

		#region -- private members --
		/// <summary>
		/// File under the per-user local application data folder, passed to StateStore.Load.
		/// </summary>
		private readonly string annotationPath = System.Windows.Forms.Application.LocalUserAppDataPath + "\\annotation.state";

		private Rectangle theRect; // TEMP while drawing a RECT
		/// <summary>
		/// Width above zero means an arrow is currently drawn on screen.
		/// </summary>
		private Rectangle bigArrowRect; // TEMP for BigArrow rendering
		/// TEMP for FreeForm rendering
		private FreeForm fInProgress;
		/// tracker for rubberband drags and expansions
		private RectTracker rt;
		/// TEMP for freeform lines
		private Point prevPoint;

		/// <summary>
		/// Create a mirror form and place it at the indicated onscreen location, making it fully visible
		/// </summary>
		/// <param name="mirrorBounds">the bounds and position of the virtual projection</param>
		public void CreateMirrorAt(Rectangle mirrorBounds)
		{
			this.MirrorForm = new Mirror(this, mirrorBounds);
		}

		public float PaintAreaFontHeight()
		{
			// Example: at a paint area 2048 wide, 48 units become 24.
			return (float)AnnotationToPaintAreaCoord(AnnotationUnitFontHeight, this.paintArea);
		}

		private void GlassLayer_Load(object sender, EventArgs e)
		{
			// The tracker needs paintArea, which InitializeComponent created; Annotations gets its
			// first list here.
			this.CurrToolType = ToolType.TTFreeForm;
			this.theRect = Rectangle.Empty;
			this.bigArrowRect = Rectangle.Empty;
			this.StripTeaseYCoord = GlassLayer.NoStripTease;
			this.rt = new RectTracker(this.paintArea);
			this.Annotations = new List<GraphicalItem>();
		}

		private void GlassLayer_VisibleChanged(object sender, EventArgs e)
		{
			// The mirror follows this control's visibility.
			if (this.MirrorForm != null)
			{
				if (this.Visible)
				{
					this.MirrorForm.Show();
				}
				else
				{
					this.MirrorForm.Hide();
				}
			}
		}

		/// <summary>
		/// Copies the screen area r into a new 32-bit ARGB bitmap; the caller owns and disposes the
		/// result.
		/// </summary>
		public static Image ScreenScrape(Rectangle r)
		{
			Image result = new Bitmap(r.Width, r.Height, PixelFormat.Format32bppArgb);
			using (Graphics gr = Graphics.FromImage(result))
			{
				// Actually copies the screen
				gr.CopyFromScreen(
					r.Left,                 // Source offset
					r.Top,                  //   ditto
					0,
					0,                      // Destination (internal) offset
					new Size(r.Width, r.Height), // copy size
					CopyPixelOperation.SourceCopy);
			}

			return result;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.paintArea = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.paintArea)).BeginInit();
			this.SuspendLayout();
			// 
			// paintArea
			// 
			this.paintArea.BackColor = Color.Black;
			this.paintArea.Location = new Point(19, 19);
			this.paintArea.Margin = new Padding(0);
			this.paintArea.Name = "paintArea";
			this.paintArea.Size = new Size(738, 399);
			this.paintArea.TabIndex = 0;
			this.paintArea.TabStop = false;
			this.paintArea.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintArea_Paint);
			this.paintArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PaintArea_MouseDown);
			this.paintArea.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PaintArea_MouseMove);
			this.paintArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PaintArea_MouseUp);
			// 
			// GlassLayer
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.BackColor = Color.Black;
			this.Controls.Add(this.paintArea);
			this.Name = "GlassLayer";
			this.Size = new Size(785, 441);
			this.Load += new System.EventHandler(this.GlassLayer_Load);
			this.SizeChanged += new System.EventHandler(this.GlassLayer_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.GlassLayer_VisibleChanged);

			this.KeyDown += new KeyEventHandler(this.GlassLayer_KeyDown);
			this.KeyPress += new KeyPressEventHandler(this.GlassLayer_KeyPress);

			((System.ComponentModel.ISupportInitialize)(this.paintArea)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.PictureBox paintArea;
		#endregion
	}
}
