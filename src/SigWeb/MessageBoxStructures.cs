namespace SigWeb
{
    /// <summary>
    /// Message Box Buttons
    /// </summary>
    public enum MB_BUTTON : uint
    {
        /// <summary>
        /// The values follow the Win32 MessageBox uType flags and are ORed with the other MB_ enums
        /// into one uint. Button sets fill the low nibble, so only one of MB_OK to MB_RETRYCANCEL
        /// can be combined at a time. MB_HELP is a separate bit.
        /// </summary>
        MB_OK = 0x00000000,   //The message box contains one push button: OK. This is the default.
        MB_OKCANCEL = 0x00000001,    //The message box contains two push buttons: OK and Cancel.
        MB_ABORTRETRYIGNORE = 0x00000002,    //The message box contains three push buttons: Abort, Retry, and Ignore.
        MB_YESNOCANCEL = 0x00000003,    //The message box contains three push buttons: Yes, No, and Cancel.
        MB_YESNO = 0x00000004,    //The message box contains two push buttons: Yes and No.
        MB_RETRYCANCEL = 0x00000005,    //The message box contains two push buttons: Retry and Cancel.
        MB_HELP = 0x00004000 //Adds a Help button to the message box. Choosing the Help button or pressing F1 generates a Help event.
    }

    /// <summary>
    /// Default Buttons on Message Boxes
    /// </summary>
    public enum MB_DEF_BUTTON : uint
    {
        /// <summary>
        /// The default-button flags sit in bits 8 and 9. They do not overlap the button, icon or
        /// modality bits, so they can be ORed with those.
        /// </summary>
        MB_DEFBUTTON1 = 0x00000000, //The first button is the default button.
        MB_DEFBUTTON2 = 0x00000100, //The second button is the default button.
        MB_DEFBUTTON3 = 0x00000200, //The third button is the default button.
        MB_DEFBUTTON4 = 0x00000300, //The fourth button is the default button.
    }

    /// <summary>
    /// Icons that appear in Message Boxes
    /// </summary>
    public enum MB_ICON : uint
    {
        /// <summary>
        ///  A stop-sign icon appears in the message box.
        /// </summary>
        MB_ICONHAND = 0x00000010,

        /// <summary> 
        /// A question-mark icon appears in the message box.
        /// </summary>
        MB_ICONQUESTION = 0x00000020,

        /// <summary>
        /// An exclamation-point icon appears in the message box.
        /// </summary>
        MB_ICONEXCLAMATION = 0x00000030,

        /// <summary>
        /// An icon consisting of a lowercase letter i in a circle appears in the message box.
        /// </summary>
        MB_ICONASTERISK = 0x00000040,

        /// <summary>
        /// An error-message icon appears in the message box.
        /// </summary>
        MB_ICONERROR = MB_ICONHAND,

        /// <summary>
        /// A stop-sign icon appears in the message box.
        /// </summary>
        MB_ICONSTOP = MB_ICONHAND,

        /// <summary>
        /// An exclamation-point icon appears in the message box.
        /// </summary>
        MB_ICONWARNING = MB_ICONEXCLAMATION,

        /// <summary>
        /// An icon consisting of a lowercase letter i in a circle appears in the message box.
        /// </summary>
        MB_ICONINFORMATION = MB_ICONASTERISK,
    }

    /// <summary>
    /// Modality types for message boxes
    /// </summary>
    public enum MB_MODAL : uint
    {
        /// <summary>
        /// The modality values use bits 12 and 13, and MB_APPLMODAL is zero. ORing in nothing from
        /// this enum gives application-modal behaviour.
        /// </summary>
        MB_APPLMODAL = 0x00000000, //The user must respond to the message box before continuing work in the window identified by the hWnd parameter. However, the user can move to the windows of other applications and work in those windows.
        //Depending on the hierarchy of windows in the application, the user may be able to move to other windows within the application. All child windows of the parent of the window identified by the hWnd parameter are automatically disabled, but pop - up windows are not.
        //MB_APPLMODAL is the default if neither MB_SYSTEMMODAL nor MB_TASKMODAL is specified.
        MB_SYSTEMMODAL = 0x00001000, //Same as MB_APPLMODAL except that the message box has the WS_EX_TOPMOST style.
                                      //Use system - modal message boxes to notify the user of serious, potentially damaging errors that require immediate attention(for example, running out of memory).
                                      //This flag has no effect on the user's ability to interact with windows other than those associated with hWnd.
        MB_TASKMODAL = 0x00002000 //Same as MB_APPLMODAL except that all the top - level windows belonging to the current thread are disabled if the hWnd parameter is NULL.
                                   //Use this flag when the calling application or library does not have a window handle available but still needs to prevent input to other windows in the current application without suspending other applications.
    }

    /// <summary>
    /// Message Box Special Arguments
    /// </summary>
    public enum MB_SPECIAL : uint
    {
        /// <summary>
        /// These flags live in bits 16 to 21, above all the other MB_ groups.
        /// </summary>
        MB_SETFOREGROUND = 0x00010000, //The message box becomes the foreground window.Internally, Windows calls the SetForegroundWindow function for the message box.
        /// <summary>
        /// The message box does not return until the default desktop is active, so a caller waiting
        /// on the result can block for a long time.
        /// </summary>
        MB_DEFAULT_DESKTOP_ONLY = 0x00020000, //Same as desktop of the interactive window station. For more information, see Window Stations.
                                               //If the current input desktop is not the default desktop, MessageBox does not return until the user switches to the default desktop.
        MB_SERVICE_NOTIFICATION_NT3X = 0x00040000, //Windows NT/2000 or later: Windows NT 4.0 and earlier: The caller is a service notifying the user of an event.The function 
                                                    //displays a message box on the current active desktop, even if there is no user logged on to the computer.
                                                    //Terminal Services: If the calling thread has an impersonation token, the function directs the message box to the session specified in the impersonation token.
        /// <summary>
        /// MB_TOPMOST shares 0x00040000 with MB_SERVICE_NOTIFICATION_NT3X. Enum.ToString or parsing
        /// cannot tell these two apart, and either name sets the same bit.
        /// </summary>
        MB_TOPMOST = 0x00040000, //Windows 95/98/Me: The message box is created with the WS_EX_TOPMOST window style.
        MB_RIGHT = 0x00080000, //The text is right - justified.
        MB_RTLREADING = 0x00100000, //Displays message and caption text using right - to - left reading order on Hebrew and Arabic systems.
        MB_SERVICE_NOTIFICATION = 0x00200000 //Windows 95/98/Me, Windows NT 4.0 or later: The caller is a service notifying the user of an event.The function 
                                              //displays a message box on the current active desktop, even if there is no user logged on to the computer.
                                              //Terminal Services: If the calling thread has an impersonation token, the function directs the message box to the session specified in the impersonation token.
                                              //If this flag is set, the hWnd parameter must be NULL. This is so that the message box can appear on a desktop other than the desktop corresponding to the hWnd.
                                              //For more information, see the following Remarks section.
    }

    /// <summary>
    /// Message Box Return Values
    /// </summary>
    public enum MB_RETURN
    {
        /// <summary>
        /// The negative values are not Win32 button IDs. They are results reported for the cases
        /// where no button was pressed: no logged-in users, an error, or no user response.
        /// </summary>
        IDNOLOGGEDINUSERS = -3,
        IDERR = -2,
        IDNOUSERRESPONSE = -1,
        IDOK = 1, //OK button was selected.
        IDCANCEL = 2, //Cancel button was selected.
        IDABORT = 3, //Abort button was selected.
        IDRETRY = 4, //Retry button was selected.
        IDIGNORE = 5, //Ignore button was selected.
        /// <summary>
        /// IDYES (6) and IDNO (7) are the only results the default MB_YESNO download prompt
        /// produces when the user presses a button.
        /// </summary>
        IDYES = 6, //Yes button was selected.
        IDNO = 7, //No button was selected.
        IDCLOSE = 8, //Close button was selected.
        IDHELP = 9, //Help button was selected.
        IDTRYAGAIN = 10, //Try Again button was selected.
        IDCONTINUE = 11 //Continue button was selected.
    }
}
