namespace Topaz
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    // The stand-in pad behind SigPlusNET (see SigPlusNET.cs). It echoes every byte it is sent
    // into its circular buffer and has a 320x240 LCD, saved as a PNG at LcdPngPath after each
    // change. SigPlusNET calls it only while holding its lock.
    internal class Pad
    {
        public const int LcdWidth = 320;
        public const int LcdHeight = 240;
        public const int ModelNumber = 1;
        public const int SerialNumber = 1000001;
        public const string Version = "SigPlusNET stand-in 1.0";
        public static readonly string LcdPngPath = Path.Combine(Path.GetTempPath(), "SigPlusNET_LCD.png");

        public bool IsOpen;
        public readonly Queue<byte> Buffer = new Queue<byte>();
        public readonly List<byte> PenBytes = new List<byte>();
        public Rectangle LcdWindow = new Rectangle(0, 0, LcdWidth, LcdHeight);
        public int[] LcdRefresh = { 0, 0, 0, LcdWidth, LcdHeight };
        public int LcdPixelDepth = 1;
        public bool LcdCompression, LcdZCompression;
        private Bitmap lcd;

        public void SetOpen(bool open)
        {
            IsOpen = open;
            PenBytes.Clear();
        }

        // Sends bytes to the pad, which echoes them back. The first 'reply' bytes of the echo are
        // returned as the reply; the rest go to the circular buffer and, if penData is set and
        // the pad is open, to the pen packet reader as well.
        public byte[] Send(byte[] data, int reply, bool penData)
        {
            int n = Math.Max(0, Math.Min(reply, data.Length));
            for (int i = n; i < data.Length; i++)
            {
                Buffer.Enqueue(data[i]);
            }
            if (penData && IsOpen)
            {
                PenBytes.AddRange(data);
            }
            byte[] result = new byte[n];
            Array.Copy(data, result, n);
            return result;
        }

        // Draws image at (x, y) on the LCD, or clears the LCD when image is null.
        public void LcdDraw(Image image, int x, int y)
        {
            using (Graphics g = Graphics.FromImage(Lcd()))
            {
                if (image == null)
                {
                    g.Clear(Color.White);
                }
                else
                {
                    g.DrawImage(image, x, y, image.Width, image.Height);
                }
            }
            SaveLcd();
        }

        public void SaveLcd()
        {
            try
            {
                Lcd().Save(LcdPngPath, ImageFormat.Png);
            }
            catch (Exception)
            {
                // The picture is only for looking at; a failed save changes nothing else.
            }
        }

        private Bitmap Lcd()
        {
            if (lcd == null)
            {
                lcd = new Bitmap(LcdWidth, LcdHeight);
                using (Graphics g = Graphics.FromImage(lcd))
                {
                    g.Clear(Color.White);
                }
            }
            return lcd;
        }
    }
}
