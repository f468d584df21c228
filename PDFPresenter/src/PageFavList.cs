using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PDFPresenter {
    /// <summary>
    /// Thumbnails of the open PDF's pages, or of the favourites, beside the glass layer. Each list
    /// keeps its own selection. Favourites are kept in the annotation store; a hand-drawn page is
    /// a favourite whose name is no file path.
    /// </summary>
    public class PageFavList : UserControl {
        private const string HandDrawnPrefix = "HandDrawn ";
        /// <summary>
        /// A store key that no page path and no hand-drawn name can be
        /// </summary>
        private const string FavouritesKey = "Favourites";
        private static readonly Regex PageFileName = new Regex(@"^\d{4}\.png$", RegexOptions.IgnoreCase);
        private static readonly Size ThumbnailSize = new Size(192, 192);
        private static readonly Size BlankPageSize = new Size(1600, 1200);

        private readonly ListView lvThumbnails;
        private readonly ImageList imlThumbnails;
        private List<string> pages = new List<string>();
        private List<string> favourites = new List<string>();
        private bool showingFavourites;
        private string selectedPage;
        private string selectedFavourite;
        private StateStore.StateStore store;
        /// <summary>
        /// The title of a new hand-drawn page, edited as soon as the glass layer shows that page
        /// </summary>
        private GraphicalItem untitled;

        public event EventHandler PageChanged;

        public PageFavList() {
            imlThumbnails = new ImageList { ImageSize = ThumbnailSize, ColorDepth = ColorDepth.Depth32Bit };
            lvThumbnails = new ListView { Dock = DockStyle.Fill, LargeImageList = imlThumbnails, MultiSelect = false, HideSelection = false };
            lvThumbnails.SelectedIndexChanged += LvThumbnails_SelectedIndexChanged;
            Controls.Add(lvThumbnails);
        }

        /// <summary>
        /// The paths of the list shown
        /// </summary>
        public List<string> ImagePaths {
            get { return showingFavourites ? favourites : pages; }
            set {
                if (showingFavourites) {
                    favourites = value;
                    SaveFavourites();
                } else {
                    pages = value;
                }
                FillList();
            }
        }

        /// <summary>
        /// The path of the item selected in the list shown, or null. Setting it selects that item,
        /// which raises PageChanged.
        /// </summary>
        public string SelectedImagePath {
            get { return lvThumbnails.SelectedItems.Count > 0 ? (string)lvThumbnails.SelectedItems[0].Tag : null; }
            set { SelectPath(value); }
        }

        public string SelectedFavourite {
            get { return selectedFavourite; }
            set {
                selectedFavourite = value;
                if (showingFavourites) {
                    SelectPath(value);
                }
            }
        }

        /// <summary>
        /// "3 / 12" for the third of twelve items, or empty with nothing selected
        /// </summary>
        public string IndexAndLength {
            get {
                return lvThumbnails.SelectedIndices.Count > 0 ? string.Format("{0} / {1}", lvThumbnails.SelectedIndices[0] + 1, lvThumbnails.Items.Count) : string.Empty;
            }
        }

        /// <summary>
        /// The store that keeps the favourites
        /// </summary>
        public StateStore.StateStore Store {
            get { return store; }
            set {
                store = value;
                favourites = store?[FavouritesKey] as List<string> ?? new List<string>();
                if (showingFavourites) {
                    FillList();
                }
            }
        }

        public static bool IsHandDrawn(string path) {
            return path != null && path.StartsWith(HandDrawnPrefix);
        }

        /// <summary>
        /// A copy of a page's PNG, so the file is not kept open. A hand-drawn page is its saved
        /// image, or a blank white page.
        /// </summary>
        public static Image GetImageFromPath(string path) {
            if (IsHandDrawn(path)) {
                path = Path.Combine(Application.LocalUserAppDataPath, path + ".png");
                if (!File.Exists(path)) {
                    Bitmap blank = new Bitmap(BlankPageSize.Width, BlankPageSize.Height);
                    using (Graphics g = Graphics.FromImage(blank)) {
                        g.Clear(Color.White);
                    }
                    return blank;
                }
            }
            using (Image img = Image.FromFile(path)) {
                return new Bitmap(img);
            }
        }

        public static Image ResizeImage(Image image, Size size) {
            Bitmap result = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(result)) {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            return result;
        }

        /// <summary>
        /// The pages are the folder's NNNN.png files, in page order.
        /// </summary>
        public void PopulateFromPDFImagesFolder(string folder) {
            pages = Directory.GetFiles(folder).Where(f => PageFileName.IsMatch(Path.GetFileName(f))).OrderBy(f => f, StringComparer.Ordinal).ToList();
            if (!showingFavourites) {
                FillList();
            }
        }

        public void ShowPages() {
            showingFavourites = false;
            FillList();
        }

        public void ShowFavourites() {
            showingFavourites = true;
            FillList();
        }

        public void AddFavourite(string path) {
            if (!favourites.Contains(path)) {
                favourites.Add(path);
                SaveFavourites();
                if (showingFavourites) {
                    FillList();
                }
            }
        }

        public void ClearFavourites() {
            favourites = new List<string>();
            selectedFavourite = null;
            SaveFavourites();
            if (showingFavourites) {
                FillList();
            }
        }

        /// <summary>
        /// A new favourite to draw on: a blank page with a white background item, or the image
        /// given, saved beside the annotation store. Its title is typed in when it is first shown;
        /// left blank, GraphicalItem.EndEdit names it.
        /// </summary>
        public void CreateHandDrawnFavourite(Image img) {
            string name = HandDrawnPrefix + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss.fff");
            List<GraphicalItem> annotations = new List<GraphicalItem>();
            if (img == null) {
                annotations.Add(new GraphicalItem(null, new Rectangle(0, 0, 4096, 4096 * BlankPageSize.Height / BlankPageSize.Width), Color.White, Color.White, Color.White));
            } else {
                img.Save(Path.Combine(Application.LocalUserAppDataPath, name + ".png"), ImageFormat.Png);
            }
            untitled = new GraphicalItem(null, new Rectangle(512, 64, 3072, 128), Color.White, ToolColour.HandDrawnTitleColour, Color.White);
            annotations.Add(untitled);
            if (store != null) {
                store[name] = annotations;
            }
            selectedFavourite = name;
            AddFavourite(name);
        }

        private void SaveFavourites() {
            if (store != null) {
                store[FavouritesKey] = favourites;
            }
        }

        private void FillList() {
            lvThumbnails.BeginUpdate();
            lvThumbnails.Items.Clear();
            imlThumbnails.Images.Clear();
            foreach (string path in ImagePaths) {
                imlThumbnails.Images.Add(Thumbnail(path));
                string label = IsHandDrawn(path) ? path.Substring(HandDrawnPrefix.Length) : Path.GetFileNameWithoutExtension(path);
                lvThumbnails.Items.Add(new ListViewItem(label, imlThumbnails.Images.Count - 1) { Tag = path });
            }
            lvThumbnails.EndUpdate();
            SelectPath(showingFavourites ? selectedFavourite : selectedPage);
        }

        private void SelectPath(string path) {
            lvThumbnails.SelectedItems.Clear();
            ListViewItem item = lvThumbnails.Items.Cast<ListViewItem>().FirstOrDefault(i => (string)i.Tag == path);
            if (item != null) {
                item.Selected = true;
                item.EnsureVisible();
            }
        }

        /// <summary>
        /// A page's thumbnail is made once and kept in the Thumbnails folder; a hand-drawn page's
        /// is made each time.
        /// </summary>
        private static Image Thumbnail(string path) {
            string cached = null;
            if (!IsHandDrawn(path)) {
                string folder = Path.Combine(Application.LocalUserAppDataPath, "Thumbnails");
                Directory.CreateDirectory(folder);
                cached = Path.Combine(folder, Regex.Replace(Path.GetFullPath(path), @"[\\/:]", "_"));
                if (File.Exists(cached)) {
                    return GetImageFromPath(cached);
                }
            }
            Bitmap thumb = new Bitmap(ThumbnailSize.Width, ThumbnailSize.Height);
            using (Image page = GetImageFromPath(path))
            using (Graphics g = Graphics.FromImage(thumb)) {
                float scale = Math.Min((float)thumb.Width / page.Width, (float)thumb.Height / page.Height);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(page, (thumb.Width - page.Width * scale) / 2, (thumb.Height - page.Height * scale) / 2, page.Width * scale, page.Height * scale);
            }
            if (cached != null) {
                thumb.Save(cached, ImageFormat.Png);
            }
            return thumb;
        }

        private void LvThumbnails_SelectedIndexChanged(object sender, EventArgs e) {
            string path = SelectedImagePath;
            if (path == null) {
                return;
            }
            if (showingFavourites) {
                selectedFavourite = path;
            } else {
                selectedPage = path;
            }
            PageChanged?.Invoke(this, EventArgs.Empty);
            if (untitled != null && untitled.surface != null) {
                GraphicalItem title = untitled;
                untitled = null;
                // Once the menu that made the page has closed, so the typing goes to the title
                BeginInvoke((Action)(() => title.Edit(string.Empty)));
            }
        }
    }
}
