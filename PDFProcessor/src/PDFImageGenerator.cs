/*
 * Rasterizes PDF pages to PNG files by running a Ghostscript console program kept in a
 * "GhostScript" folder beside the executing assembly, and reads page sizes and orientation through
 * PdfSharp. GenerateScrolledCropped checks its input, makes sure the "<name>.images" folder beside
 * the PDF exists, and fills the placeholders of an argument template. It then runs Ghostscript
 * through Shell and waits for it to finish. Images are named by four-digit page number, such as
 * 0001.png. Generate is the plain case with no crop, zoom or offset, and GetPageDimensions works
 * on its own.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.Globalization;

namespace PDFProcessor
{
    /// <summary>
    /// Orientation and page size in points (1/72 inch), one per page, as filled by
    /// GetPageDimensions.
    /// </summary>
    public struct PageDimension
    {
        public bool Landscape;
        public SizeF SizePoints;
    }

    public static class PDFImageGenerator
    {
        /// <summary>
        /// $GSPATH$ becomes the "GhostScript" folder next to the executing assembly.
        /// </summary>
        private static readonly string gsCmd = "$GSPATH$gswin64c.exe";
        /// <summary>
        /// GenerateScrolledCropped replaces all six $...$ placeholders on every call. %04d is left
        /// for Ghostscript to number the output pages, and png16m writes 24-bit colour PNGs.
        /// </summary>
        private static readonly string gsArgs = @"-dQUIET -dSAFER -dBATCH -dNOPAUSE $CROPBOX$ -dGraphicsAlphaBits=4 -dTextAlphaBits=4 $PAGELIST$ -sDEVICE=png16m -dMaxBitmap=2147483647 -r$PIXPERINCH$ -o ""$OUTDIR$\%04d.png"" $OFFSET$ ""$INPUTFILE$""";

        /// <summary>
        /// Passing Size.Empty and Point.Empty with zoom 1 makes the crop-box and offset
        /// placeholders become empty strings.
        /// </summary>
        public static void Generate(string pdfPath, int pixelsPerInch, int pageNumber = 0)
        {
            GenerateScrolledCropped(pdfPath, pixelsPerInch, Point.Empty, 1, Size.Empty, pageNumber);
        }

        /// <summary>
        /// Only checks that the folder exists, not whether it holds any images.
        /// </summary>
        public static bool ImagesAlreadyGenerated(string pdfPath)
        {
            return Directory.Exists(ImagesFolderFor(pdfPath));
        }

        public static string ImagesFolderFor(string pdfPath)
        {
            // Drops the last four characters and appends ".images", so "C:\docs\a.pdf" becomes
            // "C:\docs\a.images".
            return pdfPath.Substring(0, pdfPath.Length - 4) + ".images";
        }

        /// <summary>
        /// Runs cmd with no window and returns all its standard output followed by all its standard
        /// error as one string.
        /// </summary>
        public static string Shell(string cmd, string args, bool waitForIt)
        {
            using (Process proc = new Process())
            using (Stream outs = new MemoryStream())
            using (TextWriter outw = new StreamWriter(outs))
            using (Stream errs = new MemoryStream())
            using (TextWriter oute = new StreamWriter(errs))
            {
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;

                // The handlers are called as lines arrive and buffer them into the in-memory
                // writers.
                proc.OutputDataReceived += (sender, arg) => { outw.WriteLine(arg.Data); };
                proc.ErrorDataReceived += (sender, arg) => { oute.WriteLine(arg.Data); };

                proc.StartInfo.FileName = cmd;
                proc.StartInfo.Arguments = args;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.Start();
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();

                if (waitForIt)
                {
                    proc.WaitForExit();
                }

                // Flushing pushes the writers' buffered text into the memory streams before they
                // are rewound and read.
                outw.Flush();
                oute.Flush();
                outs.Seek(0, SeekOrigin.Begin);
                errs.Seek(0, SeekOrigin.Begin);

                StringBuilder sb = new StringBuilder();
                using (StreamReader stdoutReader = new StreamReader(outs))
                {
                    sb.Append(stdoutReader.ReadToEnd());
                }

                using (StreamReader stderrReader = new StreamReader(errs))
                {
                    sb.Append(stderrReader.ReadToEnd());
                }

                // Output comes first and errors second, not in the order the lines were written.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns one entry per page in document order, with width and height in points.
        /// </summary>
        public static PageDimension[] GetPageDimensions(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }
            // The extension check ignores case, so "A.PDF" is accepted.
            if (!File.Exists(filePath) || !filePath.EndsWith(".pdf", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException("Non-existent file, or not a PDF file");
            }
            PageDimension[] ret = null;
            using (PdfSharp.Pdf.PdfDocument doc = PdfSharp.Pdf.IO.PdfReader.Open(filePath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
            {
                ret = new PageDimension[doc.PageCount];
                int i = 0;
                foreach (PdfSharp.Pdf.PdfPage p in doc.Pages)
                {
                    ret[i++] = new PageDimension
                    {
                        Landscape = p.Orientation == PdfSharp.PageOrientation.Landscape,
                        SizePoints = new SizeF((float)p.Width.Point, (float)p.Height.Point)
                    };
                }
            }

            return ret;
        }

        public static void GenerateScrolledCropped(string pdfPath, int pixelsPerInch, Point blhcPoints, double zoom, Size cropBoxPoints, int pageNumber = 0)
        {
            if (pdfPath == null)
            {
                throw new ArgumentNullException(nameof(pdfPath));
            }
            if (!File.Exists(pdfPath) || !pdfPath.EndsWith(".pdf", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException("Not a valid PDF file to be rasterized");
            }
            // 72 renders one pixel per point, and 1200 is the upper limit.
            if (pixelsPerInch < 72 || pixelsPerInch > 1200)
            {
                throw new ArgumentException("Pixels per inch must be 72 ... 1200");
            }
            if (!PDFImageGenerator.ImagesAlreadyGenerated(pdfPath))
            {
                Directory.CreateDirectory(PDFImageGenerator.ImagesFolderFor(pdfPath));
            }
            string exedir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string cmd = PDFImageGenerator.gsCmd.Replace("$GSPATH$", exedir + @"\GhostScript\");
            string args = PDFImageGenerator.gsArgs.Replace("$PIXPERINCH$", pixelsPerInch.ToString());
            args = args.Replace("$OUTDIR$", PDFImageGenerator.ImagesFolderFor(pdfPath));
            args = args.Replace("$INPUTFILE$", pdfPath);
            // A page number of 0 or less renders every page. A single page is written as 0000.png,
            // a name no page has, so the pages already there are left alone.
            if (pageNumber > 0)
            {
                // -sPageList limits Ghostscript to the one requested page.
                args = args.Replace("$PAGELIST$", string.Format("-sPageList={0}", pageNumber));
                args = args.Replace("%04d.png", "0000.png");
            }
            else
            {
                args = args.Replace("$PAGELIST$", string.Empty);
            }

            // With both sides positive, the output page is fixed to this size in points; otherwise
            // each page keeps its own size.
            if (cropBoxPoints.Width > 0 && cropBoxPoints.Height > 0)
            {
                args = args.Replace("$CROPBOX$", $"-dDEVICEWIDTHPOINTS={cropBoxPoints.Width} -dDEVICEHEIGHTPOINTS={cropBoxPoints.Height} -dFIXEDMEDIA");
            }
            else
            {
                args = args.Replace("$CROPBOX$", string.Empty);
            }

            if (zoom == 1 && blhcPoints.X == 0 && blhcPoints.Y == 0)
            {
                args = args.Replace("$OFFSET$", string.Empty);
            }
            else
            {
                // Invariant culture writes a zoom of 1.5 as "1.5" and not "1,5". For zoom 2 and
                // blhcPoints (100, 50), this produces -c "<</BeginPage{2 2 scale -100 -50
                // translate}>> setpagedevice" -f, which scales and shifts every page before the
                // input file.
                args = args.Replace("$OFFSET$", string.Format(CultureInfo.InvariantCulture, "-c \"<</BeginPage{{{0} {1} scale {2} {3} translate}}>> setpagedevice\" -f", zoom, zoom, -blhcPoints.X, -blhcPoints.Y));
            }

            // Waiting ensures the PNG files exist before the rename below, and the returned output
            // is not used.
            Shell(cmd, args, true);

            // Ghostscript would number a single page 0001 whatever page was asked for, so it lands
            // in 0000.png and is renamed to the real page number, in place of any image that page
            // already had.
            if (pageNumber > 0)
            {
                //rename 0000.png to 0032.png, or whatever
                string pagePath = Path.Combine(PDFImageGenerator.ImagesFolderFor(pdfPath), $"{pageNumber:D4}.png");
                // File.Delete does not throw when the page has no earlier image, and deleting
                // first lets File.Move succeed.
                File.Delete(pagePath);
                File.Move(Path.Combine(PDFImageGenerator.ImagesFolderFor(pdfPath), "0000.png"), pagePath);
            }
        }

    }
}
