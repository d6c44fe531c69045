/*
 * Puts a signature tablet behind a WCF REST contract by forwarding each web call to one static
 * device object shared by every request and service instance. Most setters take a string from the
 * URL, parse it with Convert and quietly ignore text that fails to parse, while getters return
 * ints, with booleans mapped to 1 or 0. Calls that touch device state check RESET_CALLED, throw a
 * "RESETTING" fault while Reset runs, and serialize on _SYNC_LOCK. Where SigStrLock is also taken
 * it is nested inside _SYNC_LOCK. Pen and keypad events set bits in a static status word that
 * GetEventStatus reads and clears, and a few operations are two-step: a Params call stores parsed
 * settings in a static field that the following stream call consumes.
 */
namespace SigRESTHost
{
    using global::SigRESTHost.Properties;
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Text;
    using System.Windows.Forms;
    using Topaz;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Instance fields such as GettingImage and DocumentationString belong to each service
    /// instance, but the device object, the event bits, the lock objects and the two-step parameter
    /// holders are all static, so every instance drives the same tablet and sees the same pending
    /// settings.
    /// </summary>
    public class SigRESTHost : ISigWeb
    {
        #region AdditionalVars
        /// <summary>
        /// One device object for the whole process; every endpoint forwards to it, so a setting
        /// made by one client stays in effect for the next client until changed or reset.
        /// </summary>
        static Topaz.SigPlusNET Sig = new SigPlusNET("Web");
        /// <summary>
        /// Bit set of events seen since the last GetEventStatus call; the event handlers OR bits in
        /// and GetEventStatus swaps it back to zero in one step.
        /// </summary>
        static int EventStatus = 0;
        /// <summary>
        /// Second lock for signature-data sequences; wherever it is taken together with _SYNC_LOCK
        /// it is acquired inside it, so the two locks are always taken in the same order.
        /// </summary>
        static object SigStrLock = new object();
        /// <summary>
        /// True only while Reset runs; guarded methods test it first and throw a RESETTING fault
        /// rather than queue behind the reset. Reset clears it in a finally block, so an exception
        /// during the reset still lets later calls through.
        /// </summary>
        internal static Boolean RESET_CALLED = false;
        /// <summary>
        /// The masks are distinct single bits, so several events combine in one status word; for
        /// example a pen down followed by a keypad up leaves 0x0002 | 0x0008 = 0x000A.
        /// </summary>
        internal const int PenUpStatus = 0x0001;                // bit mask for pen up event
        internal const int PenDownStatus = 0x0002;              // bit mask for pen down event
        internal const int PenMoveStatus = 0x0004;              // bit mask for pen move event
        internal const int KeyPadUpStatus = 0x0008;             // bit mask for keypad up event
        internal const int KeyPadDownStatus = 0x0010;           // bit mask for keypad down event
        /// <summary>
        /// Main lock serializing device access across concurrent WCF requests; nearly every guarded
        /// method holds it for the whole device call.
        /// </summary>
        internal static readonly object _SYNC_LOCK = new object();

        /// <summary>
        /// Returned unchanged by GetRESTDocs.
        /// </summary>
        private string DocumentationString = "SigWeb REST Interface, document currently under construction";
        /// <summary>
        /// One stream object for the process: GetTabletEventStream hands this same object to every
        /// caller and SendByteToStream writes into it.
        /// </summary>
        static Stream TabletStream = new TabletEventStream();
        /// <summary>
        /// Filled by LcdWriteImageStreamParams and read by LcdWriteImageStream; because it is
        /// static, the params call has to come first, and all clients share the one stored value.
        /// </summary>
        private static LcdWriteImageStreamString LcdWriteImageStreamParamsTemp;

        /// <summary>
        /// Re-entrancy flag for GetSigImage on this instance; while it is true a second call
        /// returns null instead of rendering.
        /// </summary>
        private volatile bool GettingImage = false;
        /// <summary>
        /// Tablet point count at the last display render; GetSigImage compares against it to skip
        /// rendering when no new ink has arrived. Static, so it is shared by all instances.
        /// </summary>
        static int NumPointsLast = 0;
        #endregion
        #region WCF_Calls_OLD

