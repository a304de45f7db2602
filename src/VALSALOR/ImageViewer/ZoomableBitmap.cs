/*
 * Builds a pyramid of ScaledBitmap levels from one bitmap: index 0 wraps the original, and each
 * further level is made at half the previous scale from the previous level's bitmap until a
 * level's Size is at most 1000 in both width and height; a small bitmap yields a single level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Valsalor.ImageViewer
{
    public class ZoomableBitmap : IDisposable
    {
        private readonly List<ScaledBitmap> _scaledBitmaps;


        public ICollection<ScaledBitmap> ScaledBitmaps
        {
            // Returns the live list, not a copy.
            get { return _scaledBitmaps; }
        }


        public Bitmap OriginalBitmap
        {
            get { return _scaledBitmaps[0].Bitmap; }
        }


        public Size OriginalSize
        {
            get { return _scaledBitmaps[0].Size; }
        }


        public ZoomableBitmap(Bitmap originalBitmap_p)
        {
            _scaledBitmaps = new List<ScaledBitmap>();

            ScaledBitmap previousScaledBitmap = new ScaledBitmap(originalBitmap_p);
            _scaledBitmaps.Add(previousScaledBitmap);

            // Cumulative scale relative to the original: after three passes it is 0.125.
            Single scale = 1.0f;


            while (previousScaledBitmap.Size.Width > 1000 || previousScaledBitmap.Size.Height > 1000)
            {
                scale = scale * 0.5f;
                ScaledBitmap scaledBitmap = new ScaledBitmap(originalBitmap_p, scale, previousScaledBitmap.Bitmap, 0.5f);
                _scaledBitmaps.Add(scaledBitmap);


                previousScaledBitmap = scaledBitmap;
            }
        }


        /// <summary>
        /// Disposes every level, index 0 included.
        /// </summary>
        public void Dispose()
        {
            foreach (ScaledBitmap scaledBitmap in _scaledBitmaps)
            {
                scaledBitmap.Dispose();
            }
        }
    }
}
