using System;

namespace SigRESTHost
{
    public class SigWinString
    {
        // This class is used to parse the incomming Sig Window command
        // it allows the PC based software to send the coordinates and size that it
        // wants the window to appear on the tablet.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public SigWinString(string EncStr)
        {
            // A null EncStr throws NullReferenceException here. An empty string splits into one
            // empty field, so it takes the short-list path below.
            string[] SList = EncStr.Split(Delimiters);

            // A short list leaves every field at its default of zero. Fields past the fifth are
            // ignored.
            if (SList.Length < 5)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }
            // Convert.ToInt16 throws FormatException for an empty or non-numeric field, such as
            // "1,,2,3,4", and OverflowException outside -32768..32767. The exception escapes the
            // constructor, so the caller gets no object.
            Coord = Convert.ToInt16(SList[0]);
            Xp = Convert.ToInt16(SList[1]);
            Yp = Convert.ToInt16(SList[2]);
            Xs = Convert.ToInt16(SList[3]);
            Ys = Convert.ToInt16(SList[4]);
            
        }
        public short Coord;
        public short Xp;
        public short Yp;
        public short Xs;
        public short Ys;


    }
    public class LcdWinString
    {
        // This class is used to parse the incomming LCD Window command
        // it allows the PC based software to send the coordinates and size of the
        // window on the tablet's display.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public LcdWinString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            // The LCD window takes only four fields because it has no Coord value.
            if (SList.Length < 4)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }

            Xp = Convert.ToInt16(SList[0]);
            Yp = Convert.ToInt16(SList[1]);
            Xs = Convert.ToInt16(SList[2]);
            Ys = Convert.ToInt16(SList[3]);

        }
        public short Xp;
        public short Yp;
        public short Xs;
        public short Ys;


    }
    public class LcdRefreshString
    {
        // This class is used to parse the incomming LCD Refresh command
        // it allows the PC based software to send the mode, coordinates and size of the
        // display area to refresh on the tablet.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public LcdRefreshString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            if (SList.Length < 5)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }
            // Convert.ToByte limits Mode to 0..255; "256" or "-1" throws OverflowException.
            Mode = Convert.ToByte(SList[0]);
            Xp = Convert.ToInt16(SList[1]);
            Yp = Convert.ToInt16(SList[2]);
            Xs = Convert.ToInt16(SList[3]);
            Ys = Convert.ToInt16(SList[4]);

        }
        public byte Mode;
        public short Xp;
        public short Yp;
        public short Xs;
        public short Ys;


    }
    public class LcdGraphicString
    {
        // This class is used to parse the incomming LCD Graphic command
        // it allows the PC based software to send the destination, mode, position and
        // image url of a graphic to show on the tablet.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public LcdGraphicString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            // Dest, Mode, Xp and Yp stay zero and Url stays null when fewer than five fields
            // arrive.
            if (SList.Length < 5)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }
            Dest = Convert.ToInt16(SList[0]);
            Mode = Convert.ToByte(SList[1]);
            Xp = Convert.ToInt16(SList[2]);
            Yp = Convert.ToInt16(SList[3]);
            // Split also breaks the URL, so a URL containing a comma is cut at its first comma and
            // anything after the fifth field is dropped.
            Url = SList[4];

        }
        public short Dest;
        public byte Mode;
        public short Xp;
        public short Yp;
        public string Url;


    }
    public class LcdWriteImageStreamString
    {
        // This class is used to parse the incomming LCD Write Image Stream command
        // it allows the PC based software to send the destination, mode, coordinates and
        // size of an image written to the tablet.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public LcdWriteImageStreamString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            // Six fields are needed here: Dest, Mode, Xp, Yp, Xs and Ys.
            if (SList.Length < 6)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }
            Dest = Convert.ToInt16(SList[0]);
            Mode = Convert.ToByte(SList[1]);
            Xp = Convert.ToInt16(SList[2]);
            Yp = Convert.ToInt16(SList[3]);
            Xs = Convert.ToInt16(SList[4]);
            Ys = Convert.ToInt16(SList[5]);

        }
        public short Dest;
        public byte Mode;
        public short Xp;
        public short Yp;
        public short Xs;
        public short Ys;


    }
    public class HotSpotString
    {
        // This class is used to parse the incomming Hot Spot command
        // it allows the PC based software to send the key code, coordinates and size
        // of a hot spot on the tablet.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public HotSpotString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            // Six fields are needed here: KeyCode, Coord, Xp, Yp, Xs and Ys. Fewer leaves every
            // field zero.
            if (SList.Length < 6)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }

            KeyCode = Convert.ToInt16(SList[0]);
            Coord = Convert.ToInt16(SList[1]);
            Xp = Convert.ToInt16(SList[2]);
            Yp = Convert.ToInt16(SList[3]);
            Xs = Convert.ToInt16(SList[4]);
            Ys = Convert.ToInt16(SList[5]);

        }
        public short KeyCode;
        public short Coord;
        public short Xp;
        public short Yp;
        public short Xs;
        public short Ys;


    }
    public class EncryptionModeString
    {
        // This class is used to parse the incomming Encryption Mode command
        // it allows the PC based software to send the host and tablet encryption modes.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public EncryptionModeString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            // With fewer than two fields both modes stay false.
            if (SList.Length < 2)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }

            // Convert.ToBoolean accepts only "True" or "False" in any case, with surrounding
            // spaces allowed; "1", "0" or "yes" throw FormatException. The host mode comes first
            // in the string even though TabletMode is declared first.
            HostMode = Convert.ToBoolean(SList[0]);
            TabletMode = Convert.ToBoolean(SList[1]);

        }
        public bool TabletMode;
        public bool HostMode;


    }
    public class SendCmdStrString
    {
        // This class is used to parse the incomming Send Command String command
        // it allows the PC based software to send the expected return count and timeout.
        private char[] Delimiters = { ',' }; // these are an array of the delimiter characters for split

        //this is the constructor that accepts the command line
        public SendCmdStrString(string EncStr)
        {
            string[] SList = EncStr.Split(Delimiters);

            // With fewer than two fields ReturnCount and TimeOut stay zero.
            if (SList.Length < 2)  // make sure there are enough parameters passed in
            {
                // If not just drop out and assume the defaults.
                return;
            }

            // Convert.ToInt32 accepts -2147483648..2147483647. Negative values are not rejected
            // here.
            ReturnCount = Convert.ToInt32(SList[0]);
            TimeOut = Convert.ToInt32(SList[1]);

        }
        public int ReturnCount;
        public int TimeOut;

    }
}
