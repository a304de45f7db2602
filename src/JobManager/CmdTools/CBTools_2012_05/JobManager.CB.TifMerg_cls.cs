/*
 * Compares two image files pixel by pixel, writes a colour-coded difference image as a TIFF and
 * returns how many pixels differ per million compared, or -1 on failure. TifGenAndGetPPMValue
 * loads both files, centres the shorter image inside the taller one and turns each into a flat
 * 32-bit byte array with ARGBValuesFromImageGet. A parallel loop reads pixel pairs with
 * ColorFromARGBArrayGet, classifies them, writes a result colour with ColorToARGBArraySet and
 * updates four shared counters under one lock. ARGBValuesToImageSet then copies the result array
 * into the output bitmap before it is saved. Each call replaces Return_Obj_r, which holds the
 * timing and any exception.
 */
using System;

using System.Threading.Tasks;

using Microsoft.VisualBasic;

using System.Xml.Schema;


using System.Threading;
using System.Timers;
using System.Diagnostics.Contracts;
using System.Drawing.Imaging;
using JobManager.CmdTools.Controller;
using System.Drawing;

namespace JobManager.CmdTools.CBTools_2012_05
{
    public class TifMerg_cls
    {
        /// <summary>
        /// Replaced on each call; Ex is set only for exceptions in TifGenAndGetPPMValue itself,
        /// because the helper methods print their errors and do not rethrow them.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls _Return_Obj_r;
        /// <summary>
        /// -1 until a comparison finishes; otherwise differing pixels per million compared, e.g.
        /// 250 of 1,000,000 gives 250.
        /// </summary>
        private int _PPMValue;

        public TifMerg_cls() { }

        public VALSALOR.Tools.JF_Return_cls Return_Obj_r
        {
            get { return _Return_Obj_r; }
            set { _Return_Obj_r = value; }
        }

        public int PPMValue
        {
            get { return _PPMValue; }
            set { _PPMValue = value; }
        }


