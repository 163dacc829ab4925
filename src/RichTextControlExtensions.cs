using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    /// <summary>
    /// Drawing and scrolling helpers for a RichTextBox known by its handle. They use the box's own
    /// members, which work under Mono as well as on Windows.
    /// </summary>
    public static class RichTextControlExtensions
    {
        private static RichTextBox Box(IntPtr handle)
        {
            return (RichTextBox)Control.FromHandle(handle);
        }

        public static void LockDrawing(IntPtr handle)
        {
            Box(handle).SuspendLayout();
        }

        public static void UnlockDrawing(IntPtr handle)
        {
            Box(handle).ResumeLayout();
        }

        /// <summary>
        /// The 0-based number of the first line that is visible.
        /// </summary>
        public static long lGetTopLine(IntPtr handle)
        {
            RichTextBox box = Box(handle);
            return box.GetLineFromCharIndex(box.GetCharIndexFromPosition(new Point(1, 1)));
        }

        /// <summary>
        /// Scrolls the box so that the given 0-based line is in view.
        /// </summary>
        public static void GoToLine(long lLine, IntPtr handle)
        {
            RichTextBox box = Box(handle);
            box.SelectionStart = Math.Max(0, box.GetFirstCharIndexFromLine((int)lLine));
            box.SelectionLength = 0;
            box.ScrollToCaret();
        }
    }
}
