/*
 * Keeps snapshots of shape positions around a worksheet resize so shapes can be put back later.
 * OnShapeBoundsChanged stores snapshots in one dictionary. From the first OnEnded onward, each
 * OnStarting swaps the two dictionaries and re-snapshots the same shapes, and each later OnEnded
 * passes the stored positions to UndoPositionChange. Discarded snapshots are reused through a
 * per-thread pool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


namespace Infragistics.Documents.Excel
{
    internal class WorksheetResizeInfo
    {
        private Dictionary<WorksheetShape, WorksheetShapePosition> _newPositions;

        private Dictionary<WorksheetShape, WorksheetShapePosition> _originalPositions;

        /// <summary>
        /// Each thread has its own pool, so it is created lazily on first use rather than by an
        /// initializer.
        /// </summary>
        [ThreadStatic]
        private static List<WorksheetShapePosition> _positionPool;

        private const int MaxPositionCache = 500;

        /// <summary>
        /// Stays true until the first OnEnded; until then OnStarting does nothing and OnEnded
        /// undoes nothing.
        /// </summary>
        private bool _isInitialState = true;

        internal WorksheetResizeInfo()
        {
            _originalPositions = new Dictionary<WorksheetShape, WorksheetShapePosition>();
            _newPositions = new Dictionary<WorksheetShape, WorksheetShapePosition>();
        }

        internal void OnEnded()
        {
            if (_isInitialState)
            {
                _isInitialState = false;
            }
            else
            {
                foreach (var newPosition in _newPositions)
                {
                    newPosition.Key.UndoPositionChange(newPosition.Value);
                }
            }
        }

        private static void CachePositions(IEnumerable<WorksheetShapePosition> positions)
        {
            if (_positionPool == null)
            {
                _positionPool = new List<WorksheetShapePosition>();
            }
            _positionPool.AddRange(positions);
            // Trims the newest extras: with 480 pooled, adding 40 gives 520, and the 20 entries
            // from index 500 on are removed.
            if (_positionPool.Count > 500)
            {
                _positionPool.RemoveRange(500, _positionPool.Count - 500);
            }
        }

        private static WorksheetShapePosition CreatePosition(WorksheetShape shape)
        {
            // The pool is read without a null check, so CachePositions must have run on this
            // thread first, as OnStarting does.
            if (_positionPool.Count > 0)
            {
                int i = _positionPool.Count - 1;
                WorksheetShapePosition result = _positionPool[i];
                _positionPool.RemoveAt(i);
                result.Initialize(shape);
                return result;
            }
            return new WorksheetShapePosition(shape);
        }

        internal void OnShapeBoundsChanged(WorksheetShape shape, Rectangle oldBounds)
        {
            // Replaces any earlier snapshot for the same shape, so only the latest one is kept.
            _originalPositions[shape] = new WorksheetShapePosition(shape);
        }

        internal void OnStarting()
        {
            if (_isInitialState)
            {
                return;
            }
            // The dictionaries are swapped rather than copied, so both instances are reused.
            Dictionary<WorksheetShape, WorksheetShapePosition> newPositions = _newPositions;
            _newPositions = _originalPositions;
            _originalPositions = newPositions;
            CachePositions(_originalPositions.Values);
            _originalPositions.Clear();
            foreach (var newPosition in _newPositions)
            {
                _originalPositions[newPosition.Key] = CreatePosition(newPosition.Key);
            }
        }
    }
}
