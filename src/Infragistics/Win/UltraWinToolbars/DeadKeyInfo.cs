namespace Infragistics.Win.UltraWinToolbars
{
    internal class DeadKeyInfo
    {
        public DeadKeyInfo(int wParam, int scanCode, byte[] keyState)
        {
            this.wParam = wParam;
            this.scanCode = scanCode;
            this.keyState = keyState;
        }

        /// <summary>
        /// Calls ToUnicodeApi again with the saved key, scan code and key state to restore the
        /// pending dead-key state; the output (room for two characters) is thrown away.
        /// </summary>
        public void RestoreState()
        {
            byte[] pwszBuff = new byte[4];
            NativeWindowMethods.ToUnicodeApi(this.wParam, this.scanCode, this.keyState, pwszBuff, 2, 0);
        }

        int wParam;
        int scanCode;
        byte[] keyState;
    }
}