        public Int64 TifGenAndGetPPMValue(string tif1_DPNE, string tif2_DPNE, string tifMerge_DPNE)
        {
            Return_Obj_r = new VALSALOR.Tools.JF_Return_cls();

            // Timing starts before loading, and Stop runs after the catch, so the duration covers
            // failed calls too.
            Return_Obj_r.DurationStopWatch.StartReset();

            Color whiteColor = Color.White;
            Color blackColor = Color.Black;

            // Blue marks pixels that are non-white and equal in both images, while pixels white in
            // both become black, so the output inverts the shared background.
            Color ordColor = Color.Blue;
            Color addColor = Color.Red;
            Color rdColor = Color.Lime;

            double white_cnt = 0;
            double black_cnt = 0;
            double ord_cnt = 0; ;
            double add_cnt = 0;
            object cnt_lock = new object();

            PPMValue = -1;

            Bitmap tifOrgPPM = null, tifWithSMT = null, tifSmaler = null, tifBigger = null, tif_baseImage = null;
            byte[] argbValues_1, argbValues_2, argbValues_pUpdate;

            try
            {
            tifOrgPPM = new Bitmap(tif1_DPNE);
            tifWithSMT = new Bitmap(tif2_DPNE);

            // These are separate loads from the first pair, which is used only for the height
            // comparison; all four are disposed in finally.
            tifSmaler = new Bitmap(tif1_DPNE);
            tifBigger = new Bitmap(tif2_DPNE);

            int height_diff = 0;
            int width_diff = 0;

            // Whatever the names suggest, both branches put the taller image in tifSmaler and the
            // shorter in tifBigger; with equal heights the first file is tifSmaler and both
            // differences stay 0. Swapping the colours keeps their meaning tied to the files: for
            // images of white and one other colour, red marks pixels non-white only in the first
            // file and lime marks pixels non-white only in the second.
            if (tifOrgPPM.Height != tifWithSMT.Height)
            {
                if (tifWithSMT.Height > tifOrgPPM.Height)
                {
                    height_diff = tifWithSMT.Height - tifOrgPPM.Height;
                    width_diff = tifWithSMT.Width - tifOrgPPM.Width;
                    tifSmaler.Dispose();
                    tifBigger.Dispose();
                    tifSmaler = new Bitmap(tif2_DPNE);
                    tifBigger = new Bitmap(tif1_DPNE);

                    addColor = Color.Lime;
                    rdColor = Color.Red;
                }
                else
                {
                    height_diff = tifOrgPPM.Height - tifWithSMT.Height;
                    width_diff = tifOrgPPM.Width - tifWithSMT.Width;
                    tifSmaler.Dispose();
                    tifBigger.Dispose();
                    tifSmaler = new Bitmap(tif1_DPNE);
                    tifBigger = new Bitmap(tif2_DPNE);

                    addColor = Color.Red;
                    rdColor = Color.Lime;
                }
            }

            int width_1 = tifSmaler.Width;
            int width_2 = tifBigger.Width;

            // Rows are limited to the shorter height, so the taller image's extra rows outside the
            // centred window are ignored.
            int height_1 = tifBigger.Height;

            // The output takes the shorter image's width; where that is wider than the taller
            // image, the uncompared columns keep zero bytes and stay fully transparent.
            tif_baseImage = new Bitmap(width_2, height_1);

            // The half difference centres the smaller image. Math.Round rounds halves to even, so
            // a difference of 101 gives 50 and a difference of 3 gives 2. If tifSmaler is the
            // narrower image it is not shifted; only the columns both images hold are compared.
            int width_half = (int) Math.Round(Math.Max(width_diff, 0) / 2d);
            // Example: heights 1100 and 1000 give 50, so row 0 of the shorter image is compared
            // with row 50 of the taller one.
            int height_half = (int) Math.Round(height_diff / 2d);

                // Both arrays hold 32-bit ARGB pixels in rows of width * 4 bytes, the layout the
                // index helpers assume.
                argbValues_1 = ARGBValuesFromImageGet(tifSmaler);
                argbValues_2 = ARGBValuesFromImageGet(tifBigger);

                if (argbValues_1 != null & argbValues_2 != null)
                {
                    // Starts zeroed and only compared pixels are written; the extra byte past the
                    // bitmap size is never copied out.
                    argbValues_pUpdate = new byte[(argbValues_2.Length + 1)];

                    //Parallel.For for tifSmaler_x 
                    System.Threading.Tasks.Parallel.For(0, Math.Min(width_1, width_2), tifSmaler_x =>
                    {
                        //Parallel.For for tifSmaler_y
                        System.Threading.Tasks.Parallel.For(0, height_1, tifSmaler_y =>
                        {
                            // Only the taller image is read at shifted coordinates; the shorter
                            // image and the output use the loop coordinates directly.
                            int xPos_1 = tifSmaler_x + width_half;
                            int yPos_1 = tifSmaler_y + height_half;

                            Color color_1 = ColorFromARGBArrayGet(ref argbValues_1, xPos_1, yPos_1, width_1);
                            Color color_2 = ColorFromARGBArrayGet(ref argbValues_2, tifSmaler_x, tifSmaler_y, width_2);

                            Color color_new;
                            // Colours are compared as packed ARGB ints, so any difference in alpha
                            // or shade counts as a difference.
                            if (color_1.ToArgb() == color_2.ToArgb())
                            {
                                //same color
                                if (color_1.ToArgb() == whiteColor.ToArgb())
                                {
                                    //0: white
                                    color_new = blackColor;
                                    // All iterations share the counters, so each increment takes
                                    // the lock; the output array needs no lock because each (x, y)
                                    // writes its own four bytes.
                                    lock (cnt_lock) { white_cnt += 1; }
                                }
                                else
                                {
                                    color_new = ordColor;
                                    lock (cnt_lock) { black_cnt += 1; }
                                }
                            }
                            else
                            {
                                if (color_1.ToArgb() == whiteColor.ToArgb())
                                {
                                    //replaced
                                    color_new = rdColor;
                                    lock (cnt_lock) { ord_cnt += 1; }
                                }
                                else
                                {
                                    //added
                                    color_new = addColor;
                                    lock (cnt_lock) { add_cnt += 1; }
                                }
                            }

                            // Uses the shorter image's width as the row length, matching the
                            // output bitmap's layout.
                            ColorToARGBArraySet(argbValues_pUpdate, tifSmaler_x, tifSmaler_y, width_2, color_new);

                        }); //Parallel.For   tifSmaler_y

                    }); //Parallel.For   tifSmaler_x

                    // If this copy fails, the error is only printed; the bitmap is still saved and
                    // the PPM value is still computed.
                    ARGBValuesToImageSet(ref tif_baseImage, argbValues_pUpdate);

                    tif_baseImage.Save(tifMerge_DPNE, System.Drawing.Imaging.ImageFormat.Tiff);

                    double total_cnt;
                    total_cnt = white_cnt + ord_cnt + black_cnt + add_cnt;

                    decimal PPMValue_D;
                    // Example: 250 differing (ord plus add) pixels among 1,000,000 compared gives
                    // 250 * 1000000 / 1000000 = 250.
                    PPMValue_D = checked((int) Math.Round(((add_cnt + ord_cnt) * 1000000 / total_cnt)));
                    PPMValue = (int) PPMValue_D;
                }


            }
            catch (Exception ex_General)
            {
                // The exception is kept on the result object and not rethrown, so the method
                // returns normally with -1.
                this.Return_Obj_r.Ex = ex_General;
                this.Return_Obj_r.ResultMsg = string.Format(@"in CBMakeMergeTifandGetPPMValue tif1_DPNE:[{0}] tif2_DPNE:[{1}] tifMerge_DPNE:[{2}]",
                                                                  tif1_DPNE, tif2_DPNE, tifMerge_DPNE);
            }
            finally
            {
                // All five bitmaps are released whether or not the comparison succeeded; after a
                // swap, tifSmaler and tifBigger hold the reloaded bitmaps.
                if (tif_baseImage != null) tif_baseImage.Dispose();
                if (tifBigger != null) tifBigger.Dispose();
                if (tifSmaler != null) tifSmaler.Dispose();
                if (tifWithSMT != null) tifWithSMT.Dispose();
                if (tifOrgPPM != null) tifOrgPPM.Dispose();
            }

            Return_Obj_r.DurationStopWatch.Stop();

            return PPMValue;
        }

