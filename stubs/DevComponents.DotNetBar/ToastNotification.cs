// Stand-in for DevComponents.DotNetBar, which no package registry serves. It holds only the toast that
// the updater shows, drawn with Windows Forms, and the enum values that the updater names.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eToastGlowColor { Green }

    public enum eToastPosition { MiddleCenter }

    public static class ToastNotification
    {
        /// <summary>
        /// Shows the text beside the image in a box over parent, framed in the glow colour and placed
        /// at position, and takes it away after the given milliseconds.
        /// </summary>
        public static void Show(Control parent, string text, Image image, int milliseconds, eToastGlowColor glowColor, eToastPosition position)
        {
            Size textSize = TextRenderer.MeasureText(text, parent.Font);
            var label = new Label
            {
                Text = text,
                Image = image,
                ImageAlign = ContentAlignment.MiddleLeft,
                TextAlign = ContentAlignment.MiddleRight,
                BackColor = Color.White,
                Dock = DockStyle.Fill
            };
            var toast = new Panel
            {
                BackColor = Color.FromName(glowColor.ToString()),
                Padding = new Padding(3),
                Size = new Size(image.Width + textSize.Width + 30, Math.Max(image.Height, textSize.Height) + 22)
            };
            // MiddleCenter, the one position named: the middle of the parent's client area.
            toast.Location = new Point((parent.ClientSize.Width - toast.Width) / 2, (parent.ClientSize.Height - toast.Height) / 2);
            toast.Controls.Add(label);
            parent.Controls.Add(toast);
            toast.BringToFront();
            var timer = new Timer { Interval = milliseconds };
            timer.Tick += (sender, e) =>
            {
                timer.Dispose();
                parent.Controls.Remove(toast);
                toast.Dispose();
            };
            timer.Start();
        }
    }
}
