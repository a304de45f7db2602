/*
 * Arranges Chunk controls, each wrapping another control, in one row across the container, and
 * collapses chunks from the right when the row of expanded chunks would be wider than the
 * container. AddChunks wraps the given controls in new chunks and stores them in the lazily
 * created ChunksCollection. LayoutChunks then picks each chunk's expansion state and places every
 * visible chunk left to right at the container's full height. Layout runs again when the container
 * resizes, when a chunk raises HiddenChanged, and when any child control raises SizeChanged, which
 * is hooked as children are added. A flag stops the layout from re-entering itself while it moves
 * and resizes chunks.
 */
namespace Infragistics.Win.AppStyling.Runtime {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;

	internal class ChunkContainer : AppStylingControlBase
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

        public ChunkContainer()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing) {
                // HiddenChanged handlers are detached from every chunk before base disposal, so
                // the chunks stop calling back into this container.
                UnhookChunkEvents();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
		}

		#region Designer Generated Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChunkContainer));
			this.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("$this.BackgroundImage")));
			this.Name = "ChunkContainer";
			this.Size = new System.Drawing.Size(864, 248);
            this.Resize += new System.EventHandler(this.ChunkContainer_Resize);
		}
		#endregion

       
        private void HookChunkEvents() {
            foreach (Chunk chunk in this.Chunks)
                chunk.HiddenChanged += new System.EventHandler(this.chunk_HiddenChanged);
        }

        private void LayoutChunks() {
            // Moving and resizing chunks below can raise SizeChanged, which calls back into this
            // method. The flag turns those nested calls into no-ops, and the finally block clears
            // it even if a step throws.
            if (this.layingOutChunks)
                return;  // don't allow reentrancy in this method.,

            this.layingOutChunks = true;
            try {
                this.SetChunkExpansionStates();

                // xPos adds up the widths of visible chunks only, so a hidden chunk leaves no gap.
                // Hidden chunks that are already in Controls are neither removed nor moved.
                int xPos = 0;
                foreach (Chunk chunk  in this.Chunks) {
                    if (chunk.Hidden == false) {
                        // add the control if the container doesn't have it
                        if (this.Controls.Contains(chunk) == false)
                            this.Controls.Add(chunk);

                        chunk.Location = new Point(xPos, 0);
                        xPos = xPos + chunk.Width;
                        chunk.Height = this.Height;
                    }
                }
            }
            finally {
                this.layingOutChunks = false;
            }
        }

        /// <summary>
        /// Figures out which chuncks should be expanded or collpased based on container size
        /// </summary>
        private void SetChunkExpansionStates() {
            // find, then number of collapsed chunks to use
            int idx = 0;
            // Tries 0, 1, 2 and more collapsed chunks until the total width fits. The step
            // computes the width for idx before incrementing it, so on exit idx is one past the
            // count that fit. Example: with three chunks, GetChunkWidth(0) is too wide and
            // GetChunkWidth(1) fits, so idx ends at 2 and the decrement makes it 1. If no count
            // fits, the loop stops once idx passes Count, and every chunk is collapsed.
            for (int chunkWidth = int.MaxValue; chunkWidth > this.Width && idx <= this.Chunks.Count; chunkWidth = GetChunkWidth(idx), idx++) {
            }
            idx--;

            // With Count 3 and one collapsed chunk, index is 1: chunks 0 and 1 expand and chunk 2
            // collapses. When all chunks are collapsed, index is -1. Positions count hidden chunks
            // too.
            int index = this.Chunks.Count - 1 - idx; // boundary between collapsed and expanded chunks;

            for (int i = this.Chunks.Count - 1; i >= 0; i--) {
                Chunk chk = this.Chunks[i];
                if (chk.Hidden)
                    continue;

                if (i <= index)
                    chk.Expanded = true;
                else
                    chk.Expanded = false;
            }
        }

        /// <summary>
        /// Searches the chunks in order, comparing each wrapped control by reference, and returns
        /// null when no chunk holds the given control.
        /// </summary>
        internal Chunk GetChunkFromControl(System.Windows.Forms.Control control) {
            foreach (Chunk chunk in this.Chunks) {
                if (chunk.Control == control) {
                    return chunk;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the width which would result if the number of collapsed chunks o the right were to be collapsed.
        /// </summary>
        /// <param name="collapsedChunks"></param>
        /// <returns></returns>
        private int GetChunkWidth(int collapsedChunks) {
            int width = 0;
            // Chunks at positions above the boundary count at their collapsed preferred width and
            // the rest at their expanded width. Hidden chunks add nothing. A collapsedChunks of 0
            // gives the width with every chunk expanded.
            int boundary = this.Chunks.Count - 1 - collapsedChunks;

            for (int i = this.Chunks.Count - 1; i >= 0; i--) {
                Chunk chunk = this.Chunks[i];
                if (chunk.Hidden)
                    continue;

                if (i <= boundary) {
                    width += chunk.GetPreferredSizeExpanded().Width;
                }
                else
                    width += chunk.GetPreferredSizeCollapsed().Width;
            }

            return width;

        }

        /// <summary>
        /// Refreshes each chunk's size first, then returns the size of the row with every visible
        /// chunk expanded. Expanded widths are summed, and the height is the tallest
        /// GetPreferredSize height. Example: visible chunks of 100x40 and 150x60 give 250x60.
        /// </summary>
        public Size GetPreferredSize() {
            this.UpdateChunkSizes();

            int height = 0, width = 0;
            foreach (Chunk child in this.Chunks) {
                if (child.Hidden)
                    continue;

                Size sz = child.GetPreferredSize();
                height = Math.Max(sz.Height, height);
                width += child.GetPreferredSizeExpanded().Width;
            }

            return new Size(width, height);
        }

        private void UnhookChunkEvents() {
            foreach (Chunk chunk in this.Chunks)
                chunk.HiddenChanged -= new System.EventHandler(this.chunk_HiddenChanged);
        }

        internal void UpdateChunkSizes() {
            foreach (Chunk chunk in this.Chunks) {
                chunk.UpdateSize();
            }
        }

        #region Internal properties;
        internal ChunksCollection Chunks {
            get {
                // Created on first access, so Dispose and layout can iterate it even when no
                // chunks were ever added.
                if (this.chunks == null)
                    this.chunks = new ChunksCollection();

                return this.chunks;
            }
        }
        #endregion

        public void AddChunk(System.Windows.Forms.Control control) {
            this.AddChunks(new System.Windows.Forms.Control[] { control });
        }

        public void AddChunks(System.Windows.Forms.Control[] controls) {
            // A null or empty array does nothing and triggers no layout.
            if (controls == null || controls.Length == 0)
                return;

            // Existing chunks are unhooked first, so HookChunkEvents at the end leaves each of
            // them with a single HiddenChanged subscription.
            this.UnhookChunkEvents();
            Chunk[] chunks = new Chunk[controls.Length];

            for (int i = 0; i < controls.Length; i++) {
                // A null entry throws at c.Text, before anything has been added to the collection.
                Control c = controls[i];

                Chunk chk = new Chunk();
                chk.Text = c.Text;
                chk.Control = c;
                chunks[i] = chk;

                chk.HiddenChanged += new EventHandler(chunk_HiddenChanged);
            }
            this.Chunks.AddRange(chunks);
            this.HookChunkEvents();

            // This layout adds the new visible chunks to Controls, and OnControlAdded then hooks
            // their SizeChanged.
            this.LayoutChunks();
        }

        private void ChunkContainer_Resize(object sender, System.EventArgs e) {
            this.LayoutChunks();
        }

        private void ChunkSizeChanged(object sender, System.EventArgs e) {
            this.LayoutChunks();
        }

        private void chunk_HiddenChanged(object sender, System.EventArgs e) {
            this.LayoutChunks();
        }

        /// <summary>
        /// Every child added to the container, including chunks added by LayoutChunks, reruns the
        /// layout whenever its size changes.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e) {
            // hook resize handler to handle control resizing
            e.Control.SizeChanged += new EventHandler(this.ChunkSizeChanged);
        }

        protected override void OnControlRemoved(ControlEventArgs e) {
            // unhook resize handler
            e.Control.SizeChanged -= new EventHandler(this.ChunkSizeChanged);
        }

        private bool layingOutChunks = false;
        private ChunksCollection chunks = null;
        private Hashtable groupBoxTable = new Hashtable();
    }

    internal class ChunksCollection: System.Collections.CollectionBase {
        internal ChunksCollection() 
        {
        }

        /// <summary>
        /// Every chunk is checked against the existing contents before any is added, so a duplicate
        /// throws ArgumentException and leaves the collection unchanged. Duplicates within the
        /// array itself are not checked.
        /// </summary>
        internal void AddRange(Chunk[] chunks) {
            foreach (Chunk chunk in chunks)
                if (this.List.Contains(chunk))
                    throw new ArgumentException("Control is already in the collection");

            foreach (Chunk chunk in chunks)
                List.Add(chunk);
        }

        internal Chunk this[int index] {
            get {
                return (Chunk)this.List[index];
            }
        }
    }
}
