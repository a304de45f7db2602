/*
 * Shows three TIFF images, a merge image and two extension images, as thumbnails, puts the
 * selected one into a pan-and-zoom viewer, and can show a text file in a bottom pane that starts
 * collapsed. The constructor reads the saved background colors, then starts one loader per
 * existing file; the handlers subscribed to each loader marshal to the UI thread, build a
 * thumbnail and recolor pixels on a worker. The mergePictureLoading flag is shared state:
 * extension recoloring polls it and waits until the merge image is done. Later background changes
 * flow from the color picker through BackColorForCurrImgSet, which swaps one pixel color for
 * another in the selected image and stores the choice in the shared settings object.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JobManager.CmdTools.CheckBox.SettingsManager;
using System.IO;
using System.Drawing;
using Infragistics.Win.UltraWinTabControl;
using Valsalor.ImageViewer;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class TiffCompareViewer : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// The text-file path is optional; the empty default skips the bottom pane's content. Each
        /// image path is checked with File.Exists, so a missing file just leaves its thumbnail
        /// empty.
        /// </summary>
        public TiffCompareViewer(string mergeTif_DPNE_p, string extention1Tif_DPNE_p, string extention2Tif_DPNE_p, string cbDifTxtFile_DPNE_p = "")
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();

            // The saved colors must be set before any load handler runs, because the recolor steps
            // read background1Img, background2Img and backgroundMergeImg.
            background1Img = ColorTranslator.FromHtml(Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.Img1BackGroundColorHTML);
            background2Img = ColorTranslator.FromHtml(Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.Img2BackGroundColorHTML);
            backgroundMergeImg = ColorTranslator.FromHtml(Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.MergeBackGroundColorHTML);

            // init
            UltraSplitter1.Collapsed = true;

            // The file is read only when a path is given and the file exists.
            if (!cbDifTxtFile_DPNE_p.Equals("") && File.Exists(cbDifTxtFile_DPNE_p))
            {
                try
                {
                    cbDifTxtRichTextBox.Text = File.ReadAllText(cbDifTxtFile_DPNE_p);
                }
                catch (Exception ex)
                {
                    // The pane then shows the exception message instead of the file content.
                    cbDifTxtRichTextBox.Text = ex.Message;
                }
            }

            if (File.Exists(mergeTif_DPNE_p))
            {
                try
                {
                    // The tooltip text is whatever ParsePath_NE returns for the path.
                    new ToolTip().SetToolTip(mergePictureBox, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(mergeTif_DPNE_p));

                    // The handler is attached before LoadTiffByThread is called, so it is in place
                    // whenever the loader raises its event.
                    var tiffLoadingThread = new TiffCompareViewerThread_cls();
                    tiffLoadingThread.SetExtentionImgByThreadDelegateHandler += SetMergeImgByThread;
                    tiffLoadingThread.LoadTiffByThread(mergeTif_DPNE_p);
                }
                catch (Exception ex)
                {
                    // Only exceptions thrown synchronously by the calls in this try block reach
                    // this message box.
                    Interaction.MsgBox("The picture '" + mergeTif_DPNE_p + "' couldn't be loaded correcty. Please check the file!",
                        MsgBoxStyle.Critical, null);
                }
            }

            // Same steps as for the merge image, with the handler for the first extension image.
            if (File.Exists(extention1Tif_DPNE_p))
            {
                try
                {
                    new ToolTip().SetToolTip(extention1PictureBox, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(extention1Tif_DPNE_p));

                    var tiffLoadingThread = new TiffCompareViewerThread_cls();
                    tiffLoadingThread.SetExtentionImgByThreadDelegateHandler += SetExtention1ImgByThread;
                    tiffLoadingThread.LoadTiffByThread(extention1Tif_DPNE_p);
                }
                catch (Exception ex)
                {
                    Interaction.MsgBox("The picture '" + extention1Tif_DPNE_p + "' couldn't be loaded correcty. Please check the file!",
                        MsgBoxStyle.Critical, null);
                }
            }

            // Same steps again, with the handler for the second extension image.
            if (File.Exists(extention2Tif_DPNE_p))
            {
                try
                {
                    new ToolTip().SetToolTip(extention2PictureBox, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(extention2Tif_DPNE_p));

                    var tiffLoadingThread = new TiffCompareViewerThread_cls();
                    tiffLoadingThread.SetExtentionImgByThreadDelegateHandler += SetExtention2ImgByThread;
                    tiffLoadingThread.LoadTiffByThread(extention2Tif_DPNE_p);
                }
                catch (Exception ex)
                {
                    Interaction.MsgBox("The picture '" + extention2Tif_DPNE_p + "' couldn't be loaded correcty. Please check the file!",
                        MsgBoxStyle.Critical, null);
                }
            }

        }

        /// <summary>
        /// True while the merge image is being recolored; both extension BackColorSet methods sleep
        /// in 50 ms steps until it is false again.
        /// </summary>
        private bool mergePictureLoading
        {
            get { return _mergePictureLoading; }
            set { _mergePictureLoading = value; }
        }
        private bool _mergePictureLoading = false;
        private Bitmap loadingImg
        {
            get { return _loadingImg; }
            set { _loadingImg = value; }
        }
        private Bitmap _loadingImg;
        /// <summary>
        /// Full-size merge bitmap, replaced by each recolored copy; null means nothing has loaded
        /// yet, so SetMergeImgByThread takes only the first result.
        /// </summary>
        private Bitmap mergeImg
        {
            get { return _mergeImg; }
            set { _mergeImg = value; }
        }
        private Bitmap _mergeImg;
        /// <summary>
        /// Full-size first extension bitmap; its Tag holds the file path shown in FileNameLabel.
        /// </summary>
        private Bitmap extention1Img
        {
            get { return _extention1Img; }
            set { _extention1Img = value; }
        }
        private Bitmap _extention1Img;
        private Bitmap extention2Img
        {
            get { return _extention2Img; }
            set { _extention2Img = value; }
        }
        private Bitmap _extention2Img;
        /// <summary>
        /// The color that currently stands for background in the image's pixels; recoloring
        /// replaces pixels of exactly this color.
        /// </summary>
        private Color img1BackColorDefault = Color.White;
        private Color img2BackColorDefault = Color.White;
        /// <summary>
        /// Overwritten by mergePictureBox_BackColorSet with the merge background once the merge
        /// image has loaded.
        /// </summary>
        private Color mergeBackColorDefault = ColorTranslator.FromHtml("#EBEBEE");
        /// <summary>
        /// Last background applied to the first extension image; written back to the settings
        /// object as HTML on each change.
        /// </summary>
        private Color background1Img
        {
            get { return _background1Img; }
            set { _background1Img = value; }
        }
        private Color _background1Img;
        private Color background2Img
        {
            get { return _background2Img; }
            set { _background2Img = value; }
        }
        private Color _background2Img;
        private Color backgroundMergeImg
        {
            get { return _backgroundMergeImg; }
            set { _backgroundMergeImg = value; }
        }
        private Color _backgroundMergeImg;
        /// <summary>
        /// Says which image the picker and the color buttons act on; Merge is the initial choice.
        /// </summary>
        public enum selectedImgEnum
        {
            Img1 = 0,
            Img2 = 1,
            Merge = 2,
        }
        private selectedImgEnum selectedImg
        {
            get { return _selectedImg; }
            set { _selectedImg = value; }
        }
        private selectedImgEnum _selectedImg = selectedImgEnum.Merge;
        /// <summary>
        /// Raw pixel bytes snapshot taken at the first color change; later changes recolor from
        /// this snapshot, so the default color stays findable. Example: default White, pick Black
        /// (white→black), then Gray: the snapshot still has white, so white→gray works.
        /// </summary>
        private byte[] argbValuesImg1 = null;
        private byte[] argbValuesImg2 = null;
        private byte[] argbValuesMerge = null;


        #region Img Manipulation Async
        /// <summary>
        /// Signature used to re-invoke the extension handlers on the UI thread.
        /// </summary>
        public delegate void SetExtentionImgByThreadDelegate(Bitmap extentionImg_p, string extentionTif_DPNE_p);
        public async void SetExtention1ImgByThread(Bitmap extentionImg_p, string extentionTif_DPNE_p)
        {
            // Invoke blocks until the UI-thread call reaches its first await, by which time
            // extention1Img is set, so the calling thread then passes over the null check below.
            if (InvokeRequired)
                this.Invoke(new SetExtentionImgByThreadDelegate(this.SetExtention1ImgByThread), new object[] { extentionImg_p, extentionTif_DPNE_p });

            if (extention1Img == null)
            {
                string img1Name = "";
                // Example: "C:\a\job_#A12.tif" gives "#A12.tif" from the index after '_'; TrimEnd
                // then drops the trailing '.', 't', 'i' and 'f' characters, leaving "#A12".
                if (extentionTif_DPNE_p.Contains("_#") & extentionTif_DPNE_p.Contains(".tif"))
                {
                    var cbName = extentionTif_DPNE_p.Substring(extentionTif_DPNE_p.IndexOf("_#") + 1);
                    img1Name = cbName.TrimEnd(".tiff".ToCharArray());
                }
                // Thumbnail text is red to match the red border and the red recolor of this image.
                var imgWithText = ResizedBitmapWithTextCreate(extentionImg_p, img1Name, Color.Red);

                extention1PictureBox.Image = imgWithText;
                // The path in Tag is what OpenImage starts on double-click.
                extention1PictureBox.Tag = extentionTif_DPNE_p;

                // store last set image
                extention1Img = extentionImg_p;
                // PixelColorOfBitmapChange copies Tag to each new bitmap, so the path survives
                // recoloring.
                extention1Img.Tag = extentionTif_DPNE_p;

                // Runs on a worker so the wait on mergePictureLoading does not block the UI
                // thread.
                await Task.Run(() => extention1PictureBox_BackColorSet());
            }
        }
        /// <summary>
        /// Same steps as SetExtention1ImgByThread, with LimeGreen text for the second image.
        /// </summary>
        public async void SetExtention2ImgByThread(Bitmap extentionImg_p, string extentionTif_DPNE_p)
        {
            if (InvokeRequired)
                this.Invoke(new SetExtentionImgByThreadDelegate(this.SetExtention2ImgByThread), new object[] { extentionImg_p, extentionTif_DPNE_p });

            if (extention2Img == null)
            {
                string img2Name = "";
                if (extentionTif_DPNE_p.Contains("_#") & extentionTif_DPNE_p.Contains(".tif"))
                {
                    var cbName = extentionTif_DPNE_p.Substring(extentionTif_DPNE_p.IndexOf("_#") + 1);
                    img2Name = cbName.TrimEnd(".tiff".ToCharArray());
                }
                var imgWithText = ResizedBitmapWithTextCreate(extentionImg_p, img2Name, Color.LimeGreen);

                extention2PictureBox.Image = imgWithText;
                extention2PictureBox.Tag = extentionTif_DPNE_p;

                // store last set image
                extention2Img = extentionImg_p;
                extention2Img.Tag = extentionTif_DPNE_p;

                await Task.Run(() => extention2PictureBox_BackColorSet());
            }
        }
        /// <summary>
        /// Unlike the extension handlers, the else branch keeps the body to the UI thread only.
        /// </summary>
        public async void SetMergeImgByThread(Bitmap Img_p, string Tif_DPNE_p)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.SetMergeImgByThread(Img_p, Tif_DPNE_p)));
            }
            else
            {
                if (mergeImg == null)
                {
                    // Raised before recoloring so extension recoloring waits for the merge image
                    // first.
                    mergePictureLoading = true;
                    mergeImg = Img_p;

                    // mergePictureBox_BackColorSet runs on a worker and invokes back to the UI
                    // thread for the thumbnail.
                    await Task.Run(() => mergePictureBox_BackColorSet(Tif_DPNE_p));

                    mergePictureLoading = false;

                    // After the await, mergeImg is the recolored copy; it becomes the first image
                    // in the viewer, and the container turns gold.
                    SetImageToPanAndZoomImageControl(mergeImg);
                    this.SplitContainer1.BackColor = Color.Gold;
                }
            }

        }
        /// <summary>
        /// A null image leaves the viewer and label unchanged; the label only changes when the
        /// bitmap carries a Tag path.
        /// </summary>
        private void SetImageToPanAndZoomImageControl(Bitmap img_p)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.SetImageToPanAndZoomImageControl(img_p)));
            }
            else
            {
                if (img_p != null)
                    PanAndZoomImageControl1.Image = img_p;

                if (img_p != null && img_p.Tag != null)
                    FileNameLabel.Text = img_p.Tag.ToString();
            }
        }

        /// <summary>
        /// Tag is null until an image has loaded into this box, so a double-click before that does
        /// nothing.
        /// </summary>
        private void OpenImage(PictureBox pictureBox_p)
        {
            if (pictureBox_p.Tag != null)
            {
                Process.Start(pictureBox_p.Tag.ToString());
            }
        }
        /// <summary>
        /// Example: a 2480×3508 source gives a 248×351 thumbnail (0.1 factor, rounded) and a font
        /// of 2480×0.00641 ≈ 15.9 points, drawn at (20,20). The source is copied first with new
        /// Bitmap.
        /// </summary>
        private Bitmap ResizedBitmapWithTextCreate(Bitmap bitmap_p, string text_p, Color textColor_p)
        {
            var resizeFactor = 0.1f;

            var bitmap = new Bitmap(bitmap_p);
            var img = new Bitmap(Convert.ToInt32(Math.Round(bitmap.Width * resizeFactor)), Convert.ToInt32(Math.Round(bitmap.Height * resizeFactor)));

            var graph = Graphics.FromImage(img); // Graphik anlegen

            graph.DrawImage(bitmap, 0, 0, img.Width + 1, img.Height + 1);

            var textFactor = 0.00641f;

            graph.DrawString(text_p, new Font("Tahoma", bitmap.Width * textFactor), new SolidBrush(textColor_p), 20, 20);
            graph.Dispose();

            return img;
        }
        #endregion


        #region Img Manipulations
        // Bildanzeige der Merge / Ext1 / Ext2 bilder umstellen

        private void mergePictureBox_Click(System.Object sender, System.EventArgs e)
        {
            // If ColorChanged fires here, BackColorForCurrImgSet finds the picker color equal to
            // backgroundMergeImg and recolors nothing.
            SetImageToPanAndZoomImageControl(mergeImg);
            this.selectedImg = selectedImgEnum.Merge;
            this.ImgBackColorUltraColorPicker.Color = this.backgroundMergeImg;
        }
        private void mergePictureBox_DoubleClick(System.Object sender, System.EventArgs e)
        {
            OpenImage(mergePictureBox);
        }
        private void extention1PictureBox_Click(System.Object sender, System.EventArgs e)
        {
            SetImageToPanAndZoomImageControl(extention1Img);
            this.selectedImg = selectedImgEnum.Img1;
            this.ImgBackColorUltraColorPicker.Color = this.background1Img;
        }
        private void extention1PictureBox_DoubleClick(System.Object sender, System.EventArgs e)
        {
            OpenImage(extention1PictureBox);
        }
        private void extention2PictureBox_Click(System.Object sender, System.EventArgs e)
        {
            SetImageToPanAndZoomImageControl(extention2Img);
            this.selectedImg = selectedImgEnum.Img2;
            this.ImgBackColorUltraColorPicker.Color = this.background2Img;
        }
        private void extention2PictureBox_DoubleClick(System.Object sender, System.EventArgs e)
        {
            OpenImage(extention2PictureBox);
        }

        /// <summary>
        /// Clipboard.SetText throws on an empty string, so copying before any file name is shown
        /// ends silently in the catch.
        /// </summary>
        private void ToolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                Clipboard.SetText(FileNameLabel.Text);
            }
            catch (Exception ex)
            {
            }
        }

        // Maximize Txt window
        private void UltraSplitter1_CollapsedChanged(System.Object sender, System.EventArgs e)
        {
            // The image viewer zooms on the mouse wheel, so focus moves to the text box;
            // collapsing does nothing.
            if (UltraSplitter1.Collapsed == false)
            {
                // do not let image be focused, but prepare for scrolling text
                cbDifTxtRichTextBox.Focus();
                return;
            }
        }
        // scroll text
        private void cbDifTxtRichTextBox_MouseEnter(System.Object sender, System.EventArgs e)
        {
            cbDifTxtRichTextBox.Focus();
        }

        private void UltraColorPicker1_ColorChanged(System.Object sender, System.EventArgs e)
        {
            // BackColorForCurrImgSet invokes back onto the UI thread at once, so the recolor runs
            // after this handler returns.
            Task.Run(() => BackColorForCurrImgSet());
        }

        /// <summary>
        /// Picks the image, old color, pixel cache and default color for selectedImg, recolors only
        /// if the picker color differs from the stored one, then writes back the bitmap, color,
        /// settings value and cache and shows the result.
        /// </summary>
        private void BackColorForCurrImgSet()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.BackColorForCurrImgSet()));
            }
            else
            {
                byte[] argbValues_p = null;
                Image img_p = null;
                Color backColorOld_p = default(Color);
                Color backColorDefault_p = default(Color);
                var backColorNew_p = this.ImgBackColorUltraColorPicker.Color;
                switch (this.selectedImg)
                {
                    case selectedImgEnum.Img1:
                        img_p = this.extention1Img;
                        backColorOld_p = background1Img;
                        argbValues_p = argbValuesImg1;
                        backColorDefault_p = this.img1BackColorDefault;
                        break;
                    case selectedImgEnum.Img2:
                        img_p = this.extention2Img;
                        backColorOld_p = background2Img;
                        argbValues_p = argbValuesImg2;
                        backColorDefault_p = this.img2BackColorDefault;
                        break;
                    case selectedImgEnum.Merge:
                        img_p = this.mergeImg;
                        backColorOld_p = backgroundMergeImg;
                        argbValues_p = argbValuesMerge;
                        backColorDefault_p = this.mergeBackColorDefault;
                        break;
                    default:
                        break;
                }

                //  -> transparente sichtbar machen...
                if (img_p != null && backColorOld_p.ToArgb() != backColorNew_p.ToArgb())
                {
                    // The cache is passed by ref, so the first call fills it and the field
                    // assignment below keeps it for later calls.
                    img_p = PixelColorOfBitmapChange((Bitmap)(img_p), backColorDefault_p, backColorNew_p, ref argbValues_p);

                    switch (this.selectedImg)
                    {
                        case selectedImgEnum.Img1:
                            this.extention1Img = (Bitmap)(img_p);
                            this.background1Img = backColorNew_p;
                            // ColorTranslator.ToHtml yields a name for named colors such as
                            // "White" and a hex string like "#EBEBEE" otherwise.
                            Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.Img1BackGroundColorHTML = ColorTranslator.ToHtml(this.background1Img);
                            this.argbValuesImg1 = argbValues_p;
                            break;
                        case selectedImgEnum.Img2:
                            this.extention2Img = (Bitmap)(img_p);
                            this.background2Img = backColorNew_p;
                            Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.Img2BackGroundColorHTML = ColorTranslator.ToHtml(this.background2Img);
                            this.argbValuesImg2 = argbValues_p;
                            break;
                        case selectedImgEnum.Merge:
                            this.mergeImg = (Bitmap)(img_p);
                            this.backgroundMergeImg = backColorNew_p;
                            Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.MergeBackGroundColorHTML = ColorTranslator.ToHtml(this.backgroundMergeImg);
                            this.argbValuesMerge = argbValues_p;
                            break;
                        default:
                            break;
                    }

                    // set for in current shown selected tiff file
                    SetImageToPanAndZoomImageControl((Bitmap)img_p);
                }
            }

        }

        /// <summary>
        /// Assumes 4 bytes per pixel and rows with no padding. Example: x=3, y=2, width=10 gives
        /// 2·10·4 + 3·4 = 92; blue is at 92, green 93, red 94, alpha 95.
        /// </summary>
        private Color ColorFromARGBArrayGet(ref byte[] argbValues, int xPos_p, int yPos_p, int width_p)
        {
            int bytesPerARGB = 4;
            int byteListPos = (yPos_p * width_p * bytesPerARGB) + (xPos_p * bytesPerARGB);

            Color color_p = Color.FromArgb(argbValues[byteListPos + 3], argbValues[byteListPos + 2], argbValues[byteListPos + 1], argbValues[byteListPos + 0]);

            return color_p;
        }
        /// <summary>
        /// Writes the same B, G, R, A layout that ColorFromARGBArrayGet reads.
        /// </summary>
        private void ColorToARGBArraySet(byte[] argbValues, int xPos_p, int yPos_p, int width_p, Color color_p)
        {
            int bytesPerARGB = 4;
            int byteListPos = (yPos_p * width_p * bytesPerARGB) + (xPos_p * bytesPerARGB);

            argbValues[byteListPos + 3] = color_p.A;
            argbValues[byteListPos + 2] = color_p.R;
            argbValues[byteListPos + 1] = color_p.G;
            argbValues[byteListPos + 0] = color_p.B;
        }
        // detect pixels which have specific color
        private Bitmap PixelColorOfBitmapChange(Bitmap currImg_p, Color colorOld_p, Color colorNew_p, [Optional] [DefaultParameterValue(null)] ref byte[] cachedARGBValues)
        {
            // Builds a new bitmap of the same size where every pixel whose ARGB equals colorOld_p
            // becomes colorNew_p and every other pixel is copied.
            var width = currImg_p.Width;
            var height = currImg_p.Height;

            //lockbits will be alot faster than using setpixel.
            Bitmap imgNew_p = new Bitmap(width, height);
            Rectangle rect = new Rectangle(0, 0, width, height);
            System.Drawing.Imaging.BitmapData bitmapDataOrig = null;
            int memSizeOrig = 0;
            // With a cache present, currImg_p's pixels are not read at all; only its size, pixel
            // format and Tag are used.
            if (cachedARGBValues != null)
            {
                // nothing to do
            }
            else
            {
                // Locks in the image's own pixel format and copies stride × height bytes, row
                // padding included.
                bitmapDataOrig = currImg_p.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, currImg_p.PixelFormat);
                IntPtr pNative = bitmapDataOrig.Scan0;
                memSizeOrig = Math.Abs(bitmapDataOrig.Stride) * height;

                byte[] bytes = new byte[memSizeOrig - 1 + 1];
                System.Runtime.InteropServices.Marshal.Copy(pNative, bytes, 0, memSizeOrig);

                // Bitmap pixel data ..:
                cachedARGBValues = bytes;
                currImg_p.UnlockBits(bitmapDataOrig); // .. to be unlocked
            }
            byte[] argbValues = cachedARGBValues;

            // Create new byte array
            var argbValuesNew = new byte[argbValues.Length + 1];



            // iterate through x and y ..
            System.Threading.Tasks.Parallel.For(0, width, xPos =>
            {
                // Each pixel writes its own 4 bytes, so the parallel writes never overlap; the
                // match compares all four ARGB channels, alpha included.
                System.Threading.Tasks.Parallel.For(0, height, yPos =>
                {
                    var colorOrig = ColorFromARGBArrayGet(ref argbValues, xPos, yPos, width);

                    if (colorOrig.ToArgb() == colorOld_p.ToArgb())
                    {
                        ColorToARGBArraySet(argbValuesNew, xPos, yPos, width, colorNew_p);
                    }
                    else
                    {
                        ColorToARGBArraySet(argbValuesNew, xPos, yPos, width, colorOrig);
                    }
                });
            });

            // convert ARGB values to Bitmap
            System.Drawing.Imaging.BitmapData bitmapCacheNew = imgNew_p.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, currImg_p.PixelFormat);
            // The new bitmap is locked in the source's pixel format, so the copied bytes keep
            // their layout.
            IntPtr pNativeNew = bitmapCacheNew.Scan0;
            var memSize = Math.Abs(bitmapCacheNew.Stride) * height;

            System.Runtime.InteropServices.Marshal.Copy(argbValuesNew, 0, pNativeNew, memSize);

            imgNew_p.UnlockBits(bitmapCacheNew);
            // Keeps the file path on the new bitmap for FileNameLabel.
            imgNew_p.Tag = currImg_p.Tag;

            return imgNew_p;
        }

        /// <summary>
        /// The handler is also called directly; if the picker raises ColorChanged too, the second
        /// pass finds the colors equal and does nothing.
        /// </summary>
        private void WhiteBackColorUltraButton_Click(System.Object sender, System.EventArgs e)
        {
            this.ImgBackColorUltraColorPicker.Color = Color.White;
            UltraColorPicker1_ColorChanged(null, null);
        }

        private void BlackBackColorUltraButton_Click(System.Object sender, System.EventArgs e)
        {
            this.ImgBackColorUltraColorPicker.Color = Color.Black;
            UltraColorPicker1_ColorChanged(null, null);
        }

        private void GrayBackColorUltraButton_Click(System.Object sender, System.EventArgs e)
        {
            // Same gray as the initial merge default.
            this.ImgBackColorUltraColorPicker.Color = ColorTranslator.FromHtml("#EBEBEE");
            UltraColorPicker1_ColorChanged(null, null);
        }

        private void extention2PictureBox_Paint(object sender, PaintEventArgs e)
        {
            // Green border matching the second thumbnail's text color.
            ControlPaint.DrawBorder(e.Graphics, extention2PictureBox.ClientRectangle, Color.LimeGreen, ButtonBorderStyle.Solid);
        }

        private void extention1PictureBox_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, extention2PictureBox.ClientRectangle, Color.Red, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Waits for the merge recolor, then on the UI thread turns black pixels red and, if the
        /// saved background differs from white, swaps the white background for it.
        /// </summary>
        private void extention1PictureBox_BackColorSet()
        {
            while (mergePictureLoading == true)
            {
                Thread.Sleep(50);
            }

            this.Invoke(new Action(() =>
            {
            byte[] argbValues = null;
            // Black goes to red first; swapping the background first would turn a saved black
            // background red too.
            extention1Img = PixelColorOfBitmapChange(extention1Img, Color.Black, Color.Red, ref argbValues);

            if (background1Img.ToArgb() != this.img1BackColorDefault.ToArgb())
            {
                // The image changed, so the snapshot from the first pass is dropped and pixels are
                // read again.
                argbValues = null;
                extention1Img = PixelColorOfBitmapChange(extention1Img, this.img1BackColorDefault, background1Img, ref argbValues);
                // The pixels now use the saved background, so later changes must look for that
                // color.
                this.img1BackColorDefault = background1Img;
            }
            }));
        }
        /// <summary>
        /// Same as extention1PictureBox_BackColorSet, with LimeGreen for the image's black pixels.
        /// </summary>
        private void extention2PictureBox_BackColorSet()
        {
            while (mergePictureLoading == true)
            {
                Thread.Sleep(50);
            }

            this.Invoke(new Action(() =>
            {
            byte[] argbValues = null;
            extention2Img = PixelColorOfBitmapChange(extention2Img, Color.Black, Color.LimeGreen, ref argbValues);

            if (background2Img.ToArgb() != this.img2BackColorDefault.ToArgb())
            {
                argbValues = null;
                extention2Img = PixelColorOfBitmapChange(extention2Img, this.img2BackColorDefault, background2Img, ref argbValues);
                this.img2BackColorDefault = background2Img;
            }
            }));
        }
        /// <summary>
        /// Runs on a worker: turns the merge image's black pixels into the saved merge background,
        /// then builds the thumbnail on the UI thread.
        /// </summary>
        private void mergePictureBox_BackColorSet(string Tif_DPNE_p)
        {

            Color imgNewText = Color.Gray;
            // On a black background nothing is recolored and the thumbnail text stays gray;
            // otherwise the text is black.
            if (Color.Black.ToArgb() != backgroundMergeImg.ToArgb())
            {
                byte[] argbValues = null;
                mergeImg = PixelColorOfBitmapChange(mergeImg, Color.Black, backgroundMergeImg, ref argbValues);
                imgNewText = Color.Black;
            }

            // Records which color is now the merge background, so a later picker change swaps that
            // color.
            this.mergeBackColorDefault = backgroundMergeImg;
            this.Invoke(new Action(() =>
            {
                this.mergePictureBox.Image = ResizedBitmapWithTextCreate(mergeImg, "#Merge", imgNewText);
                this.mergePictureBox.Tag = Tif_DPNE_p;
                // selectedImg starts as Merge and this equals backgroundMergeImg, so any resulting
                // ColorChanged recolors nothing.
                this.ImgBackColorUltraColorPicker.Color = backgroundMergeImg;
            }));
        }
        #endregion
    }
}