        /// <summary>
        /// Redraws the image onto a new bitmap, which uses the default 32-bit ARGB format, so
        /// sources such as 1-bit TIFFs become 4 bytes per pixel in rows of exactly width * 4 bytes.
        /// On failure it prints the error and returns null.
        /// </summary>
        private byte[] ARGBValuesFromImageGet(Bitmap sourceImage_p)
        {
            byte[] returnV;

            try
            {
                Bitmap sourceImageCopy = new Bitmap(sourceImage_p.Width, sourceImage_p.Height);

                Graphics g = Graphics.FromImage(sourceImageCopy);
                // Drawing into the full destination rectangle keeps the pixel size even when the
                // source resolution differs.
                g.DrawImage(sourceImage_p, new System.Drawing.Rectangle(0, 0, sourceImageCopy.Width, sourceImageCopy.Height));
                g.Dispose();

                Rectangle rect = new Rectangle(0, 0, sourceImageCopy.Width, sourceImageCopy.Height);
                System.Drawing.Imaging.BitmapData docBitmapData = sourceImageCopy.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, sourceImageCopy.PixelFormat);

                System.IntPtr docPtr = docBitmapData.Scan0;

                int bytes = Math.Abs(docBitmapData.Stride) * sourceImageCopy.Height;

                byte[] returnV_ = new byte[bytes];

                System.Runtime.InteropServices.Marshal.Copy(docPtr, returnV_, 0, bytes);

                sourceImageCopy.UnlockBits(docBitmapData);

                sourceImageCopy.Dispose();

                returnV = returnV_;
            }
            catch (Exception ex_General)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ERR: get ARG values from IMG",
                                                                       VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex_General, ""), true, "");

                returnV = null;
            }

            return returnV;
        }

        /// <summary>
        /// Copies Stride * Height bytes from the array into the bitmap, so the array must be at
        /// least that long and laid out as 32-bit ARGB rows; errors are printed and not rethrown.
        /// </summary>
        private void ARGBValuesToImageSet(ref Bitmap Image_p, byte[] argbValues_p)
        {
            try
            {
                Rectangle rect = new Rectangle(0, 0, Image_p.Width, Image_p.Height);

                // Lock the bitmap's bits.  
                System.Drawing.Imaging.BitmapData bmpData = Image_p.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                                             System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                // Get the address of the first line.
                IntPtr ptr = bmpData.Scan0;

                // Declare an array to hold the bytes of the bitmap.
                int bytes = Math.Abs(bmpData.Stride) * bmpData.Height;

                // Copy the RGB values back to the bitmap
                System.Runtime.InteropServices.Marshal.Copy(argbValues_p, 0, ptr, bytes);

                // Unlock the bits.
                Image_p.UnlockBits(bmpData);
            }
            catch (Exception ex_General)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ERR: ARG values to IMG set",
                                                                       VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex_General, ""), true, "");
            }
        }


        /// <summary>
        /// Assumes rows of width_p * 4 bytes with no padding. GDI+ stores 32-bit ARGB
        /// little-endian, so the bytes run blue, green, red, alpha. Example: x 2, y 1 and width 10
        /// give offset (1*10*4)+(2*4) = 48, with alpha at 51.
        /// </summary>
        private Color ColorFromARGBArrayGet(ref byte[] argbValues, int xPos_p, int yPos_p, int width_p)
        {
            int RGBA_bytes = 4;

            //needed byte array order 
            int aPos = (yPos_p * width_p * RGBA_bytes) + (xPos_p * RGBA_bytes);
            Color returnColor;
            returnColor = Color.FromArgb(argbValues[aPos + 3], argbValues[aPos + 2], argbValues[aPos + 1], argbValues[aPos + 0]);

            return returnColor;
        }

        /// <summary>
        /// Uses the same offset formula and byte order as ColorFromARGBArrayGet and writes only the
        /// four bytes of one pixel, which is what lets the parallel loop call it without a lock.
        /// </summary>
        private void ColorToARGBArraySet(byte[] argbValues, int xPos_p, int yPos_p, int width_p, Color color_p)
        {
            int RGBA_bytes = 4;

            //needed byte array order 
            int aPos = (yPos_p * width_p * RGBA_bytes) + (xPos_p * RGBA_bytes);

            argbValues[aPos + 3] = color_p.A;
            argbValues[aPos + 2] = color_p.R;
            argbValues[aPos + 1] = color_p.G;
            argbValues[aPos + 0] = color_p.B;
        }
    }
}
