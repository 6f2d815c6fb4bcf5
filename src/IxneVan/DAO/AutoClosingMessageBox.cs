/*
 * Shows a message box that closes itself after a timeout. The constructor starts a one-shot timer
 * and then blocks inside MessageBox.Show. When the timer fires on a thread-pool thread, it looks
 * up a top-level window whose title equals the caption and sends that window WM_CLOSE, which ends
 * the blocking Show call.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace IxneVan.Dao
{
    public class AutoClosingMessageBox
    {
        private System.Threading.Timer _timeoutTimer;
        private string _caption;

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        const int WM_CLOSE = 16;

        private AutoClosingMessageBox(string text, string caption, int timeout)
        {
            _caption = caption;
            // Passing Timeout.Infinite as the period makes the timer fire once, timeout
            // milliseconds after it is created; for example, 5000 closes the box after five
            // seconds.
            _timeoutTimer = new System.Threading.Timer(OnTimerElapsed,
                null, timeout, Timeout.Infinite);
            MessageBox.Show(text, caption);
        }

        public static void Show(string text, string caption, int timeout)
        {
            new AutoClosingMessageBox(text, caption, timeout);
        }

        void OnTimerElapsed(object state)
        {
            IntPtr mbWnd = FindWindow(null, _caption);
            if (mbWnd != IntPtr.Zero)
                SendMessage(mbWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            // The timer is disposed after its single firing, whether or not a matching window was
            // found.
            _timeoutTimer.Dispose();
        }
    }
}