        /// <summary>
        /// Reads the whole request body as text with the default encoding and hands it to the
        /// device as the key string.
        /// </summary>
        public void SetKeyString(Stream SigStrm)
        {
            // Guard pattern used throughout: while Reset is running the call fails at once with a
            // fault instead of waiting on the lock Reset holds.
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    string sigStr = ReadStreamToString(SigStrm);
                    Sig.SetKeyString(sigStr);
                }
            }
            else
            {
                // The string detail "RESETTING" travels to the client as a WCF fault, which is how
                // callers can tell a reset was in progress.
                throw new FaultException<string>("RESETTING");
            }
        }
        public string GetKeyString()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return Sig.GetKeyString();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// A mode that fails to parse is swallowed by the empty catch and the previous mode stays.
        /// Both locks are held so the change can't interleave with an AutoKey or SetSigString
        /// sequence.
        /// </summary>
        public void SetEncryptionMode(string mode)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    lock (SigStrLock)
                    {
                        try
                        {
                            Sig.SetEncryptionMode(Convert.ToInt32(mode));
                        }
                        catch { }
                    }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public int GetEncryptionMode()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return Sig.GetEncryptionMode();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }

        /// <summary>
        /// Only sets the key data; unlike AutoKeyAddData it neither starts nor finishes the key
        /// sequence.
        /// </summary>
        public void SetAutoKeyData(Stream SigStrm)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    string sigStr = ReadStreamToString(SigStrm);
                    Sig.SetAutoKeyData(sigStr);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }

        /// <summary>
        /// Does nothing; AutoKeyAddData and AutoKeyAddANSIData run start, data and finish
        /// themselves inside one locked call.
        /// </summary>
        public void AutoKeyStart()
        {           
        }
        /// <summary>
        /// Runs the whole start, data, finish sequence under both locks so no other request can
        /// slip data between the steps; the return value is whatever AutoKeyFinish reports.
        /// </summary>
        public Boolean AutoKeyAddData(Stream SigStrm)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    lock (SigStrLock)
                    {
                        Sig.AutoKeyStart();

                        string sigStr = ReadStreamToString(SigStrm);
                        Sig.SetAutoKeyData(sigStr);

                        return Sig.AutoKeyFinish();
                    }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Same locked sequence as AutoKeyAddData, but the body is decoded as UTF-8 and passed to
        /// SetAutoKeyANSIData.
        /// </summary>
        public Boolean AutoKeyAddANSIData(Stream SigStrm)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    lock (SigStrLock)
                    {
                        Sig.AutoKeyStart();

                        string sigStr = ReadStreamToUTF8String(SigStrm);
                        Sig.SetAutoKeyANSIData(sigStr);

                        return Sig.AutoKeyFinish();
                    }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Accepted for the contract and has no effect.
        /// </summary>
        public void AutoKeyAddDataOld(string keydata)
        {
        }
        /// <summary>
        /// Accepted for the contract and has no effect; the finish step happens inside
        /// AutoKeyAddData.
        /// </summary>
        public void AutoKeyFinish()
        {
        }
        /// <summary>
        /// HotSpotString parses the single argument into the six values passed in order: key code,
        /// coordinate mode, then position and size.
        /// </summary>
        public void KeyPadAddHotSpot(string str)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    HotSpotString Hot = new HotSpotString(str);
                    Sig.KeyPadAddHotSpot(Hot.KeyCode, Hot.Coord, Hot.Xp, Hot.Yp, Hot.Xs, Hot.Ys);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void KeyPadClearHotSpotList()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    Sig.KeyPadClearHotSpotList();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void EnableTabletEncryption()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    Sig.EnableTabletEncryption();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// EncryptionModeString splits the one argument into a host mode and a tablet mode, which
        /// go to the device together.
        /// </summary>
        public void SetTabletEncryptionModes(string str)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    EncryptionModeString Mode = new EncryptionModeString(str);
                    Sig.SetTabletEncryptionMode(Mode.HostMode, Mode.TabletMode);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Unlike the guarded calls, this group of display setters neither checks RESET_CALLED nor
        /// locks; text that fails to parse leaves the setting unchanged.
        /// </summary>
        public void SetDisplayXSize(string size)
        {
            try
            {
                Sig.Width = Convert.ToInt32(size);
            }
            catch { }
        }
        public int GetDisplayXSize()
        {
            return Sig.Width;
        }
        public void SetDisplayYSize(string size)
        {
            try
            {
                Sig.Height = Convert.ToInt32(size);
            }
            catch { }
        }
        public int GetDisplayYSize()
        {
            return Sig.Height;
        }

        public void SetDisplayPenWidth(string size)
        {
            try
            {
                Sig.SetDisplayPenWidth(Convert.ToInt32(size));
            }
            catch { }
        }
        public int GetDisplayPenWidth()
        {
            return Sig.GetDisplayPenWidth();
        }
        /// <summary>
        /// Parses first and returns on failure, so the device is only called with a valid int; the
        /// other position and size setters below follow the same shape.
        /// </summary>
        public void SetDisplayTimeStampPosX(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetDisplayTimeStampPosX(SetVal);
        }
        public int DisplayTimeStampPosX()
        {
            return Sig.GetDisplayTimeStampPosX();
        }
        public void SetDisplayTimeStampPosY(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetDisplayTimeStampPosY(SetVal);
        }
        public int DisplayTimeStampPosY()
        {
            return Sig.GetDisplayTimeStampPosY();
        }
        public void SetDisplayTimeStampSize(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetDisplayTimeStampSize(SetVal);
        }
        public int DisplayTimeStampSize()
        {
            return Sig.GetDisplayTimeStampSize();
        }
        /// <summary>
        /// ConvertToBool turns any non-zero integer into true and unparsable text into false, so
        /// "2" enables the time stamp and "abc" disables it.
        /// </summary>
        public void SetDisplayTimeStamp(string value)
        {
            Sig.SetDisplayTimeStamp(ConvertToBool(value));
        }
        /// <summary>
        /// BoolToInt makes the reply numeric: 1 for on, 0 for off.
        /// </summary>
        public int DisplayTimeStamp()
        {
            return BoolToInt(Sig.GetDisplayTimeStamp());
        }
        public void SetDisplayAnnotatePosX(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetDisplayAnnotatePosX(SetVal);
        }
        public int DisplayAnnotatePosX()
        {
            return Sig.GetDisplayAnnotatePosX();
        }
        public void SetDisplayAnnotatePosY(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetDisplayAnnotatePosY(SetVal);
        }
        public int DisplayAnnotatePosY()
        {
            return Sig.GetDisplayAnnotatePosY();
        }
        public void SetDisplayAnnotateSize(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetDisplayAnnotateSize(SetVal);
        }
        public int DisplayAnnotateSize()
        {
            return Sig.GetDisplayAnnotateSize();
        }
        public void SetDisplayAnnotate(string value)
        {
            Sig.SetDisplayAnnotate(ConvertToBool(value));
        }
        public int DisplayAnnotate()
        {
            return BoolToInt(Sig.GetDisplayAnnotate());
        }
        #endregion
        #region Events

        /// <summary>
        /// Sets the pen-down bit; bits accumulate across events until GetEventStatus clears them.
        /// </summary>
        protected virtual void OnPenDown(object Sender, EventArgs args)
        {
            EventStatus |= PenDownStatus;
        }
        protected virtual void OnPenUp(object Sender, EventArgs args)
        {
            SigRESTHost.EventStatus |= SigRESTHost.PenUpStatus;
        }
        protected virtual void OnPenMove(object Sender, EventArgs args)
        {
            SigRESTHost.EventStatus |= PenMoveStatus;
        }
        protected virtual void OnKeyPadDownEvent(object Sender, EventArgs args)
        {
            EventStatus |= KeyPadDownStatus;
        }
        protected virtual void OnKeyPadUpEvent(object Sender, EventArgs args)
        {
            EventStatus |= KeyPadUpStatus;
        }
        #endregion
        #region WCF_Calls_NEW
        /// <summary>
        /// Each call adds one more subscription per event; the handlers are instance methods, so
        /// they are bound to this service instance.
        /// </summary>
        public void EnableEvents()
        {
            Sig.PenDown += new EventHandler(OnPenDown);
            Sig.PenUp += new EventHandler(OnPenUp);
            Sig.PenMove += new EventHandler(OnPenMove);
            Sig.KeyPadDownEvent += new EventHandler(OnKeyPadDownEvent);
            Sig.KeyPadUpEvent += new EventHandler(OnKeyPadUpEvent);
        }
        /// <summary>
        /// Removal matches delegates by target and method, so it undoes an EnableEvents made on
        /// this same instance; a call with no matching subscription changes nothing.
        /// </summary>
        public void DisableEvents()
        {
            Sig.PenDown -= new EventHandler(OnPenDown);
            Sig.PenUp -= new EventHandler(OnPenUp);
            Sig.PenMove -= new EventHandler(OnPenMove);
            Sig.KeyPadDownEvent -= new EventHandler(OnKeyPadDownEvent);
            Sig.KeyPadUpEvent -= new EventHandler(OnKeyPadUpEvent);
        }
        /// <summary>
        /// Returns the accumulated event bits plus the live pen state, clearing the accumulated
        /// bits as it reads them.
        /// </summary>
        public int GetEventStatus()
        {
            // Interlocked.Exchange reads and zeroes EventStatus in one step, so an event landing
            // between the read and the reset is not lost; it shows up in the next call.
            int ret = System.Threading.Interlocked.Exchange(ref EventStatus, 0);
            // Exactly one of PenDownStatus or PenUpStatus is always added from the current pen
            // state, not from history; for example a pen move with the pen still down returns
            // 0x0004 | 0x0002 = 6, and a pen-up event followed by a new touch returns 0x0001 |
            // 0x0002 = 3.
            if (Sig.IsPenDown())
            {
                ret |= PenDownStatus;
            }
            else ret |= PenUpStatus;
            return ret;
        }
        /// <summary>
        /// Image settings follow the same unguarded parse-or-ignore pattern as the display
        /// settings.
        /// </summary>
        public void SetImageXSize(string size)
        {
            try
            {
                Sig.SetImageXSize(Convert.ToInt32(size));
            }
            catch { }
        }

        public int GetImageXSize()
        {
            return Sig.GetImageXSize();
        }
        public void SetImageYSize(string size)
        {
            try
            {
                Sig.SetImageYSize(Convert.ToInt32(size));
            }
            catch { }
        }

        public int GetImageYSize()
        {
            return Sig.GetImageYSize();
        }
        public void SetImagePenWidth(string size)
        {
            try
            {
                Sig.SetImagePenWidth(Convert.ToInt32(size));
            }
            catch { }
        }

        public int GetImagePenWidth()
        {
            return Sig.GetImagePenWidth();
        }
        public void SetImageTimeStampPosX(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageTimeStampPosX(SetVal);
        }
        public int ImageTimeStampPosX()
        {
            return Sig.GetImageTimeStampPosX();
        }
        public void SetImageTimeStampPosY(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageTimeStampPosY(SetVal);
        }
        public int ImageTimeStampPosY()
        {
            return Sig.GetImageTimeStampPosY();
        }
        public void SetImageTimeStampSize(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageTimeStampSize(SetVal);
        }
        public int ImageTimeStampSize()
        {
            return Sig.GetImageTimeStampSize();
        }
        public void SetImageTimeStamp(string value)
        {
            Sig.SetImageTimeStamp(ConvertToBool(value));
        }
        public int ImageTimeStamp()
        {
            return BoolToInt(Sig.GetImageTimeStamp());
        }
        public void SetImageAnnotatePosX(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageAnnotatePosX(SetVal);
        }
        public int ImageAnnotatePosX()
        {
            return Sig.GetImageAnnotatePosX();
        }
        public void SetImageAnnotatePosY(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageAnnotatePosY(SetVal);
        }
        public int ImageAnnotatePosY()
        {
            return Sig.GetImageAnnotatePosY();
        }
        public void SetImageAnnotateSize(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageAnnotateSize(SetVal);
        }
        public int ImageAnnotateSize()
        {
            return Sig.GetImageAnnotateSize();
        }
        public void SetImageAnnotate(string value)
        {
            Sig.SetImageAnnotate(ConvertToBool(value));
        }
        public int ImageAnnotate()
        {
            return BoolToInt(Sig.GetImageAnnotate());
        }
        /// <summary>
        /// The number is passed through unchanged; text that fails to parse leaves the format as it
        /// was.
        /// </summary>
        public void SetImageFileFormat(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return;
            }
            Sig.SetImageFileFormat(SetVal);
        }
        public int ImageFileFormat()
        {
            return Sig.GetImageFileFormat();
        }
        /// <summary>
        /// Returns 0 for an unparsable key code without asking the device; otherwise returns the
        /// device's answer for that hot spot.
        /// </summary>
        public int KeyPadQueryHotSpot(string value)
        {
            int SetVal;
            try
            {
                SetVal = Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
            return Sig.KeyPadQueryHotSpot(SetVal);
        }
        /// <summary>
        /// Same device call as KeyPadClearHotSpotList, but without the reset guard or the lock.
        /// </summary>
        public void ClearHotSpotPoints()
        {
            Sig.KeyPadClearHotSpotList();
        }
        /// <summary>
        /// Returns the shared static stream object itself, the same one for every caller.
        /// </summary>
        public Stream GetTabletEventStream()
        {
            return TabletStream;
        }
        /// <summary>
        /// Convert.ToByte accepts decimal text in the range 0 to 255; anything else, such as "256"
        /// or "x", returns without writing. Exactly one byte is written per call.
        /// </summary>
        public void SendByteToStream(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    byte Byt;
                    try
                    {
                        Byt = Convert.ToByte(value);
                    }
                    catch
                    {
                        return;
                    }
                    byte[] Data = { Byt };
                    TabletStream.Write(Data, 0, 1);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }

        /// <summary>
        /// LcdWinString parses the argument into position and size for the LCD window.
        /// </summary>
        public void LcdSetWindow(string str)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    LcdWinString Lcd = new LcdWinString(str);
                    Sig.LCDSetWindow(Lcd.Xp, Lcd.Yp, Lcd.Xs, Lcd.Ys);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// LcdRefreshString parses a mode followed by the rectangle to refresh.
        /// </summary>
        public void LcdRefresh(string str)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    LcdRefreshString Lcd = new LcdRefreshString(str);
                    Sig.LCDRefresh(Lcd.Mode, Lcd.Xp, Lcd.Yp, Lcd.Xs, Lcd.Ys);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Downloads an image from a URL given in the path and draws it on the LCD at the parsed
        /// destination, mode and position.
        /// </summary>
        public void SetLcdWriteImage(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    LcdGraphicString GLcd = new LcdGraphicString(value);
                    string ModUrl = GLcd.Url.Replace('_', '/');
                    Uri ImageUri;
                    // Only absolute http or https URIs go on; anything else yields an INVALID URL
                    // fault before any download is attempted.
                    if (!Uri.TryCreate(ModUrl, UriKind.Absolute, out ImageUri) ||
                        (ImageUri.Scheme != Uri.UriSchemeHttp && ImageUri.Scheme != Uri.UriSchemeHttps))
                    {
                        throw new FaultException<string>("INVALID URL");
                    }
                    using (WebClient Client = new WebClient())
                    {
                        Client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                        // The download and decode happen while _SYNC_LOCK is held, so every other
                        // guarded call waits for the network fetch; both the stream and the bitmap
                        // are disposed once the graphic has been sent.
                        using (Stream stream = Client.OpenRead(ImageUri))
                        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream))
                        {
                            Sig.LCDSendGraphic(GLcd.Dest, GLcd.Mode, GLcd.Xp, GLcd.Yp, bitmap);
                        }
                    }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Once past the guard and lock, it always returns an empty string.
        /// </summary>
        public String GetLcdWriteImage()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return "";
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// First half of a two-call upload: the parsed destination, mode, position and size are
        /// kept for the next LcdWriteImageStream call.
        /// </summary>
        public void LcdWriteImageStreamParams(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    LcdWriteImageStreamParamsTemp = new LcdWriteImageStreamString(value);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Builds an Xs by Ys bitmap from one body byte per pixel, row by row, reading the body in
        /// 10000-byte chunks. A byte of 0x42 gives a black pixel and any other byte a white one.
        /// For example a 2x2 image with body 42 00 42 42 gives black, white on row 0 and black,
        /// black on row 1.
        /// </summary>
        public void LcdWriteImageStream(Stream data)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    int Ypixel, Xpixel;
                    int ImageIndex = 0;
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(LcdWriteImageStreamParamsTemp.Xs, LcdWriteImageStreamParamsTemp.Ys);
                    byte[] TransferBytes = new byte[10000];
                    // Primes the buffer; ImageIndex walks it and a refill happens once it reaches
                    // BytesRead.
                    Int32 BytesRead = data.Read(TransferBytes, 0, TransferBytes.Length);
                    for (Ypixel = 0; Ypixel < LcdWriteImageStreamParamsTemp.Ys; Ypixel++)
                    {
                        for (Xpixel = 0; Xpixel < LcdWriteImageStreamParamsTemp.Xs; Xpixel++)
                        {
                            int value;
                            if (ImageIndex < BytesRead) value = TransferBytes[ImageIndex];
                            else
                            {
                                // Refill path: ImageIndex restarts at 0 and the first byte of the
                                // new chunk is used. A zero-byte read means the body is exhausted,
                                // so this pixel is white, and because BytesRead stays 0 every
                                // later pixel comes back here and is white too.
                                BytesRead = data.Read(TransferBytes, 0, TransferBytes.Length);
                                ImageIndex = 0;
                                if (BytesRead > 0) value = TransferBytes[ImageIndex];
                                else value = 0;
                            }
                            if (value == 0x42)
                            {
                                bitmap.SetPixel(Xpixel, Ypixel, System.Drawing.Color.Black);
                            }
                            else bitmap.SetPixel(Xpixel, Ypixel, System.Drawing.Color.White);
                            ImageIndex++;
                        }
                    }
                    // Position, destination and mode come from the stored params; the bitmap is
                    // disposed after the send.
                    Sig.LCDSendGraphic(LcdWriteImageStreamParamsTemp.Dest, LcdWriteImageStreamParamsTemp.Mode, LcdWriteImageStreamParamsTemp.Xp, LcdWriteImageStreamParamsTemp.Yp, bitmap);
                    bitmap.Dispose();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }

        /// <summary>
        /// Shared by LcdSendCmdStringParams and LcdSendCmdDataParams; holds the expected reply
        /// count and timeout that the next send call uses.
        /// </summary>
        private static SendCmdStrString SendCmdStrStringParamsTemp;
        public void LcdSendCmdStringParams(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    SendCmdStrStringParamsTemp = new SendCmdStrString(value);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// The body text is sent as-is together with the stored reply count and timeout; the
        /// device's reply comes back through the ref string, which starts empty.
        /// </summary>
        public string LcdSendCmdString(Stream data)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    string CmdStr;
                    string results = "";

                    CmdStr = ReadStreamToString(data);
                    Sig.LCDSendCmdString(CmdStr, SendCmdStrStringParamsTemp.ReturnCount, ref results, SendCmdStrStringParamsTemp.TimeOut);
                    return results;
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void LcdSendCmdDataParams(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    SendCmdStrStringParamsTemp = new SendCmdStrString(value);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Raw body bytes are turned into uppercase hex text first, so bytes 0x1F 0xA0 go out as
        /// "1FA0", then sent exactly like LcdSendCmdString.
        /// </summary>
        public string LcdSendCmdData(Stream data)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    byte[] UTFBytes = ReadStreamToBytes(data);
                    string CmdStr = ToHexString(UTFBytes);
                    string results = "";
                    Sig.LCDSendCmdString(CmdStr, SendCmdStrStringParamsTemp.ReturnCount, ref results, SendCmdStrStringParamsTemp.TimeOut);
                    return results;
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void LcdClear()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    Sig.LCDClear();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Convert.ToInt16 rejects text outside the short range, and that failure is swallowed,
        /// leaving the depth unchanged.
        /// </summary>
        public void LcdSetPixelDepth(string str)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    try
                    {
                        Sig.LCDSetPixelDepth(Convert.ToInt16(str));
                    }
                    catch { }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// The device returns a uint that is cast to int; Reset unpacks the same value as width in
        /// the low 16 bits and height in the high 16 bits.
        /// </summary>
        public int LcdGetLcdSize()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return (int)Sig.LCDGetLCDSize();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }

        public void SetLcdCompressionMode(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    try
                    {
                        Sig.LCDSetCompressionMode(ConvertToBool(value));
                    }
                    catch { }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public int GetLcdCompressionMode()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return BoolToInt(Sig.LCDGetCompressionMode());
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void SetLcdZCompressionMode(string value)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    try
                    {
                        Sig.LCDSetZCompressionMode(ConvertToBool(value));
                    }
                    catch { }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public int GetLcdZCompressionMode()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return BoolToInt(Sig.LCDGetZCompressionMode());
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Maps one ASCII hex digit byte to 0 to 15: '0' to '9' become 0 to 9, 'A' to 'F' become 10
        /// to 15, and every other byte goes through the lowercase formula, so 'c' gives 12.
        /// </summary>
        private byte ToNib(byte Nib)
        {
            if (Nib >= '0' && Nib <= '9')
            {
                return (byte)(Nib - '0');
            }
            else if (Nib >= 'A' && Nib <= 'F')
            {
                return (byte)(Nib - 'A' + 0xA);
            }
            else
            {
                return (byte)(Nib - 'a' + 0xA);
            }

        }

        /// <summary>
        /// Joins two hex digit bytes, upper digit first: '3' and 'c' give 0x3C, which is 60.
        /// </summary>
        private byte ToByte(byte UNib, byte LNib)
        {
            return (byte)((ToNib(UNib) << 4) | ToNib(LNib));
        }
        /// <summary>
        /// Passes the guard, then takes and releases the lock without touching device state.
        /// </summary>
        public void Reload()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }

        }
        /// <summary>
        /// Sets the flag so other guarded calls fault instead of blocking, then under the lock
        /// opens the tablet and, if the LCD reports a size, restores a full-screen LCD and
        /// signature window, clears hot spots and sets capture mode 1, before clearing and closing
        /// the tablet. Every exception is swallowed.
        /// </summary>
        public void Reset()
        {
            if (!RESET_CALLED)
            {
                try
                {
                    RESET_CALLED = true;
                    if (Sig != null)
                    {
                        lock (_SYNC_LOCK)
                        {
                            Sig.SetTabletState(1);
                            // The LCD steps run only if the tablet reports a non-zero state after
                            // being set to 1.
                            if (Sig.GetTabletState() != 0)
                            {

                                // Packed size with width in the low 16 bits and height in the high
                                // 16 bits; for example 0x00400140 gives width 0x140 = 320 and
                                // height 0x40 = 64. A size of 0 skips all the LCD steps.
                                uint resolution = Sig.LCDGetLCDSize();
                                if (resolution != 0)
                                {
                                    int width = (int)resolution & 0x0000ffff;
                                    int height = ((int)resolution >> 16) & 0x0000ffff;

                                    // Refreshes the whole screen with mode 0, then makes the LCD
                                    // window and the signature window cover the full width and
                                    // height.
                                    Sig.LCDRefresh(0, 0, 0, width, height);
                                    Sig.LCDSetWindow(0, 0, width, height);
                                    Sig.SetSigWindow(1, 0, 0, (short)width, (short)height);
                                    Sig.KeyPadClearHotSpotList();
                                    Sig.SetLCDCaptureMode(1);
                                }
                            }
                            // Runs whenever the earlier steps didn't throw, including when the LCD
                            // size was 0 or the state check failed.
                            Sig.ClearTablet();
                            Sig.SetTabletState(0);
                        }
                    }
                }
                catch
                {
                    //do nothing; am just trying to make sure no unhandled errors
                }
                finally
                {
                    // Runs on every path, so a failed reset still lets guarded calls through
                    // afterwards.
                    RESET_CALLED = false;
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Finds the service certificate through four fallbacks in turn: the one a live HTTPS
        /// request to the local endpoint presents, the one bound to the service port, the best
        /// subject match in the machine store, then a common-name-only match. It returns the days
        /// until that certificate expires, -900 when none is found and -999 on any exception.
        /// </summary>
        public int GetDaysUntilCertificateExpires()
        {
            try
            {
                X509Certificate2 Certificate = GetCertificateFromRequest();
                if (Certificate == null)
                {
                    Certificate = GetCertificateByIPPORT();
                    if (Certificate == null)
                    {
                        Certificate = GetCertificateBySubjectName("tablet.signing-host.example", "US", "California", "Topaz Systems, Inc.", "MOORPARK");
                        if (Certificate == null)
                        {

                           Certificate = GetCertificateByCommonName("tablet.signing-host.example");
                            if (Certificate == null)
                            {
                                return -900;
                            }
                        }
                    }
                }

                // GetExpirationDateString gives the expiry as local-time text, which
                // Convert.ToDateTime parses back using the current culture.
                var ExpirationDate = Convert.ToDateTime(Certificate.GetExpirationDateString());

                // Subtracts whole dates, so time of day doesn't matter: expiry tomorrow gives 1,
                // today 0, yesterday -1.
                return (int)((ExpirationDate.Date - DateTime.Now.Date).TotalDays);


            }
            catch (Exception)
            {
                return -999;
            }
        }
        /// <summary>
        /// Makes a real HTTPS request to the local service and reads the certificate the server
        /// presented from the request's ServicePoint; any failure in the request gives null.
        /// </summary>
        private static X509Certificate2 GetCertificateFromRequest()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("https://tablet.signing-host.example:47290/SigWeb");

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // The response body isn't needed, only the certificate from the handshake, so the
                // response is closed at once.
                response.Close();

                // Wraps the presented certificate as an X509Certificate2 so the caller can read
                // its expiry.
                return new X509Certificate2(request.ServicePoint.Certificate);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Queries the SSL certificate binding configuration for IPAddress.Any on the service port
        /// and looks up the bound thumbprint in the machine store. An empty query result makes the
        /// [0] index throw, and the catch turns that into null.
        /// </summary>
        private static X509Certificate2 GetCertificateByIPPORT()
        {
            try
            {
                SslCertBinding.Net.ICertificateBindingConfiguration sslCertificateBinding = new SslCertBinding.Net.CertificateBindingConfiguration();
                System.Net.IPEndPoint iep = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 47290);
                SslCertBinding.Net.CertificateBinding targetBinding = sslCertificateBinding.Query(iep)[0];
                if (targetBinding != null)
                   return GetCertificateByThumbprint(targetBinding.Thumbprint);

            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Searches the LocalMachine My store by thumbprint and returns the first match or null;
        /// validOnly is false, so expired or untrusted certificates are still returned.
        /// </summary>
        private static X509Certificate2 GetCertificateByThumbprint(string thumbprint)
        {
            try
            {
                X509Certificate2Collection EnumCertificates;
                using (X509Store TempStore = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                {
                    // IncludeArchived also lists archived certificates; no write access is
                    // requested, so the store opens read-only.
                    TempStore.Open(OpenFlags.IncludeArchived);
                    EnumCertificates = TempStore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                    TempStore.Close();
                    if (EnumCertificates.Count > 0) return EnumCertificates[0];
                    else return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Each part is a substring test against the whole Subject text, so a part may match
        /// anywhere in it. Among matching certificates the one expiring latest wins: with matches
        /// at 10 and 300 days the 300-day one is returned.
        /// </summary>
        private static X509Certificate2 GetCertificateBySubjectName(string CN, string C, string S, string O, string L)
        {
            try
            {
                X509Certificate2 GoodCert = null;
                // Starting at int.MinValue makes the first match always win, even if it has
                // already expired.
                int DaysTemp = int.MinValue;
                using (X509Store TempStore = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                {
                    TempStore.Open(OpenFlags.IncludeArchived);
                    foreach (X509Certificate2 c in TempStore.Certificates)
                    {
                        if (c.Subject.Contains(CN) && c.Subject.Contains(C) && c.Subject.Contains(S) && c.Subject.Contains(O) && c.Subject.Contains(L))
                        {
                            var ExpirationDate = Convert.ToDateTime(c.GetExpirationDateString());
                            if (DaysTemp < (int)((ExpirationDate.Date - DateTime.Now.Date).TotalDays))
                            {
                                DaysTemp = (int)((ExpirationDate.Date - DateTime.Now.Date).TotalDays);
                                GoodCert = c;
                            }
                        }
                    }
                    TempStore.Close();
                }
                if (GoodCert != null) return GoodCert;

            }
            catch (Exception)
            {
                return null;
            }
            return null;

        }
        /// <summary>
        /// Same latest-expiry selection as GetCertificateBySubjectName, but only the common name
        /// has to appear in the Subject.
        /// </summary>
        private static X509Certificate2 GetCertificateByCommonName(string CN)
        {
            try
            {
                X509Certificate2 GoodCert = null;
                int DaysTemp = int.MinValue;
                using (X509Store TempStore = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                {
                    TempStore.Open(OpenFlags.IncludeArchived);
                    foreach (X509Certificate2 c in TempStore.Certificates)
                    {
                        if (c.Subject.Contains(CN))
                        {
                            var ExpirationDate = Convert.ToDateTime(c.GetExpirationDateString());
                            if (DaysTemp < (int)((ExpirationDate.Date - DateTime.Now.Date).TotalDays))
                            {
                                DaysTemp = (int)((ExpirationDate.Date - DateTime.Now.Date).TotalDays);
                                GoodCert = c;
                            }
                        }
                    }
                    TempStore.Close();
                }
                if (GoodCert != null) return GoodCert;

            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Reports this host assembly's version, unlike Version, which returns the device object's
        /// version string.
        /// </summary>
        public string GetSigWebVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        /// <summary>
        /// Text that fails to parse is swallowed. Reset uses this same device call with states 1
        /// and then 0.
        /// </summary>
        public void SetTabletState(string state)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    try
                    {
                        Sig.SetTabletState(Convert.ToInt32(state));
                    }
                    catch { }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public int GetTabletState()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return Sig.GetTabletState();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Takes only SigStrLock, so it isn't serialized with the _SYNC_LOCK calls, and it has no
        /// reset guard.
        /// </summary>
        public int GetTotalPoints()
        {
            lock(SigStrLock)
            {
                return Sig.NumberOfTabletPoints();
            }
        }
        /// <summary>
        /// Reads until Read returns 0, in chunks of up to 10000 bytes, decoding with the default
        /// encoding; an empty body returns "". One Decoder is reused for all chunks, so a
        /// multi-byte character split between two reads is carried into the next chunk rather than
        /// broken.
        /// </summary>
        public string ReadStreamToString(Stream Strm)
        {
            byte[] TransferBytes = new byte[10000];

            int BytesRead;
            var SigStr = "";
            Decoder CharDecoder = Encoding.Default.GetDecoder();
            while ((BytesRead = Strm.Read(TransferBytes, 0, TransferBytes.Length)) > 0)
            {
                // Copies the chunk into an array of exactly BytesRead bytes before decoding.
                byte[] WorkBytes = new byte[BytesRead];
                for (int ByteCount = 0; ByteCount < BytesRead; ByteCount++)
                {
                    WorkBytes[ByteCount] = TransferBytes[ByteCount];
                }
                char[] WorkChars = new char[CharDecoder.GetCharCount(WorkBytes, 0, BytesRead)];
                CharDecoder.GetChars(WorkBytes, 0, BytesRead, WorkChars, 0);
                SigStr += new string(WorkChars);
            }

            return SigStr;
        }
        /// <summary>
        /// Same chunked decode as ReadStreamToString, but with UTF-8 instead of the default
        /// encoding.
        /// </summary>
        public string ReadStreamToUTF8String(Stream Strm)
        {
            byte[] TransferBytes = new byte[10000];

            int BytesRead;
            var SigStr = "";
            Decoder CharDecoder = Encoding.UTF8.GetDecoder();
            while ((BytesRead = Strm.Read(TransferBytes, 0, TransferBytes.Length)) > 0)
            {
                byte[] WorkBytes = new byte[BytesRead];
                for (int ByteCount = 0; ByteCount < BytesRead; ByteCount++)
                {
                    WorkBytes[ByteCount] = TransferBytes[ByteCount];
                }
                char[] WorkChars = new char[CharDecoder.GetCharCount(WorkBytes, 0, BytesRead)];
                CharDecoder.GetChars(WorkBytes, 0, BytesRead, WorkChars, 0);
                SigStr += new string(WorkChars);
            }

            return SigStr;
        }
        /// <summary>
        /// Collects the whole body as bytes, returning an empty array for an empty body.
        /// </summary>
        public byte[] ReadStreamToBytes(Stream Strm)
        {
            byte[] TransferBytes = new byte[10000];

            var StreamsBytes = new byte[] { };
            byte[] TempBytes;
            int BytesRead, Index = 0;

            while ((BytesRead = Strm.Read(TransferBytes, 0, TransferBytes.Length)) > 0)
            {
                TempBytes = StreamsBytes;
                // Each chunk reallocates the result at Index + BytesRead and copies the old bytes,
                // then the new ones; reads of 10000 and then 500 bytes end with a 10500-byte array
                // and Index at 10500.
                StreamsBytes = new byte[Index + BytesRead];
                var TempLoc = 0;
                for (TempLoc = 0; TempLoc < Index; TempLoc++)
                {
                    StreamsBytes[TempLoc] = TempBytes[TempLoc];
                }
                for (TempLoc = 0; TempLoc < BytesRead; TempLoc++)
                {
                    StreamsBytes[TempLoc + Index] = TransferBytes[TempLoc];
                }
                Index += BytesRead;
            }

            return StreamsBytes;
        }
        /// <summary>
        /// Decodes the body with the default encoding and loads it as the signature, holding both
        /// locks so it can't interleave with AutoKey or encryption changes.
        /// </summary>
        public void SetSigString(Stream SigStrm)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    lock (SigStrLock)
                    {
                        string sigStr = ReadStreamToString(SigStrm);
                        Sig.SetSigString(sigStr);
                    }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Sets the reply's content type to text/plain for this response before returning the
        /// signature string.
        /// </summary>
        public string GetSigString()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
                    return Sig.GetSigString();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Sets the LCD capture mode; text that fails to parse is swallowed. Reset sets this mode
        /// to 1.
        /// </summary>
        public void SetCaptureMode(string mode)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    try
                    {
                        Sig.SetLCDCaptureMode(Convert.ToInt32(mode));
                    }
                    catch { }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }

        }
        /// <summary>
        /// Unguarded and unlocked, unlike SetCaptureMode.
        /// </summary>
        public int GetCaptureMode()
        {
            return Sig.GetLCDCaptureMode();
        }
        /// <summary>
        /// Sets the signature compression mode; text that fails to parse is swallowed and the
        /// previous mode stays.
        /// </summary>
        public void SetCompressionMode(string mode)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    try
                    {
                        Sig.SetSigCompressionMode(Convert.ToInt32(mode));
                    }
                    catch { }
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }

        }
        public int GetCompressionMode()
        {

            return Sig.GetSigCompressionMode();
        }
        /// <summary>
        /// Justify setters use the unguarded parse-or-ignore pattern.
        /// </summary>
        public void SetJustifyX(string pos)
        {
            try
            {
                Sig.SetJustifyX(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetJustifyX()
        {

            return Sig.GetJustifyX();
        }
        public void SetJustifyY(string pos)
        {
            try
            {
                Sig.SetJustifyY(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetJustifyY()
        {

            return Sig.GetJustifyY();
        }
        public void SetJustifyMode(string mode)
        {
            try
            {
                Sig.SetJustifyMode(Convert.ToInt32(mode));
            }
            catch { }
        }
        public int GetJustifyMode()
        {
            return Sig.GetJustifyMode();
        }
        public void SetAntiAliasSpotSize(string value)
        {
            float SetVal = 0;
            try
            {
                SetVal = (float)Convert.ToDouble(value);
            }
            catch
            {
                return;
            }
            Sig.SetAntiAliasSpotSize(SetVal);
        }
        /// <summary>
        /// The float is formatted with the current culture too, matching how the setter parses it.
        /// </summary>
        public string AntiAliasSpotSize()
        {
            return Sig.GetAntiAliasSpotSize().ToString();
        }
        public void SetAntiAliasLineScale(string value)
        {
            float SetVal = 0;
            try
            {
                SetVal = (float)Convert.ToDouble(value);
            }
            catch
            {
                return;
            }
            Sig.SetAntiAliasLineScale(SetVal);
        }
        public string AntiAliasLineScale()
        {
            return Sig.GetAntiAliasLineScale().ToString();
        }
        /// <summary>
        /// The body is decoded with the default encoding and passed as the time stamp text, with no
        /// guard or lock.
        /// </summary>
        public void SetTimeStamp(Stream SigStrm)
        {
            var SigStr = ReadStreamToString(SigStrm);
            Sig.SetTimeStamp(SigStr);
        }
        public string TimeStamp()
        {
            return Sig.GetTimeStamp();
        }
        public void SetAnnotate(Stream SigStrm)
        {
            var SigStr = ReadStreamToString(SigStrm);
            Sig.SetAnnotate(SigStr);
        }
        public string Annotate()
        {
            return Sig.GetAnnotate().ToString();
        }
        /// <summary>
        /// Returns -1 for unparsable input and 0 for an index at or past the stroke count;
        /// otherwise returns the device's count. With 3 strokes, "3" gives 0 and "2" gives the
        /// points in the last stroke.
        /// </summary>
        public int NumberOfPointsInStroke(string stroke)
        {
            int strokeIndex;
            try
            {
                strokeIndex = Convert.ToInt32(stroke);
            }
            catch { return -1; }

            if (strokeIndex < Sig.GetNumberOfStrokes())
            {
                return Sig.GetNumPointsForStroke(strokeIndex);
            }
            return 0;
        }
        public int NumberOfStrokes()
        {
            return Sig.GetNumberOfStrokes();
        }
        /// <summary>
        /// Returns -1 if either index fails to parse; the indexes go to the device without a range
        /// check here.
        /// </summary>
        public int PointXValue(string stroke, string point)
        {
            int strokeIndex, pointIndex;
            try
            {
                strokeIndex = Convert.ToInt32(stroke);
                pointIndex = Convert.ToInt32(point);
            }
            catch { return -1; }

            return Sig.GetPointXValue(strokeIndex, pointIndex);
        }
        public int PointYValue(string stroke, string point)
        {
            int strokeIndex, pointIndex;
            try
            {
                strokeIndex = Convert.ToInt32(stroke);
                pointIndex = Convert.ToInt32(point);
            }
            catch { return -1; }

            return Sig.GetPointYValue(strokeIndex, pointIndex);
        }
        public void SetAntiAliasEnable(string value)
        {
            Sig.SetAntiAliasEnable(ConvertToBool(value));
        }
        public int GetAntiAliasEnable()
        {
            return BoolToInt(Sig.GetAntiAliasEnable());
        }
        public void SetUseAmbientColors(string value)
        {
            Sig.SetUseAmbientColors(ConvertToBool(value));
        }
        public string KeyReceiptAscii()
        {
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
            return Sig.GetKeyReceiptAscii();
        }
        public string SigReceiptAscii()
        {
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
            return Sig.GetSigReceiptAscii();
        }

        /// <summary>
        /// Clears the captured data and sets encryption mode 0 together under SigStrLock, with no
        /// reset guard.
        /// </summary>
        public void ClearSignature()
        {
            lock (SigStrLock)
            {
                Sig.ClearTablet();
                Sig.SetEncryptionMode(0);
            }
        }

        /// <summary>
        /// SigWinString parses the coordinate mode followed by position and size.
        /// </summary>
        public void SetSigWindow(string str)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    SigWinString Win = new SigWinString(str);
                    Sig.SetSigWindow(Win.Coord, Win.Xp, Win.Yp, Win.Xs, Win.Ys);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Text that fails to parse falls back to 0 and the device is still called, unlike the
        /// setters that return early.
        /// </summary>
        public void ClearSigWindow(string inside)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    short inVal = 0;
                    try
                    {
                        inVal = Convert.ToInt16(inside);
                    }
                    catch { }
                    SigRESTHost.Sig.ClearSigWindow(inVal);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void ResetParameters()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    Sig.ResetParameters();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Fixed text, usable as a liveness check; it doesn't touch the device.
        /// </summary>
        public string GetStatus()
        {
            return "Topaz REST interface up and running.  Please see /TopazRESTDocs for more";
        }
        public string GetRESTDocs()
        {
            return DocumentationString;
        }
        /// <summary>
        /// Writes the embedded policy text into a MemoryStream and returns it as an XML reply.
        /// </summary>
        public Stream GetAccessPolicy()
        {
            var strResult = Resources.ClientAccessPolicy;
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/xml";

            MemoryStream Ms = new MemoryStream();
            // The StreamWriter is only flushed, not disposed, since disposing it would also close
            // the MemoryStream being returned.
            StreamWriter W = new StreamWriter(Ms);

            W.Write(strResult);
            W.Flush();
            // Rewinds so WCF streams the reply from the first byte rather than from the end.
            Ms.Position = 0;
            return Ms;
        }
        /// <summary>
        /// Names are matched with a case-sensitive String.Compare. A name that matches nothing, or
        /// SigWebTest.js, returns an empty stream with no content type set.
        /// </summary>
        public Stream GetScript(string name)
        {
            var strResult = "";

            if (String.Compare(name, "SigWeb.js") == 0)
            {
                strResult = Resources.IDScriptSource;
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/javascript";
            }
            if (String.Compare(name, "SigWebSecure.js") == 0)
            {
                strResult = Resources.SigWebSecure;
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/javascript";
            }
            else if (String.Compare(name, "SigWebREST.txt") == 0)
            {
                strResult = Resources.TopazREST;
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
            }
            else if (String.Compare(name, "SigWebTest.js") == 0)
            {

            }

            // StreamWriter's default encoding is UTF-8, so the resource text goes out as UTF-8.
            MemoryStream Ms = new MemoryStream();
            StreamWriter W = new StreamWriter(Ms);

            W.Write(strResult);
            W.Flush();
            Ms.Position = 0;
            return Ms;
        }
        /// <summary>
        /// Field "1" always renders the signature image. Any other value renders the display image
        /// only when the point count has changed since the last display render, and otherwise
        /// returns null, so polling clients get an image only after new ink.
        /// </summary>
        public Stream GetSigImage(string field)
        {
            // The count is read before the busy check and is used only on the display path.
            var CurrentPointCount = SigRESTHost.Sig.NumberOfTabletPoints();
            if (GettingImage)
            {
                return null;
            }
            GettingImage = true;
            System.Drawing.Image Ig;
            if (field == "1")
            {
                Ig = Sig.GetSigImage();
            }
            else
            {
                if (CurrentPointCount != NumPointsLast)
                {
                    Ig = Sig.GetDisplayImage();
                    // Recorded only when a display image is produced, so the next call with the
                    // same count returns null.
                    NumPointsLast = CurrentPointCount;
                }
                else
                {
                    GettingImage = false;
                    return null;
                }
            }
            MemoryStream Ms = new MemoryStream();

            // Encoded as PNG; the image is disposed once saved, while the MemoryStream stays open
            // for WCF to send.
            Ig.Save(Ms, ImageFormat.Png);
            Ms.Position = 0;
            WebOperationContext.Current.OutgoingResponse.ContentType = "image/png";
            GettingImage = false;
            Ig.Dispose();
            return Ms;
        }
        /// <summary>
        /// Always renders the signature image as JPEG and returns it as Base64 text instead of a
        /// binary stream, with none of GetSigImage's throttling.
        /// </summary>
        public string GetSigLiveImage()
        {
            var Ig = Sig.GetSigImage();
            MemoryStream Ms = new MemoryStream();

            Ig.Save(Ms, ImageFormat.Jpeg);
            return Convert.ToBase64String(Ms.ToArray());
        }
        /// <summary>
        /// Sets the reply to text/plain before returning the device version string.
        /// </summary>
        public string Version()
        {
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
            return Sig.GetVersionString();
        }
        public void SetSaveSigInfo(string value)
        {
            Sig.SetSaveSigInfo(ConvertToBool(value));
        }
        public int GetSaveSigInfo()
        {
            return BoolToInt(Sig.GetSaveSigInfo());
        }
        /// <summary>
        /// Any non-zero integer is true, while "0" and unparsable text are false: "5" gives true,
        /// "x" gives false.
        /// </summary>
        private bool ConvertToBool(string value)
        {
            int conVal = 0;
            try
            {
                conVal = Convert.ToInt32(value);
            }
            catch { }
            return (conVal != 0);
        }
        private int BoolToInt(bool Value)
        {
            if (Value) return 1;
            return 0;
        }
        public void SetPressureData(string value)
        {
            Sig.SetSavePressureData(ConvertToBool(value));
        }
        public int GetPressureData()
        {
            return BoolToInt(Sig.GetSavePressureData());
        }
        public void SetTimeData(string value)
        {
            Sig.SetSaveTimeData(ConvertToBool(value));
        }
        public int GetTimeData()
        {
            return BoolToInt(Sig.GetSaveTimeData());
        }
        /// <summary>
        /// Two uppercase hex characters per byte, high nibble first; bytes 0x0A 0xFF give "0AFF",
        /// and an empty array gives "".
        /// </summary>
        private String ToHexString(byte[] Data)
        {
            int i;
            byte b;
            String Ret = String.Empty;
            for (i = 0; i < Data.Length; i++)
            {
                b = Data[i];
                Ret += ToAsciiHex((b >> 4) & 0xf);
                Ret += ToAsciiHex((b >> 0) & 0xf);
            }
            return Ret;
        }
        /// <summary>
        /// 0 to 9 map to '0' to '9' and 10 to 15 to 'A' to 'F', so 11 gives 'B'; ToHexString masks
        /// with 0xf, so inputs stay within 0 to 15.
        /// </summary>
        private char ToAsciiHex(int V)
        {
            char Ch;
            if (V < 10)
            {
                Ch = '0';
                Ch += (char)V;
            }
            else
            {
                Ch = 'A';
                Ch += (char)(V - 10);
            }
            return Ch;
        }
        /// <summary>
        /// The tablet configuration setters below follow the same pattern: no guard or lock, and
        /// text that fails to parse leaves the value unchanged.
        /// </summary>
        public void SetTabletLogicalXSize(string pos)
        {
            try
            {
                Sig.SetTabletLogicalXSize(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletLogicalXSize()
        {
            return Sig.GetTabletLogicalXSize();
        }
        public void SetTabletLogicalYSize(string pos)
        {
            try
            {
                Sig.SetTabletLogicalYSize(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletLogicalYSize()
        {
            return Sig.GetTabletLogicalYSize();
        }
        public void SetTabletXStart(string pos)
        {
            try
            {
                Sig.SetTabletXStart(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletXStart()
        {
            return Sig.GetTabletXStart();
        }
        public void SetTabletYStart(string pos)
        {
            try
            {
                Sig.SetTabletYStart(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletYStart()
        {
            return Sig.GetTabletYStart();
        }
        public void SetTabletXStop(string pos)
        {
            try
            {
                Sig.SetTabletXStop(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletXStop()
        {
            return Sig.GetTabletXStop();
        }
        public void SetTabletYStop(string pos)
        {
            try
            {
                Sig.SetTabletYStop(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletYStop()
        {
            return Sig.GetTabletYStop();
        }
        public void SetTabletFilterPoints(string pos)
        {
            try
            {
                Sig.SetTabletFilterPoints(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletFilterPoints()
        {
            return Sig.GetTabletFilterPoints();
        }
        public void SetTabletTimingAdvance(string pos)
        {
            try
            {
                Sig.SetTabletTimingAdvance(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletTimingAdvance()
        {
            return Sig.GetTabletTimingAdvance();
        }
        public void SetTabletComPort(string pos)
        {
            try
            {
                Sig.SetTabletComPort(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletComPort()
        {
            return Sig.GetTabletComPort();
        }
        public void SetTabletBaudRate(string pos)
        {
            try
            {
                Sig.SetTabletBaudRate(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletBaudRate()
        {
            return Sig.GetTabletBaudRate();
        }
        public void SetTabletRotation(string pos)
        {
            try
            {
                Sig.SetTabletRotation(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletRotation()
        {
            return Sig.GetTabletRotation();
        }
        public void SetTabletType(string pos)
        {
            try
            {
                Sig.SetTabletType(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletType()
        {
            return Sig.GetTabletType();
        }
        public void SetServerTabletType(string pos)
        {
            try
            {
                Sig.SetServerTabletType(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetServerTabletType()
        {
            return Sig.GetServerTabletType();
        }
        public void SetTabletComTest(string pos)
        {
            try
            {
                Sig.SetTabletComTest(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletComTest()
        {
            return Sig.GetTabletComTest();
        }
        public void SetTabletResolution(string pos)
        {
            try
            {
                Sig.SetTabletResolution(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetTabletResolution()
        {
            return Sig.GetTabletResolution();
        }
        /// <summary>
        /// Unguarded; the device's connected answer is returned as 1 or 0.
        /// </summary>
        public int TabletConnectQuery()
        {

            return BoolToInt(Sig.TabletConnectQuery());
        }
        public int TabletModelNumber()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    return Sig.TabletModelNumber();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Takes the lock before testing the flag, unlike the other guarded calls, so during a
        /// reset it waits for the reset's lock to be released before checking.
        /// </summary>
        public int TabletSerialNumber()
        {
            lock (_SYNC_LOCK)
            {
                if (!RESET_CALLED)
                {
                    return Sig.TabletSerialNumber();
                }
                else
                {
                    throw new FaultException<string>("RESETTING");
                }
            }
        }
        public void SetTabletPortPath(string pos)
        {
            Sig.SetTabletPortPath(pos);
        }

        public void SetTabletLocalIniFilePath(string pos)
        {
            Sig.SetTabletLocalIniFilePath(pos);
        }
        public void SetTabletModel(string pos)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    Sig.SetTabletModel(pos);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void SetSerialPortCloseDelay(string pos)
        {
            try
            {
                Sig.SetSerialPortCloseDelay(Convert.ToInt32(pos));
            }
            catch { }
        }
        public int GetSerialPortCloseDelay()
        {
            return Sig.GetSerialPortCloseDelay();
        }
        /// <summary>
        /// The argument is ignored; this only enables tablet encryption, the same as
        /// EnableTabletEncryption.
        /// </summary>
        public void SetTabletEncryptionMode(string pos)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    Sig.EnableTabletEncryption();
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public void SetMaxLogFileSize(string pos)
        {
            try
            {
                Sig.SetMaxLogFileSize(Convert.ToInt32(pos));
            }
            catch { }
        }
        public string GetSigSockServerPath()
        {
            return Sig.GetSigSockServerPath();
        }
        public string GetSigSockClientName()
        {
            return Sig.GetSigSockClientName();
        }
        public int GetSigSockPortNumber()
        {
            return Sig.GetSigSockPortNumber();
        }
        public void SetSigSockServerPath(string pos)
        {
            Sig.SetSigSockServerPath(pos);
        }
        public void SetSigSockClientName(string pos)
        {
            Sig.SetSigSockClientName(pos);
        }
        public void SetPortNumber(string pos)
        {
            try
            {
                Sig.SetPortNumber(Convert.ToInt32(pos));
            }
            catch { }
        }
        public void SetSigSockPortNumber(string pos)
        {
            try
            {
                Sig.SetSigSockPortNumber(Convert.ToInt32(pos));
            }
            catch { }
        }
        /// <summary>
        /// Same device call as Version, but without setting the text/plain content type.
        /// </summary>
        public string GetFirmwareRevision()
        {
            return Sig.GetVersionString();
        }
        /// <summary>
        /// ConvertToBool maps the argument to the flag passed to OpenTablet, so "1" gives true and
        /// "0" or unparsable text gives false; any exception from opening is swallowed.
        /// </summary>
        public void OpenTablet(string raw)
        {
            try
            {
                Sig.OpenTablet(ConvertToBool(raw));
            }
            catch { }
        }
        public void CloseTablet()
        {
            Sig.CloseTablet();
        }
        /// <summary>
        /// Decodes the body as hex text, two characters per byte, and passes the bytes to the
        /// device.
        /// </summary>
        public void SetTabletData(Stream data)
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    string CmdStr;
                    CmdStr = ReadStreamToString(data);
                    byte[] CmdBytes;
                    int Len, Index = 0, i;
                    Len = CmdStr.Length;
                    CmdBytes = new byte[Len / 2];
                    // The loop needs both characters of a pair, so an odd trailing character is
                    // dropped: "1fA" gives one byte, 0x1F.
                    for (i = 0; i + 1 < Len; i += 2)
                    {
                        CmdBytes[Index++] = (byte)((FromAsciiHex(CmdStr[i]) << 4) | FromAsciiHex(CmdStr[i + 1]));
                    }
                    Sig.PutTabletData(CmdBytes);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        /// <summary>
        /// Drains the device's circular buffer: the count is read once and that many bytes are
        /// pulled, then returned as uppercase hex text. It takes SigStrLock rather than _SYNC_LOCK.
        /// </summary>
        public string GetTabletData()
        {
            if (!RESET_CALLED)
            {
                lock (SigStrLock)
                {
                    int Len, i;
                    Len = Sig.BytesInCircularBuffer();
                    byte[] CmdBytes = new byte[Len];
                    for (i = 0; i < Len; i++)
                    {
                        CmdBytes[i] = Sig.GetFromCircularBuffer();
                    }
                    WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
                    return ToHexString(CmdBytes);
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }
        public int TabletDataBytes()
        {
            if (!RESET_CALLED)
            {
                lock (_SYNC_LOCK)
                {
                    // A count of zero or below is reported as 0, so the reply is never negative.
                    int size = Sig.BytesInCircularBuffer();
                    if (size > 0)
                        return size;
                    return 0;
                }
            }
            else
            {
                throw new FaultException<string>("RESETTING");
            }
        }

        /// <summary>
        /// Lowercase letters are upper-cased first, so 'a' to 'f' and 'A' to 'F' both give 10 to
        /// 15: 'c' becomes 'C' and then 12.
        /// </summary>
        internal int FromAsciiHex(char Ch)
        {
            char Lo;
            if ((Ch >= 'a') && (Ch <= 'z')) Lo = (char)(Ch - ('a' - 'A'));
            else Lo = Ch;
            if ((Lo >= '0') && (Lo <= '9')) return (Lo - '0');
            else return (Lo - 'A' + 10);
        }
        #endregion
    }
}
