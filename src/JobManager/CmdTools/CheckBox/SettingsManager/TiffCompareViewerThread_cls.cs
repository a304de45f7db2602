using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Threading;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    public class TiffCompareViewerThread_cls
    {
        public delegate void SetExtentionImgByThreadDelegate(System.Drawing.Bitmap extentionImg_p, string extentionTif_DPNE_p);
        public SetExtentionImgByThreadDelegate SetExtentionImgByThreadDelegateHandler;
        public TiffCompareViewerThread_cls()
        {
        }

        private Bitmap ResizeBitmap(System.Drawing.Bitmap bitmap_p)
        {
            //Have to resize the image so the chance that the next call is so fast that the image isn't loaded correcty 
            float myResizeFactor = (float)0.1;

            int newWidth;
            int newHeight;

            System.Drawing.Bitmap correctBitmap = new System.Drawing.Bitmap(bitmap_p);

            // For a 2480 x 3508 image the factor of 0.1 gives 248 x 351.
            newWidth = (int)Math.Round((double)(correctBitmap.Width * myResizeFactor));
            newHeight = (int)Math.Round((double)(correctBitmap.Height * myResizeFactor));

            var resizedBitmap = new System.Drawing.Bitmap(newWidth, newHeight);
            Graphics graphics = Graphics.FromImage(resizedBitmap);
            graphics.DrawImage(correctBitmap, 0, 0, resizedBitmap.Width + 1, resizedBitmap.Height + 1);

            return resizedBitmap;
        }

        public void LoadTiffByThread(string tiff_DPNE_p)
        {
            // The outer catch only covers creating and starting the thread; failures while reading the
            // file on the worker are caught inside the thread and shown in the same message box.
            try
            {
                Thread LoadExtentionThread;
                LoadExtentionThread = new Thread(() =>
                {
                    try
                    {
                        System.Drawing.Bitmap newImage;
                        using (var srcImage = new System.Drawing.Bitmap(tiff_DPNE_p))
                        {
                            // Copy the bitmap while the file is still open so the callback's image
                            // stays valid after the file-backed source is disposed.
                            newImage = new System.Drawing.Bitmap(srcImage);
                        }
                        // This runs on the worker thread, so the callback must marshal to the UI
                        // thread itself.
                        SetExtentionImgByThreadDelegateHandler.Invoke(newImage, tiff_DPNE_p);
                    }
                    catch (Exception loadEx)
                    {
                        Interaction.MsgBox("The picture '" + tiff_DPNE_p + "' couldn't be loaded correcty. Please check the file!", MsgBoxStyle.Critical, null);
                    }
                });

                LoadExtentionThread.Start();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("The picture '" + tiff_DPNE_p + "' couldn't be loaded correcty. Please check the file!", MsgBoxStyle.Critical, null);
            }
        }
    }
}
