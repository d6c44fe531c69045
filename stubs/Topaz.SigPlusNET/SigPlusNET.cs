// Stand-in for the signature-pad maker's SigPlusNET library and the pad behind it, used because
// the real library and device are not available here. It is written from the calls SigRESTHost
// makes and does the work itself: it keeps settings, holds the signature as strokes of points,
// draws images, hashes and encrypts, and talks to a simulated pad (Pad.cs) that echoes what it
// is sent and has an LCD.
//
// Coordinates: signature points are in tablet logical coordinates (TabletLogicalXSize x
// TabletLogicalYSize, default 2000 x 600); the 320 x 240 LCD covers the same area. A capture
// window or hot spot given with Coord 0 is in tablet coordinates, with Coord non-zero in LCD
// pixels. No capture window (or one of zero size) means the whole tablet.
//
// Signature string (SetSigString/GetSigString, EncryptionMode 0): strokes separated by ';', the
// points of a stroke by ' ', a point written "x,y" in decimal, e.g. "10,20 15,24 30,40;200,50".
// No points is "". With EncryptionMode non-zero the string is the upper-case hex of a 16-byte IV
// followed by AES-256-CBC of "SIG:" + the plain string, the AES key being SHA-256 of the UTF-8 key
// string. A string that does not decrypt under the current key gives no points.
//
// Pen packet (bytes sent with PutTabletData, read while the pad is open): 5 bytes,
//   byte 0     status: 0x81 pen down, 0x80 pen up (bit 7 marks a packet start, bit 0 the pen)
//   bytes 1-2  x, big-endian
//   bytes 3-4  y, big-endian
// A byte other than 0x80/0x81 where a packet should start is skipped.
//
// LCD: after every change the LCD is saved as a PNG to
// Path.Combine(Path.GetTempPath(), "SigPlusNET_LCD.png").
namespace Topaz
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;

    public class SigPlusNET
    {
        private class Area
        {
            public short Coord;
            public Rectangle Rect;
        }

        // The values the stand-in starts with (and ResetParameters restores); a setting not listed
        // starts as 0, false or "".
        private static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { "Width", 500 }, { "Height", 100 }, { "DisplayPenWidth", 1 }, { "ImageXSize", 500 }, { "ImageYSize", 100 },
            { "ImagePenWidth", 1 }, { "DisplayTimeStampSize", 12 }, { "DisplayAnnotateSize", 12 }, { "DisplayAnnotatePosY", 20 },
            { "ImageTimeStampSize", 12 }, { "ImageAnnotateSize", 12 }, { "ImageAnnotatePosY", 20 },
            { "AntiAliasSpotSize", 1f }, { "AntiAliasLineScale", 1f }, { "TabletLogicalXSize", 2000 }, { "TabletLogicalYSize", 600 },
            { "TabletXStop", 2000 }, { "TabletYStop", 600 }, { "TabletComPort", 1 }, { "TabletBaudRate", 19200 }, { "TabletResolution", 410 },
        };

        private readonly object sync = new object();
        private readonly Pad pad = new Pad();
        private Dictionary<string, object> settings = new Dictionary<string, object>(Defaults);
        private List<List<Point>> strokes = new List<List<Point>>();
        private Area window;
        private readonly Dictionary<int, Area> hotSpots = new Dictionary<int, Area>();
        private bool penDown, newStroke = true;
        private string key = "";
        private readonly List<byte> autoKeyData = new List<byte>();

        public SigPlusNET(string name)
        {
        }

        public event EventHandler PenDown, PenUp, PenMove, KeyPadDownEvent, KeyPadUpEvent;

        #region Settings
        // A setting is kept under its method name without "Set"/"Get" (a property: its own name).
        private T Get<T>([CallerMemberName] string name = "")
        {
            object value;
            return Locked(() => settings.TryGetValue(Key(name), out value) && value is T ? (T)value
                : typeof(T) == typeof(string) ? (T)(object)"" : default(T));
        }

        private void Set(object value, [CallerMemberName] string name = "")
        {
            Locked(() => settings[Key(name)] = value);
        }

        private static string Key(string name)
        {
            return name.StartsWith("Set", StringComparison.Ordinal) || name.StartsWith("Get", StringComparison.Ordinal) ? name.Substring(3) : name;
        }

        private T Locked<T>(Func<T> read)
        {
            lock (sync)
            {
                return read();
            }
        }

        private void Locked(Action change)
        {
            lock (sync)
            {
                change();
            }
        }

        public void ResetParameters() => Locked(() => settings = new Dictionary<string, object>(Defaults));
        public int Width { get => Get<int>(); set => Set(value); }
        public int Height { get => Get<int>(); set => Set(value); }
        public void SetDisplayPenWidth(int v) => Set(v);
        public int GetDisplayPenWidth() => Get<int>();
        public void SetDisplayTimeStamp(bool v) => Set(v);
        public bool GetDisplayTimeStamp() => Get<bool>();
        public void SetDisplayTimeStampPosX(int v) => Set(v);
        public int GetDisplayTimeStampPosX() => Get<int>();
        public void SetDisplayTimeStampPosY(int v) => Set(v);
        public int GetDisplayTimeStampPosY() => Get<int>();
        public void SetDisplayTimeStampSize(int v) => Set(v);
        public int GetDisplayTimeStampSize() => Get<int>();
        public void SetDisplayAnnotate(bool v) => Set(v);
        public bool GetDisplayAnnotate() => Get<bool>();
        public void SetDisplayAnnotatePosX(int v) => Set(v);
        public int GetDisplayAnnotatePosX() => Get<int>();
        public void SetDisplayAnnotatePosY(int v) => Set(v);
        public int GetDisplayAnnotatePosY() => Get<int>();
        public void SetDisplayAnnotateSize(int v) => Set(v);
        public int GetDisplayAnnotateSize() => Get<int>();
        public void SetImageXSize(int v) => Set(v);
        public int GetImageXSize() => Get<int>();
        public void SetImageYSize(int v) => Set(v);
        public int GetImageYSize() => Get<int>();
        public void SetImagePenWidth(int v) => Set(v);
        public int GetImagePenWidth() => Get<int>();
        public void SetImageFileFormat(int v) => Set(v);
        public int GetImageFileFormat() => Get<int>();
        public void SetImageTimeStamp(bool v) => Set(v);
        public bool GetImageTimeStamp() => Get<bool>();
        public void SetImageTimeStampPosX(int v) => Set(v);
        public int GetImageTimeStampPosX() => Get<int>();
        public void SetImageTimeStampPosY(int v) => Set(v);
        public int GetImageTimeStampPosY() => Get<int>();
        public void SetImageTimeStampSize(int v) => Set(v);
        public int GetImageTimeStampSize() => Get<int>();
        public void SetImageAnnotate(bool v) => Set(v);
        public bool GetImageAnnotate() => Get<bool>();
        public void SetImageAnnotatePosX(int v) => Set(v);
        public int GetImageAnnotatePosX() => Get<int>();
        public void SetImageAnnotatePosY(int v) => Set(v);
        public int GetImageAnnotatePosY() => Get<int>();
        public void SetImageAnnotateSize(int v) => Set(v);
        public int GetImageAnnotateSize() => Get<int>();
        public void SetTimeStamp(string v) => Set(v);
        public string GetTimeStamp() => Get<string>();
        public void SetAnnotate(string v) => Set(v);
        public string GetAnnotate() => Get<string>();
        public void SetJustifyMode(int v) => Set(v);
        public int GetJustifyMode() => Get<int>();
        public void SetJustifyX(int v) => Set(v);
        public int GetJustifyX() => Get<int>();
        public void SetJustifyY(int v) => Set(v);
        public int GetJustifyY() => Get<int>();
        public void SetAntiAliasEnable(bool v) => Set(v);
        public bool GetAntiAliasEnable() => Get<bool>();
        public void SetAntiAliasSpotSize(float v) => Set(v);
        public float GetAntiAliasSpotSize() => Get<float>();
        public void SetAntiAliasLineScale(float v) => Set(v);
        public float GetAntiAliasLineScale() => Get<float>();
        public void SetUseAmbientColors(bool v) => Set(v);
        public void SetEncryptionMode(int v) => Set(v);
        public int GetEncryptionMode() => Get<int>();
        public void SetLCDCaptureMode(int v) => Set(v);
        public int GetLCDCaptureMode() => Get<int>();
        public void SetSigCompressionMode(int v) => Set(v);
        public int GetSigCompressionMode() => Get<int>();
        public void SetSaveSigInfo(bool v) => Set(v);
        public bool GetSaveSigInfo() => Get<bool>();
        public void SetSavePressureData(bool v) => Set(v);
        public bool GetSavePressureData() => Get<bool>();
        public void SetSaveTimeData(bool v) => Set(v);
        public bool GetSaveTimeData() => Get<bool>();
        public void SetTabletLogicalXSize(int v) => Set(v);
        public int GetTabletLogicalXSize() => Get<int>();
        public void SetTabletLogicalYSize(int v) => Set(v);
        public int GetTabletLogicalYSize() => Get<int>();
        public void SetTabletXStart(int v) => Set(v);
        public int GetTabletXStart() => Get<int>();
        public void SetTabletYStart(int v) => Set(v);
        public int GetTabletYStart() => Get<int>();
        public void SetTabletXStop(int v) => Set(v);
        public int GetTabletXStop() => Get<int>();
        public void SetTabletYStop(int v) => Set(v);
        public int GetTabletYStop() => Get<int>();
        public void SetTabletFilterPoints(int v) => Set(v);
        public int GetTabletFilterPoints() => Get<int>();
        public void SetTabletTimingAdvance(int v) => Set(v);
        public int GetTabletTimingAdvance() => Get<int>();
        public void SetTabletComPort(int v) => Set(v);
        public int GetTabletComPort() => Get<int>();
        public void SetTabletBaudRate(int v) => Set(v);
        public int GetTabletBaudRate() => Get<int>();
        public void SetTabletRotation(int v) => Set(v);
        public int GetTabletRotation() => Get<int>();
        public void SetTabletType(int v) => Set(v);
        public int GetTabletType() => Get<int>();
        public void SetServerTabletType(int v) => Set(v);
        public int GetServerTabletType() => Get<int>();
        public void SetTabletComTest(int v) => Set(v);
        public int GetTabletComTest() => Get<int>();
        public void SetTabletResolution(int v) => Set(v);
        public int GetTabletResolution() => Get<int>();
        public void SetSerialPortCloseDelay(int v) => Set(v);
        public int GetSerialPortCloseDelay() => Get<int>();
        public void SetTabletPortPath(string v) => Set(v);
        public void SetTabletLocalIniFilePath(string v) => Set(v);
        public void SetTabletModel(string v) => Set(v);
        public void SetMaxLogFileSize(int v) => Set(v);
        public void SetSigSockServerPath(string v) => Set(v);
        public string GetSigSockServerPath() => Get<string>();
        public void SetSigSockClientName(string v) => Set(v);
        public string GetSigSockClientName() => Get<string>();
        public void SetSigSockPortNumber(int v) => Set(v);
        public int GetSigSockPortNumber() => Get<int>();
        public void SetPortNumber(int v) => Set(v);
        public void EnableTabletEncryption() => Set(true, "TabletEncryption");

        public void SetTabletEncryptionMode(bool hostMode, bool tabletMode)
        {
            Set(hostMode, "TabletEncryptionHostMode");
            Set(tabletMode, "TabletEncryptionTabletMode");
        }
        #endregion

        #region Signature
        public void ClearTablet() => Locked(() => SetStrokes(new List<List<Point>>()));
        public int NumberOfTabletPoints() => Locked(() => strokes.Sum(s => s.Count));
        public int GetNumberOfStrokes() => Locked(() => strokes.Count);
        public int GetNumPointsForStroke(int stroke) => Locked(() => stroke >= 0 && stroke < strokes.Count ? strokes[stroke].Count : 0);
        public int GetPointXValue(int stroke, int point) => GetPoint(stroke, point).X;
        public int GetPointYValue(int stroke, int point) => GetPoint(stroke, point).Y;

        private Point GetPoint(int stroke, int point)
        {
            return Locked(() => point >= 0 && point < GetNumPointsForStroke(stroke) ? strokes[stroke][point] : Point.Empty);
        }

        private void SetStrokes(List<List<Point>> value)
        {
            strokes = value;
            newStroke = true;
        }

        public string GetSigString()
        {
            return Locked(() => Get<int>("EncryptionMode") == 0 ? PlainSigString() : Encrypt(PlainSigString()));
        }

        private string PlainSigString()
        {
            return string.Join(";", strokes.Select(s => string.Join(" ",
                s.Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.X, p.Y)))));
        }

        // A string that does not read (or does not decrypt under the current key) gives no points.
        public void SetSigString(string sigString)
        {
            lock (sync)
            {
                SetStrokes(new List<List<Point>>());
                try
                {
                    string text = (sigString ?? "").Trim();
                    if (Get<int>("EncryptionMode") != 0)
                    {
                        text = Decrypt(text);
                    }
                    SetStrokes(text.Split(';')
                        .Select(s => s.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(p => p.Split(','))
                            .Select(xy => xy.Length == 2 ? new Point(int.Parse(xy[0], CultureInfo.InvariantCulture), int.Parse(xy[1], CultureInfo.InvariantCulture))
                                : throw new FormatException("not a point"))
                            .ToList())
                        .Where(s => s.Count > 0).ToList());
                }
                catch (Exception)
                {
                }
            }
        }

        public void SetSigWindow(short coord, short x, short y, short width, short height)
        {
            Locked(() => window = width > 0 && height > 0 ? new Area { Coord = coord, Rect = new Rectangle(x, y, width, height) } : null);
        }

        // Removes the points inside the capture window (inside non-zero) or outside it (0); a
        // stroke broken by removed points becomes several strokes.
        public void ClearSigWindow(short inside)
        {
            lock (sync)
            {
                var kept = new List<List<Point>>();
                foreach (List<Point> s in strokes)
                {
                    List<Point> run = null;
                    foreach (Point p in s)
                    {
                        if (InWindow(p) == (inside != 0))
                        {
                            run = null;
                        }
                        else
                        {
                            if (run == null)
                            {
                                kept.Add(run = new List<Point>());
                            }
                            run.Add(p);
                        }
                    }
                }
                SetStrokes(kept);
            }
        }

        private bool InWindow(Point p)
        {
            return window == null || Inside(window, p);
        }

        private bool Inside(Area area, Point p)
        {
            if (area.Coord != 0)
            {
                p = new Point(p.X * Pad.LcdWidth / Math.Max(1, Get<int>("TabletLogicalXSize")),
                    p.Y * Pad.LcdHeight / Math.Max(1, Get<int>("TabletLogicalYSize")));
            }
            return area.Rect.Contains(p);
        }
        #endregion

        #region Images
        public Image GetSigImage() => Draw(Get<int>("ImageXSize"), Get<int>("ImageYSize"), "Image");
        public Image GetDisplayImage() => Draw(Width, Height, "Display");

        // Draws the strokes, black on white, scaled from the tablet's logical size, or fitted to
        // the strokes' bounds within the JustifyX/JustifyY margins when JustifyMode is non-zero.
        private Image Draw(int width, int height, string prefix)
        {
            lock (sync)
            {
                var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
                using (Graphics g = Graphics.FromImage(bitmap))
                using (var pen = new Pen(Color.Black, Math.Max(1, Get<int>(prefix + "PenWidth"))))
                {
                    g.Clear(Color.White);
                    g.SmoothingMode = Get<bool>("AntiAliasEnable") ? SmoothingMode.AntiAlias : SmoothingMode.None;
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    pen.LineJoin = LineJoin.Round;
                    float sx = (float)bitmap.Width / Math.Max(1, Get<int>("TabletLogicalXSize"));
                    float sy = (float)bitmap.Height / Math.Max(1, Get<int>("TabletLogicalYSize"));
                    float ox = 0, oy = 0;
                    List<Point> all = strokes.SelectMany(s => s).ToList();
                    if (Get<int>("JustifyMode") != 0 && all.Count > 0)
                    {
                        int minX = all.Min(p => p.X), minY = all.Min(p => p.Y);
                        float boundsWidth = Math.Max(1, all.Max(p => p.X) - minX);
                        float boundsHeight = Math.Max(1, all.Max(p => p.Y) - minY);
                        sx = sy = Math.Min(Math.Max(1, bitmap.Width - 2 * Get<int>("JustifyX")) / boundsWidth,
                            Math.Max(1, bitmap.Height - 2 * Get<int>("JustifyY")) / boundsHeight);
                        ox = (bitmap.Width - boundsWidth * sx) / 2 - minX * sx;
                        oy = (bitmap.Height - boundsHeight * sy) / 2 - minY * sy;
                    }
                    foreach (List<Point> s in strokes)
                    {
                        PointF[] points = s.Select(p => new PointF(ox + p.X * sx, oy + p.Y * sy)).ToArray();
                        if (points.Length > 1)
                        {
                            g.DrawLines(pen, points);
                        }
                        else
                        {
                            float r = pen.Width / 2 + 0.5f;
                            g.FillEllipse(Brushes.Black, points[0].X - r, points[0].Y - r, 2 * r, 2 * r);
                        }
                    }
                    DrawText(g, prefix + "TimeStamp", Get<string>("TimeStamp"));
                    DrawText(g, prefix + "Annotate", Get<string>("Annotate"));
                }
                return bitmap;
            }
        }

        private void DrawText(Graphics g, string name, string text)
        {
            if (Get<bool>(name) && !string.IsNullOrEmpty(text))
            {
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(1, Get<int>(name + "Size")), GraphicsUnit.Pixel))
                {
                    g.DrawString(text, font, Brushes.Black, Get<int>(name + "PosX"), Get<int>(name + "PosY"));
                }
            }
        }
        #endregion

        #region Keys and encryption
        // AutoKeyFinish makes the key the SHA-256 (upper-case hex) of the data added since
        // AutoKeyStart. The receipts are SHA-256 of the key and of the plain signature string.
        public void SetKeyString(string keyString) => Locked(() => key = keyString ?? "");
        public string GetKeyString() => Locked(() => key);
        public void AutoKeyStart() => Locked(() => autoKeyData.Clear());
        public void SetAutoKeyData(string data) => Locked(() => autoKeyData.AddRange(Encoding.UTF8.GetBytes(data ?? "")));
        public void SetAutoKeyANSIData(string data) => Locked(() => autoKeyData.AddRange(Encoding.Default.GetBytes(data ?? "")));

        public bool AutoKeyFinish()
        {
            SetKeyString(Locked(() => Sha256Hex(autoKeyData.ToArray())));
            return true;
        }

        public string GetKeyReceiptAscii() => Locked(() => Sha256Hex(Encoding.UTF8.GetBytes(key)));
        public string GetSigReceiptAscii() => Locked(() => Sha256Hex(Encoding.UTF8.GetBytes(PlainSigString())));

        private Aes MakeAes()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }

        private string Encrypt(string plain)
        {
            using (Aes aes = MakeAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes("SIG:" + plain);
                return ToHex(aes.IV.Concat(encryptor.TransformFinalBlock(data, 0, data.Length)).ToArray());
            }
        }

        private string Decrypt(string hex)
        {
            byte[] data = FromHex(hex);
            using (Aes aes = MakeAes())
            {
                aes.IV = data.Take(16).ToArray();
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    string text = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                    if (!text.StartsWith("SIG:", StringComparison.Ordinal))
                    {
                        throw new CryptographicException("not a signature under this key");
                    }
                    return text.Substring(4);
                }
            }
        }

        private static string Sha256Hex(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(data));
            }
        }

        private static string ToHex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", "");
        }

        private static byte[] FromHex(string hex)
        {
            if (hex.Length % 2 != 0)
            {
                throw new FormatException("odd number of hex digits");
            }
            return Enumerable.Range(0, hex.Length / 2)
                .Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)).ToArray();
        }
        #endregion

        #region Pad
        public void SetTabletState(int state) => Locked(() => { pad.SetOpen(state != 0); penDown = false; });
        public int GetTabletState() => Locked(() => pad.IsOpen ? 1 : 0);
        public void OpenTablet(bool raw) => SetTabletState(1);
        public void CloseTablet() => SetTabletState(0);
        /// <summary>
        /// In this stub it reports only whether the tablet state was last set open; the real
        /// SigPlusNET asks whether a pad actually answers on the configured port.
        /// </summary>
        public bool TabletConnectQuery() => GetTabletState() != 0;
        /// <summary>
        /// The model number, serial number and version string are fixed values in this stub,
        /// whereas the real library reads the model and serial number from the connected pad.
        /// </summary>
        public int TabletModelNumber() => Pad.ModelNumber;
        public int TabletSerialNumber() => Pad.SerialNumber;
        public string GetVersionString() => Pad.Version;
        public bool IsPenDown() => Locked(() => penDown);
        public int BytesInCircularBuffer() => Locked(() => pad.Buffer.Count);
        public byte GetFromCircularBuffer() => Locked(() => pad.Buffer.Count > 0 ? pad.Buffer.Dequeue() : (byte)0);

        // Sends the bytes to the pad; while the pad is open its echo is read as pen packets. The
        // events are raised after the lock is released.
        public void PutTabletData(byte[] data)
        {
            var raise = new List<EventHandler>();
            lock (sync)
            {
                // The real library sends these bytes to the pad hardware; this stub loops them
                // back, so the bytes a caller writes here are the pen packets read below.
                pad.Send(data ?? new byte[0], 0, true);
                List<byte> b = pad.PenBytes;
                while (b.Count > 0)
                {
                    if ((b[0] & 0xFE) != 0x80)
                    {
                        b.RemoveAt(0);
                        continue;
                    }
                    if (b.Count < 5)
                    {
                        break;
                    }
                    bool down = (b[0] & 1) != 0;
                    var p = new Point(b[1] << 8 | b[2], b[3] << 8 | b[4]);
                    b.RemoveRange(0, 5);
                    bool hot = hotSpots.Values.Any(a => Inside(a, p));
                    if (down)
                    {
                        raise.Add(penDown ? PenMove : PenDown);
                        if (!penDown && hot)
                        {
                            raise.Add(KeyPadDownEvent);
                        }
                        if (!InWindow(p))
                        {
                            newStroke = true;
                        }
                        else
                        {
                            if (!penDown || newStroke || strokes.Count == 0)
                            {
                                strokes.Add(new List<Point>());
                            }
                            strokes[strokes.Count - 1].Add(p);
                            newStroke = false;
                        }
                    }
                    else if (penDown)
                    {
                        raise.Add(PenUp);
                        if (hot)
                        {
                            raise.Add(KeyPadUpEvent);
                        }
                    }
                    penDown = down;
                }
            }
            foreach (EventHandler handler in raise)
            {
                handler?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Hot spots
        // KeyPadQueryHotSpot gives the number of signature points in the key's hot spot.
        public void KeyPadClearHotSpotList() => Locked(() => hotSpots.Clear());

        public void KeyPadAddHotSpot(short keyCode, short coord, short x, short y, short width, short height)
        {
            Locked(() => hotSpots[keyCode] = new Area { Coord = coord, Rect = new Rectangle(x, y, width, height) });
        }

        public int KeyPadQueryHotSpot(int keyCode)
        {
            Area area;
            return Locked(() => hotSpots.TryGetValue(keyCode, out area) ? strokes.Sum(s => s.Count(p => Inside(area, p))) : 0);
        }
        #endregion

        #region LCD
        public uint LCDGetLCDSize() => (uint)(Pad.LcdWidth | Pad.LcdHeight << 16);
        /// <summary>
        /// In this stub dest and mode are ignored and the bitmap is always drawn straight onto the
        /// LCD image; the real library uses them to choose the pad's display memory and the drawing
        /// mode.
        /// </summary>
        public void LCDSendGraphic(int dest, int mode, int x, int y, Bitmap graphic) => Locked(() => pad.LcdDraw(graphic, x, y));
        public void LCDClear() => Locked(() => pad.LcdDraw(null, 0, 0));
        public void LCDSetWindow(int x, int y, int width, int height) => Lcd(() => pad.LcdWindow = new Rectangle(x, y, width, height));
        /// <summary>
        /// In this stub the refresh is only recorded and the saved picture is rewritten unchanged,
        /// while on a real pad LCDRefresh changes the shown area according to mode.
        /// </summary>
        public void LCDRefresh(int mode, int x, int y, int width, int height) => Lcd(() => pad.LcdRefresh = new[] { mode, x, y, width, height });
        public void LCDSetPixelDepth(short depth) => Lcd(() => pad.LcdPixelDepth = depth);
        public void LCDSetCompressionMode(bool on) => Lcd(() => pad.LcdCompression = on);
        public bool LCDGetCompressionMode() => Locked(() => pad.LcdCompression);
        public void LCDSetZCompressionMode(bool on) => Lcd(() => pad.LcdZCompression = on);
        public bool LCDGetZCompressionMode() => Locked(() => pad.LcdZCompression);

        private void Lcd(Action change)
        {
            Locked(() => { change(); pad.SaveLcd(); });
        }

        // Sends the hex command to the pad; the first returnCount bytes of its echo are the reply,
        // as upper-case hex. A command that is not hex sends nothing and replies "".
        public void LCDSendCmdString(string cmd, int returnCount, ref string result, int timeOut)
        {
            string reply = "";
            Locked(() =>
            {
                try
                {
                    reply = ToHex(pad.Send(FromHex((cmd ?? "").Trim()), returnCount, false));
                }
                catch (FormatException)
                {
                }
            });
            result = reply;
        }
        #endregion
    }
}
