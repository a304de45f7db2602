/*
 * Wraps the standard .NET print controllers so that printing can be previewed, shown with a
 * progress dialog, or protected against start-up failures. UltraPrintPreviewController forwards
 * each print-loop call to an inner PreviewPrintController, which it creates again for every job.
 * It records one page entry per started page and copies the rendered page images into those
 * entries when printing ends. UltraStatusPrintController wraps any controller and runs a status
 * dialog on its own STA thread. The print thread starts that thread in OnStartPrint, posts the
 * page number to the dialog at each page and shuts the thread down in OnEndPrint, with syncObject
 * guarding the shared dialog and thread fields.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace Infragistics.Win.Printing
{
    #region UltraPrintPreviewController

    internal class UltraPrintPreviewController : PrintController
    {
        /// <summary>
        /// Inner controller that does the actual rendering; it is null outside a job, and the page
        /// overrides use that to do nothing.
        /// </summary>
        private PreviewPrintController printController;
        private bool useAntiAlias;
        /// <summary>
        /// Created lazily by PreviewPages, then replaced by a fresh collection at each
        /// OnStartPrint, so earlier pages are dropped.
        /// </summary>
        private UltraPreviewPageInfoCollection list;
        /// <summary>
        /// One-based number of the page in progress; it becomes 1 at the first OnStartPage and
        /// gives the key for each new list entry.
        /// </summary>
        private int pageNumber;
        /// <summary>
        /// Zero or less means no limit; with 3, printing stops after the third page ends.
        /// </summary>
        private int maximumPageNumber;
        /// <summary>
        /// Stays PointF.Empty until a page yields a Graphics; after that it holds the resolution of
        /// the most recent page.
        /// </summary>
        private PointF dpi;

        public UltraPrintPreviewController()
            : base()
        {
        }

        public bool UseAntiAlias
        {
            get { return useAntiAlias; }
            set { useAntiAlias = value; }
        }

        public UltraPreviewPageInfoCollection PreviewPages
        {
            get
            {
                if (this.list == null)
                    this.list = new UltraPreviewPageInfoCollection();

                return this.list;
            }
        }

        public int MaximumPageNumber
        {
            get { return maximumPageNumber; }
            set { maximumPageNumber = value; }
        }

        public PointF Dpi
        {
            get { return dpi; }
        }

        /// <summary>
        /// Pairs entries by index. It relies on this.list and the inner controller's page infos
        /// both gaining one entry per started page, in the same order.
        /// </summary>
        private void SynchronizeLists(PreviewPageInfo[] pageInfo)
        {
            for (int i = 0; i < pageInfo.Length; i++)
            {
                this.list[i].InitializePreviewPageInfo(pageInfo[i].Image, pageInfo[i].PhysicalSize);
            }

            this.list.CheckForEqualPageSize();
        }

        #region PrintController Overrides

        public override bool IsPreview
        {
            get { return true; }
        }

        /// <summary>
        /// A new inner controller and page list are made for every job, so running the document
        /// again replaces the previous preview rather than appending to it.
        /// </summary>
        public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
        {
            this.printController = new PreviewPrintController();

            this.list = new UltraPreviewPageInfoCollection();
            this.pageNumber = 0;
            this.dpi = PointF.Empty;
            base.OnStartPrint(document, e);
            this.printController.OnStartPrint(document, e);
        }

        /// <summary>
        /// Returns null when no job is in progress, for example after OnEndPrint has cleared the
        /// inner controller.
        /// </summary>
        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            if (this.printController == null)
                return null;

            this.pageNumber++;
            // The entry is added before rendering starts, so it carries the margin bounds even
            // though its image is filled in only at OnEndPrint.
            this.list.Add(this.pageNumber, e.MarginBounds);

            // Copied onto the inner controller at every page, so a change to UseAntiAlias in the
            // middle of a job applies from the next page onward.
            this.printController.UseAntiAlias = this.useAntiAlias;

            Graphics g = this.printController.OnStartPage(document, e);

            if (g != null)
                this.dpi = new PointF(g.DpiX, g.DpiY);

            return g;
        }

        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
        {
            if (this.printController == null)
                return;

            this.printController.OnEndPage(document, e);

            // This check runs after the inner controller has closed the page. It overrides
            // whatever the PrintPage handler set, so the print loop stops at the limit.
            if (this.maximumPageNumber > 0 && this.pageNumber >= this.maximumPageNumber)
                e.HasMorePages = false;
        }

        public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
        {
            if (this.printController == null)
                return;

            this.printController.OnEndPrint(document, e);
            // The page images exist only after the inner OnEndPrint has run, which is why
            // synchronising happens after it.
            this.SynchronizeLists(this.printController.GetPreviewPageInfo());
            // Clearing the controller marks the job as finished, so stray page calls afterwards
            // are ignored.
            this.printController = null;
        }

        #endregion  // PrintController Overrides
    }

    #endregion  // UltraPrintPreviewController

    #region UltraStatusPrintController

    internal class UltraStatusPrintController : PrintController
    {
        /// <summary>
        /// The wrapped controller; it is required, and every print-loop call is passed on to it.
        /// </summary>
        private PrintController printController;
        private int pageNumber;
        private string documentName;
        private UltraStatusPrintDialog dialog;
        private Thread dialogThread;
        /// <summary>
        /// Set on the dialog thread when the dialog closes with a Cancel result, and read on the
        /// print thread through IsPrintCancelled.
        /// </summary>
        private bool dialogCancelled;
        /// <summary>
        /// Read without the lock as a quick early exit; it is set to true once stopping begins, so
        /// a dialog thread that has not yet started builds nothing.
        /// </summary>
        private volatile bool printCancelled;
        private string dialogTitle;
        private Exception printException;
        /// <summary>
        /// Guards dialog and dialogThread between the print thread and the dialog thread.
        /// </summary>
        private object syncObject = new object();
        /// <summary>
        /// Point.Empty keeps the dialog's own start position; any other value centres the dialog on
        /// this screen point.
        /// </summary>
        private Point dialogCenter = Point.Empty;
        private string styleLibraryName = string.Empty;
        private string styleSetName = string.Empty;
        private bool useAppStyling = true;

        public UltraStatusPrintController(PrintController printController)
            : this(printController, null)
        {
        }

        public UltraStatusPrintController(PrintController printController, string dialogTitle) 
        {
            if (printController == null)
                throw new ArgumentNullException();

            this.printController = printController;
            this.dialogTitle = dialogTitle;
        }

        private bool IsPrintCancelled
        {
            get 
            { 
                return this.dialogCancelled; 
            }
        }

        internal Point DialogCenter
        {
            set
            {
                dialogCenter = value;
            }
            get { return dialogCenter; }
        }

        internal Exception PrintException
        {
            get { return printException; }
        }

        internal string StyleLibraryName
        {
            get { return styleLibraryName; }
            // Pushed on to a dialog that is already showing; otherwise the value is only stored.
            set 
            { 
                styleLibraryName = value;

                if (dialog != null)
                {
                    dialog.StyleLibraryName = styleLibraryName;
                }
            }
        }

        internal string StyleSetName
        {
            get { return styleSetName; }
            set 
            {
                styleSetName = value;

                if (dialog != null)
                {
                    dialog.StyleSetName = styleSetName;
                }
            }
        }

        internal bool UseAppStyling
        {
            get { return useAppStyling; }
            set 
            { 
                useAppStyling = value;

                if (dialog != null)
                {
                    dialog.UseAppStyling = useAppStyling;
                }
            }
        }

        #region Background Thread Handling Methods

        /// <summary>
        /// In a non-interactive session no thread is started and dialogThread stays null. Page
        /// updates then find no dialog, and StopBackgroundThread has nothing to stop.
        /// </summary>
        private void CreateBackgroundThread()
        {
            if (SystemInformation.UserInteractive == false)
                return;

            // Acquire a lock so that only one background thread is created.
            Monitor.Enter(this.syncObject);
            try
            {
                this.printCancelled = false;

                // Issue the background thread.
                this.dialogThread = new Thread(StartPrintStatusDialog);
                // WinForms forms need a single-threaded apartment, and the thread runs its own
                // message loop through Application.Run.
                this.dialogThread.SetApartmentState(ApartmentState.STA);
                this.dialogThread.Start();
            }
            finally
            {
                // Release the lock so that other background threads can proceed.
                Monitor.Exit(this.syncObject);
            }
        }

        private void StopBackgroundThread()
        {
            Thread thread = null;

            // Acquire a lock so that only one thread is killed.
            Monitor.Enter(this.syncObject);
            try
            {
                // Set first, so a dialog thread that has not reached its locked section yet skips
                // building the dialog.
                this.printCancelled = true;

                // Forceably close the dialog.
                if (this.dialogThread != null)
                {
                    UltraStatusPrintDialog dialog = this.dialog;
                    if (null != dialog)
                    {
                        if (dialog.IsHandleCreated)
                        {
                            if (dialog.Disposing == false &&
                                dialog.IsDisposed == false)
                            {
                                // A form whose handle exists must be closed on the thread that
                                // owns it, so the close is posted to the dialog thread's message
                                // loop.
                                dialog.BeginInvoke(new MethodInvoker(dialog.Close));
                            }
                        }
                        else
                        {
                            dialog.Close();
                        }
                        this.dialog = null;
                    }

                    // Joined after the lock is released, so the dialog thread can finish its start routine.
                    thread = this.dialogThread;
                    this.dialogThread = null;
                }
            }
            finally
            {
                // Release the lock so that other background threads can proceed.
                Monitor.Exit(this.syncObject);
            }

            // Wait for the thread to end (if it didn't receive the close message).
            if (thread != null && thread.IsAlive)
            {
                thread.Join();
            }
        }

        /// <summary>
        /// Called on the print thread at every page. The update is posted with BeginInvoke so the
        /// print thread never waits on the dialog thread.
        /// </summary>
        private void UpdateBackgroundThreadInfo()
        {
            if (this.printCancelled == true)
                return;

            // Acquire a lock.
            Monitor.Enter(this.syncObject);
            try
            {
                UltraStatusPrintDialog dialog = this.dialog;
                // The dialog can be mid-close or already disposed if the user cancelled, so every
                // one of these checks must pass before anything is posted to it.
                if (dialog != null &&
                    dialog.Visible &&
                    dialog.IsHandleCreated &&
                    dialog.Disposing == false &&
                    dialog.IsDisposed == false)
                {
                    dialog.BeginInvoke(new UltraStatusPrintDialog.InitializePrintDialogDelegate(dialog.Initialize),
                        new object[] { this.pageNumber, this.documentName });
                }
            }
            finally
            {
                // Release the lock so that other background threads can proceed.
                Monitor.Exit(this.syncObject);
            }
        }

        /// <summary>
        /// Thread entry point. It builds and shows the dialog under the lock, then runs the message
        /// loop outside the lock so the print thread can still take it.
        /// </summary>
        private void StartPrintStatusDialog()
        {
            if (this.printCancelled == true)
                return;

            // Acquire a lock.
            Monitor.Enter(this.syncObject);

            UltraStatusPrintDialog dialog = null;

            try
            {
                // Checked again under the lock, because StopBackgroundThread may have run between
                // the first check and acquiring the lock.
                if (this.printCancelled == false)
                {
                    Point dialogCenter = this.dialogCenter;

                    dialog = new UltraStatusPrintDialog();
                    dialog.TopMost = true;
                    dialog.Closed += new EventHandler(this.OnStatusDialogClosed);

                    if (this.dialogTitle != null)
                        dialog.Text = this.dialogTitle;

                    if (!dialogCenter.IsEmpty)
                    {
                        dialog.StartPosition = FormStartPosition.Manual;
                        Size dialogSize = dialog.Size;
                        // Offsets by half the window size so the window's centre lands on
                        // dialogCenter; with a centre of (500, 400) and a size of 360 by 120, the
                        // location is (320, 340).
                        dialog.Location = new Point(dialogCenter.X - dialogSize.Width / 2, dialogCenter.Y - dialogSize.Height / 2);
                    }

                    dialog.Visible = true;

                    this.dialog = dialog;
                }
            }
            finally
            {
                // Release the lock so that other background threads can proceed.
                Monitor.Exit(this.syncObject);
            }

            // Nothing to run when stopping began before the dialog was built.
            if (dialog == null)
                return;

            // Blocks until the dialog closes. The form is then disposed on the same thread that
            // created it.
            Application.Run(dialog);

            dialog.Dispose();
        }
       #endregion  // Background Thread Handling Methods

        #region Event Handlers

        private void OnStatusDialogClosed(object sender, EventArgs e)
        {
            Form form = sender as Form;
            form.Closed -= new EventHandler(this.OnStatusDialogClosed);
            // Only a Cancel result counts as a user cancel; the page and end overrides turn it
            // into e.Cancel.
            this.dialogCancelled = (form.DialogResult == DialogResult.Cancel);
        }

        #endregion  // Event Handlers

        #region PrintController Overrides

        public override bool IsPreview
        {
            get { return this.printController.IsPreview; }
        }

        /// <summary>
        /// If the inner controller fails to start with a Win32Exception, the job is cancelled and
        /// the exception is kept in PrintException for the caller, instead of being thrown out of
        /// the print loop.
        /// </summary>
        public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
        {
            try
            {
                base.OnStartPrint(document, e);
                this.pageNumber = 0;
                this.dialogCancelled = false;
                this.printController.OnStartPrint(document, e);

                // No dialog is shown when the inner controller cancelled the start.
                if (e.Cancel == false)
                {
                    this.documentName = document.DocumentName;
                    this.CreateBackgroundThread();
                }
            }
            catch (Win32Exception ex)
            {
                e.Cancel = true;
                this.printException = ex;
            }
        }

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            // Incremented before the update is posted, so the dialog shows the page that is about
            // to print.
            this.pageNumber++;
            base.OnStartPage(document, e);
            this.UpdateBackgroundThreadInfo();

            Graphics graphics;
            try
            {
                graphics = this.printController.OnStartPage(document, e);
            }
            finally
            {
                // The PrintController sets a fake graphics object when
                // printing to a Print Preview, so cancelling means that the
                // source printcontroller might not get into an inconsistent state.
                if (this.IsPrintCancelled)
                    e.Cancel = true;
            }

            return graphics;
        }

        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
        {
            this.printController.OnEndPage(document, e);

            // The PrintController sets a fake graphics object when
            // printing to a Print Preview, so cancelling means that the
            // source printcontroller might not get into an inconsistent state.
            if (this.IsPrintCancelled)
                e.Cancel = true;

            base.OnEndPage(document, e);
        }

        public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
        {
            this.printController.OnEndPrint(document, e);
            if (this.IsPrintCancelled)
                e.Cancel = true;

            // The dialog thread is stopped before base.OnEndPrint, and this runs whether or not
            // the user cancelled.
            this.StopBackgroundThread();
            base.OnEndPrint(document, e);
        }

        #endregion  PrintController Overrides
    }

    #endregion  // UltraStatusPrintController

    #region ExtendedPrintController

    /// <summary>
    /// Standard controller whose only change is that a failed start cancels the job and is kept in
    /// PrintException instead of being thrown.
    /// </summary>
    internal class ExtendedPrintController : StandardPrintController
    {
        private Exception printException;

        public Exception PrintException
        {
            get
            {
                return this.printException;
            }
        }


        public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
        {
            try
            {
                base.OnStartPrint(document, e);
            }
            catch (Win32Exception ex)
            {
                e.Cancel = true;
                this.printException = ex;
            }
        }
    }

    #endregion  // ExtendedPrintController
}
