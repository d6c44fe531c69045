namespace SigRESTHost
{
  using System.IO;
  using System.ServiceModel;
  using System.ServiceModel.Web;

  /// <summary>
  /// The namespace forms part of the contract's identity in WCF, so changing it changes the
  /// contract that clients and configuration must match.
  /// </summary>
  [ServiceContract(Namespace = "http://Topaz.SigWeb")]
  public interface ISigWeb
  {
    /// <summary>
    /// Every set-style route below binds its value from a URI path segment, so it always arrives as
    /// a string, URL-decoded, and has to be parsed by the implementation. Any text that must
    /// contain '/' or '?' cannot travel this way.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/Reload", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void Reload();

    [OperationContract]
    [WebInvoke(UriTemplate = "/Reset", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void Reset();

    [WebGet(UriTemplate = "/DaysUntilCertificateExpires", ResponseFormat = WebMessageFormat.Json)]
    int GetDaysUntilCertificateExpires();

    [OperationContract]
    [WebGet(UriTemplate = "/SigWebVersion", ResponseFormat = WebMessageFormat.Json)]
    string GetSigWebVersion();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletState/{state}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletState(string state);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletState", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletState();

    /// <summary>
    /// A single Stream parameter on a WebInvoke receives the raw request body unwrapped, so callers
    /// post the bytes as they are, not as a JSON object. GET /TabletData uses the same template and
    /// is told apart only by the HTTP method.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletData(Stream data);

    /// <summary>
    /// The JSON response format wraps this string as a JSON string literal, so clients must parse
    /// it as JSON rather than read the body as plain text.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TabletData", ResponseFormat = WebMessageFormat.Json)]
    string GetTabletData();

    [WebGet(UriTemplate = "/TabletDataBytes", ResponseFormat = WebMessageFormat.Json)]
    int TabletDataBytes();

    /// <summary>
    /// The signature string comes in through the raw request body, so its length is not bound by
    /// URL limits. The GET on the same template returns it as a JSON string.
    /// </summary>
    [WebInvoke(UriTemplate = "/SigString", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigString(Stream sigstring);

    [WebGet(UriTemplate = "/SigString", ResponseFormat = WebMessageFormat.Json)]
    string GetSigString();

    [WebInvoke(UriTemplate = "/CaptureMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetCaptureMode(string mode);

    [WebGet(UriTemplate = "/CaptureMode", ResponseFormat = WebMessageFormat.Json)]
    int GetCaptureMode();

    /// <summary>
    /// The key comes in through the raw request body, so it never shows up in the request URL.
    /// </summary>
    [WebInvoke(UriTemplate = "/KeyString", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetKeyString(Stream SigStrm);

    [WebGet(UriTemplate = "/KeyString", ResponseFormat = WebMessageFormat.Json)]
    string GetKeyString();

    [WebInvoke(UriTemplate = "/EncryptionMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetEncryptionMode(string mode);

    [WebGet(UriTemplate = "/EncryptionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetEncryptionMode();

    #region Capture Settings

    [WebInvoke(UriTemplate = "/ImageXSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageXSize(string size);

    [WebGet(UriTemplate = "/ImageXSize", ResponseFormat = WebMessageFormat.Json)]
    int GetImageXSize();

    [WebInvoke(UriTemplate = "/ImageYSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageYSize(string size);

    [WebGet(UriTemplate = "/ImageYSize", ResponseFormat = WebMessageFormat.Json)]
    int GetImageYSize();

    [WebInvoke(UriTemplate = "/DisplayXSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayXSize(string size);

    [WebGet(UriTemplate = "/DisplayXSize", ResponseFormat = WebMessageFormat.Json)]
    int GetDisplayXSize();

    [WebInvoke(UriTemplate = "/DisplayYSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayYSize(string size);

    [WebGet(UriTemplate = "/DisplayYSize", ResponseFormat = WebMessageFormat.Json)]
    int GetDisplayYSize();

    [WebInvoke(UriTemplate = "/ImagePenWidth/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImagePenWidth(string size);

    [WebGet(UriTemplate = "/ImagePenWidth", ResponseFormat = WebMessageFormat.Json)]
    int GetImagePenWidth();

    [WebInvoke(UriTemplate = "/DisplayPenWidth/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayPenWidth(string size);

    [WebGet(UriTemplate = "/DisplayPenWidth", ResponseFormat = WebMessageFormat.Json)]
    int GetDisplayPenWidth();

    [WebInvoke(UriTemplate = "/CompressionMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetCompressionMode(string mode);

    [WebGet(UriTemplate = "/CompressionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetCompressionMode();

    [WebInvoke(UriTemplate = "/JustifyX/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetJustifyX(string pos);

    [WebGet(UriTemplate = "/JustifyX", ResponseFormat = WebMessageFormat.Json)]
    int GetJustifyX();

    [WebInvoke(UriTemplate = "/JustifyY/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetJustifyY(string pos);

    [WebGet(UriTemplate = "/JustifyY", ResponseFormat = WebMessageFormat.Json)]
    int GetJustifyY();

    [OperationContract]
    [WebInvoke(UriTemplate = "/JustifyMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetJustifyMode(string mode);

    [OperationContract]
    [WebGet(UriTemplate = "/JustifyMode", ResponseFormat = WebMessageFormat.Json)]
    int GetJustifyMode();

    [WebInvoke(UriTemplate = "/AntiAliasSpotSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAntiAliasSpotSize(string value);

    /// <summary>
    /// The two anti-alias values are exchanged as strings rather than ints, so they may hold values
    /// that are not whole numbers. Callers must not parse them as integers.
    /// </summary>
    [WebGet(UriTemplate = "/AntiAliasSpotSize", ResponseFormat = WebMessageFormat.Json)]
    string AntiAliasSpotSize();

    [WebInvoke(UriTemplate = "/AntiAliasLineScale/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAntiAliasLineScale(string value);

    [WebGet(UriTemplate = "/AntiAliasLineScale", ResponseFormat = WebMessageFormat.Json)]
    string AntiAliasLineScale();

    /// <summary>
    /// The time-stamp text comes in through the request body, so it may contain '/' and other
    /// characters a path segment cannot carry.
    /// </summary>
    [WebInvoke(UriTemplate = "/TimeStamp", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTimeStamp(Stream Strm);

    [WebGet(UriTemplate = "/TimeStamp", ResponseFormat = WebMessageFormat.Json)]
    string TimeStamp();

    [WebInvoke(UriTemplate = "/DisplayTimeStampPosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStampPosX(string value);

    [WebGet(UriTemplate = "/DisplayTimeStampPosX", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStampPosX();

    [WebInvoke(UriTemplate = "/DisplayTimeStampPosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStampPosY(string value);

    [WebGet(UriTemplate = "/DisplayTimeStampPosY", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStampPosY();

    [WebInvoke(UriTemplate = "/DisplayTimeStampSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStampSize(string value);

    [WebGet(UriTemplate = "/DisplayTimeStampSize", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStampSize();

    /// <summary>
    /// The Display* time-stamp settings and the Image* ones below come as separate set/get pairs,
    /// so a value set for one target does not carry over to the other.
    /// </summary>
    [WebInvoke(UriTemplate = "/DisplayTimeStamp/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStamp(string value);

    [WebGet(UriTemplate = "/DisplayTimeStamp", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStamp();

    [WebInvoke(UriTemplate = "/ImageTimeStampPosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStampPosX(string value);

    [WebGet(UriTemplate = "/ImageTimeStampPosX", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStampPosX();

    [WebInvoke(UriTemplate = "/ImageTimeStampPosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStampPosY(string value);

    [WebGet(UriTemplate = "/ImageTimeStampPosY", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStampPosY();

    [WebInvoke(UriTemplate = "/ImageTimeStampSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStampSize(string value);

    [WebGet(UriTemplate = "/ImageTimeStampSize", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStampSize();

    [WebInvoke(UriTemplate = "/ImageTimeStamp/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStamp(string value);

    [WebGet(UriTemplate = "/ImageTimeStamp", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStamp();

    /// <summary>
    /// The annotation text comes in through the request body, for the same reason as the time
    /// stamp.
    /// </summary>
    [WebInvoke(UriTemplate = "/Annotate", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAnnotate(Stream Strm);

    [WebGet(UriTemplate = "/Annotate", ResponseFormat = WebMessageFormat.Json)]
    string Annotate();

    [WebInvoke(UriTemplate = "/DisplayAnnotatePosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotatePosX(string value);

    [WebGet(UriTemplate = "/DisplayAnnotatePosX", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotatePosX();

    [WebInvoke(UriTemplate = "/DisplayAnnotatePosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotatePosY(string value);

    [WebGet(UriTemplate = "/DisplayAnnotatePosY", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotatePosY();

    [WebInvoke(UriTemplate = "/DisplayAnnotateSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotateSize(string value);

    [WebGet(UriTemplate = "/DisplayAnnotateSize", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotateSize();

    [WebInvoke(UriTemplate = "/DisplayAnnotate/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotate(string value);

    [WebGet(UriTemplate = "/DisplayAnnotate", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotate();

    [WebInvoke(UriTemplate = "/ImageAnnotatePosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotatePosX(string value);

    [WebGet(UriTemplate = "/ImageAnnotatePosX", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotatePosX();

    [WebInvoke(UriTemplate = "/ImageAnnotatePosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotatePosY(string value);

    [WebGet(UriTemplate = "/ImageAnnotatePosY", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotatePosY();

    [WebInvoke(UriTemplate = "/ImageAnnotateSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotateSize(string value);

    [WebGet(UriTemplate = "/ImageAnnotateSize", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotateSize();

    [WebInvoke(UriTemplate = "/ImageAnnotate/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotate(string value);

    [WebGet(UriTemplate = "/ImageAnnotate", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotate();

    [WebInvoke(UriTemplate = "/ImageFileFormat/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageFileFormat(string value);

    [WebGet(UriTemplate = "/ImageFileFormat", ResponseFormat = WebMessageFormat.Json)]
    int ImageFileFormat();

    [WebInvoke(UriTemplate = "/SaveSigInfo/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSaveSigInfo(string value);

    [WebGet(UriTemplate = "/SaveSigInfo", ResponseFormat = WebMessageFormat.Json)]
    int GetSaveSigInfo();

    /// <summary>
    /// The route segment is SavePressureData, but the method names leave out "Save". Clients go by
    /// the template, so renaming a method does not change the URL, while editing a template does.
    /// </summary>
    [WebInvoke(UriTemplate = "/SavePressureData/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetPressureData(string value);

    [WebGet(UriTemplate = "/SavePressureData", ResponseFormat = WebMessageFormat.Json)]
    int GetPressureData();

    /// <summary>
    /// Same naming split as SavePressureData: the route is SaveTimeData.
    /// </summary>
    [WebInvoke(UriTemplate = "/SaveTimeData/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTimeData(string value);

    [WebGet(UriTemplate = "/SaveTimeData", ResponseFormat = WebMessageFormat.Json)]
    int GetTimeData();

    [WebInvoke(UriTemplate = "/AntiAliasEnable/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAntiAliasEnable(string value);

    [WebGet(UriTemplate = "/AntiAliasEnable", ResponseFormat = WebMessageFormat.Json)]
    int GetAntiAliasEnable();

    /// <summary>
    /// This setting has no matching GET route.
    /// </summary>
    [WebInvoke(UriTemplate = "/UseAmbientColors/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetUseAmbientColors(string value);

    [WebGet(UriTemplate = "/TotalPoints", ResponseFormat = WebMessageFormat.Json)]
    int GetTotalPoints();

    /// <summary>
    /// The empty-path template answers requests to the service root.
    /// </summary>
    [WebGet(UriTemplate = "/", ResponseFormat = WebMessageFormat.Json)]
    string GetStatus();

    [WebGet(UriTemplate = "/TopazRESTDocs", ResponseFormat = WebMessageFormat.Json)]
    string GetRESTDocs();

    #endregion

    #region Signature Data

    /// <summary>
    /// A Stream return value is written to the response as is. The JSON response format has no
    /// effect on it, so the implementation must set the content type itself.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigGetScript/{name}", ResponseFormat = WebMessageFormat.Json)]
    Stream GetScript(string name);

    /// <summary>
    /// Returns raw image bytes. The JSON format is not applied, so the {field} value picks what is
    /// sent and the implementation sets the content type.
    /// </summary>
    [WebGet(UriTemplate = "/SigImage/{field}", ResponseFormat = WebMessageFormat.Json)]
    Stream GetSigImage(string field);

    [WebGet(UriTemplate = "/SigLiveImage", ResponseFormat = WebMessageFormat.Json)]
    string GetSigLiveImage();

    /// <summary>
    /// Served as a raw stream so the XML reaches the client unchanged rather than wrapped in JSON.
    /// The path has to stay at the root under exactly this file name, because that is where the
    /// file is requested.
    /// </summary>
    [WebGet(UriTemplate = "/clientaccesspolicy.xml", ResponseFormat = WebMessageFormat.Json)]
    Stream GetAccessPolicy();

    [WebGet(UriTemplate = "/NumberOfPointsInStroke/{stroke}", ResponseFormat = WebMessageFormat.Json)]
    int NumberOfPointsInStroke(string stroke);

    /// <summary>
    /// Both indices arrive as path strings and must be parsed before use. How out-of-range or
    /// non-numeric values are handled is decided by the implementation, not by this contract.
    /// </summary>
    [WebGet(UriTemplate = "/PointXValue/{stroke}/{point}", ResponseFormat = WebMessageFormat.Json)]
    int PointXValue(string stroke, string point);

    [WebGet(UriTemplate = "/PointYValue/{stroke}/{point}", ResponseFormat = WebMessageFormat.Json)]
    int PointYValue(string stroke, string point);

    [WebGet(UriTemplate = "/Version", ResponseFormat = WebMessageFormat.Json)]
    string Version();

    [WebGet(UriTemplate = "/NumberOfStrokes", ResponseFormat = WebMessageFormat.Json)]
    int NumberOfStrokes();

    #endregion
    [WebGet(UriTemplate = "/KeyReceiptAscii", ResponseFormat = WebMessageFormat.Json)]
    string KeyReceiptAscii();

    [WebGet(UriTemplate = "/SigReceiptAscii", ResponseFormat = WebMessageFormat.Json)]
    string SigReceiptAscii();

    /// <summary>
    /// The window is packed into a single path segment, so its parts must be joined with a
    /// separator other than '/'.
    /// </summary>
    [WebInvoke(UriTemplate = "/SigWindow/{sigwinstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigWindow(string sigwinstring);

    /// <summary>
    /// The {raw} segment is passed through as a string. Any meaning it has is decided by the
    /// implementation.
    /// </summary>
    [WebInvoke(UriTemplate = "/OpenTablet/{raw}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void OpenTablet(string raw);

    [WebInvoke(UriTemplate = "/CloseTablet", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void CloseTablet();

    /// <summary>
    /// As with SigWindow, all values of the window share one path segment.
    /// </summary>
    [WebInvoke(UriTemplate = "/LcdSetWindow/{lcdwinstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSetWindow(string lcdwinstring);

    [WebInvoke(UriTemplate = "/LcdRefresh/{lcdrefreshstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdRefresh(string lcdrefreshstring);

    /// <summary>
    /// The settings for the image stream go in a path segment, while the image bytes travel
    /// separately in the body of LcdWriteImageStream. The two are sent as separate requests.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdWriteImageStreamParams/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdWriteImageStreamParams(string value);

    /// <summary>
    /// The template ends with a trailing slash. Clients must match the route exactly as written
    /// here.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdWriteImageStream/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdWriteImageStream(Stream data);

    [WebInvoke(UriTemplate = "/LcdSendCmdStringParams/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSendCmdStringParams(string value);

    /// <summary>
    /// The command bytes come in the body, while their settings go through LcdSendCmdStringParams.
    /// The reply comes back as a JSON string.
    /// </summary>
    [WebInvoke(UriTemplate = "/LcdSendCmdString/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    string LcdSendCmdString(Stream data);

    [WebInvoke(UriTemplate = "/LcdSendCmdDataParams/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSendCmdDataParams(string value);

    /// <summary>
    /// Same split as LcdSendCmdString: settings go in the path, data in the body, and the reply is
    /// a JSON string.
    /// </summary>
    [WebInvoke(UriTemplate = "/LcdSendCmdData/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    string LcdSendCmdData(Stream data);

    /// <summary>
    /// The POST carries its value in the path while the GET returns a string, so the two routes do
    /// not carry matching data types.
    /// </summary>
    [WebInvoke(UriTemplate = "/LcdWriteImage/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetLcdWriteImage(string value);

    [WebGet(UriTemplate = "/LcdWriteImage", ResponseFormat = WebMessageFormat.Json)]
    string GetLcdWriteImage();

    [WebInvoke(UriTemplate = "/LcdClear", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdClear();

    [WebInvoke(UriTemplate = "/LcdSetPixelDepth/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSetPixelDepth(string value);

    [WebGet(UriTemplate = "/LcdGetLcdSize", ResponseFormat = WebMessageFormat.Json)]
    int LcdGetLcdSize();

    [WebInvoke(UriTemplate = "/LcdCompressionMode/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetLcdCompressionMode(string value);

    [WebGet(UriTemplate = "/LcdCompressionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetLcdCompressionMode();

    [WebInvoke(UriTemplate = "/LcdZCompressionMode/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetLcdZCompressionMode(string value);

    [WebGet(UriTemplate = "/LcdZCompressionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetLcdZCompressionMode();

    [WebGet(UriTemplate = "/KeyPadQueryHotSpot/{keycode}", ResponseFormat = WebMessageFormat.Json)]
    int KeyPadQueryHotSpot(string keycode);

    /// <summary>
    /// All values of the hot spot are packed into one path segment, like the window routes.
    /// </summary>
    [WebInvoke(UriTemplate = "/KeyPadAddHotSpot/{hotspotstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void KeyPadAddHotSpot(string hotspotstring);

    [WebInvoke(UriTemplate = "/KeyPadClearHotSpotList", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void KeyPadClearHotSpotList();

    /// <summary>
    /// The modes are packed into one path segment, so whatever separator they use must not be '/'.
    /// </summary>
    [WebInvoke(UriTemplate = "/SetTabletEncryptionModes/{encmodestring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletEncryptionModes(string encmodestring);

    // end LCD functions
    [WebGet(UriTemplate = "/TabletEvents", ResponseFormat = WebMessageFormat.Json)]
    Stream GetTabletEventStream();

    /// <summary>
    /// POST on /TabletEvents/{value} and GET on /TabletEvents are separate templates. The GET
    /// returns an open Stream written raw, with no JSON applied.
    /// </summary>
    [WebInvoke(UriTemplate = "/TabletEvents/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SendByteToStream(string value);

    [OperationContract]
    [WebInvoke(UriTemplate = "/ResetParameters", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void ResetParameters();

    /// <summary>
    /// Unlike most calls that change state, this one is bound to GET, so a plain URL fetch triggers
    /// it.
    /// </summary>
    [WebGet(UriTemplate = "/ClearSignature", ResponseFormat = WebMessageFormat.Json)]
    void ClearSignature();

    [WebInvoke(UriTemplate = "/ClearHotSpotPoints", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void ClearHotSpotPoints();

    [WebInvoke(UriTemplate = "/SetAutoKeyData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAutoKeyData(Stream SigStr);

    [WebInvoke(UriTemplate = "/AutoKeyStart", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void AutoKeyStart();

    /// <summary>
    /// Returns a bool, so the JSON body is the literal true or false.
    /// </summary>
    [WebInvoke(UriTemplate = "/AutoKeyAddData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    bool AutoKeyAddData(Stream SigStrm);

    [WebInvoke(UriTemplate = "/AutoKeyAddANSIData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    bool AutoKeyAddANSIData(Stream SigStrm);

    /// <summary>
    /// Key data passed here goes in the URL path instead of the body, so it is limited to what a
    /// single path segment can carry.
    /// </summary>
    [WebInvoke(UriTemplate = "/AutoKeyAddDataOld/{keydata}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void AutoKeyAddDataOld(string keydata);

    [WebInvoke(UriTemplate = "/AutoKeyFinish", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void AutoKeyFinish();

    /// <summary>
    /// The {inside} value arrives as a string and is interpreted by the implementation.
    /// </summary>
    [WebInvoke(UriTemplate = "/ClearSigWindow/{inside}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void ClearSigWindow(string inside);

    [WebInvoke(UriTemplate = "/EnableTabletEncryption", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void EnableTabletEncryption();

    [WebGet(UriTemplate = "/EventStatus", ResponseFormat = WebMessageFormat.Json)]
    int GetEventStatus();

    /// <summary>
    /// This route and DisableEvents are GET routes that change state, so a simple fetch switches
    /// event delivery.
    /// </summary>
    [WebGet(UriTemplate = "/EnableEvents", ResponseFormat = WebMessageFormat.Json)]
    void EnableEvents();

    [WebGet(UriTemplate = "/DisableEvents", ResponseFormat = WebMessageFormat.Json)]
    void DisableEvents();

    [WebInvoke(UriTemplate = "/TabletLogicalXSize/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletLogicalXSize(string pos);

    [WebGet(UriTemplate = "/TabletLogicalXSize", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletLogicalXSize();

    [WebInvoke(UriTemplate = "/TabletLogicalYSize/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletLogicalYSize(string pos);

    [WebGet(UriTemplate = "/TabletLogicalYSize", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletLogicalYSize();

    [WebInvoke(UriTemplate = "/TabletXStart/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletXStart(string pos);

    [WebGet(UriTemplate = "/TabletXStart", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletXStart();

    [WebInvoke(UriTemplate = "/TabletYStart/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletYStart(string pos);

    [WebGet(UriTemplate = "/TabletYStart", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletYStart();

    [WebInvoke(UriTemplate = "/TabletXStop/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletXStop(string pos);

    [WebGet(UriTemplate = "/TabletXStop", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletXStop();

    [WebInvoke(UriTemplate = "/TabletYStop/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletYStop(string pos);

    [WebGet(UriTemplate = "/TabletYStop", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletYStop();

    [WebInvoke(UriTemplate = "/TabletFilterPoints/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletFilterPoints(string pos);

    [WebGet(UriTemplate = "/TabletFilterPoints", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletFilterPoints();

    [WebInvoke(UriTemplate = "/TabletTimingAdvance/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletTimingAdvance(string pos);

    [WebGet(UriTemplate = "/TabletTimingAdvance", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletTimingAdvance();

    [WebInvoke(UriTemplate = "/TabletComPort/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletComPort(string pos);

    [WebGet(UriTemplate = "/TabletComPort", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletComPort();

    [WebInvoke(UriTemplate = "/TabletBaudRate/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletBaudRate(string pos);

    [WebGet(UriTemplate = "/TabletBaudRate", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletBaudRate();

    [WebInvoke(UriTemplate = "/TabletRotation/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletRotation(string pos);

    [WebGet(UriTemplate = "/TabletRotation", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletRotation();

    [WebInvoke(UriTemplate = "/TabletType/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletType(string pos);

    [WebGet(UriTemplate = "/TabletType", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletType();

    [WebInvoke(UriTemplate = "/ServerTabletType/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetServerTabletType(string pos);

    [WebGet(UriTemplate = "/ServerTabletType", ResponseFormat = WebMessageFormat.Json)]
    int GetServerTabletType();

    [WebInvoke(UriTemplate = "/TabletComTest/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletComTest(string pos);

    [WebGet(UriTemplate = "/TabletComTest", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletComTest();

    [WebInvoke(UriTemplate = "/TabletResolution/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletResolution(string pos);

    [WebGet(UriTemplate = "/TabletResolution", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletResolution();

    [WebGet(UriTemplate = "/TabletConnectQuery", ResponseFormat = WebMessageFormat.Json)]
    int TabletConnectQuery();

    [WebGet(UriTemplate = "/TabletModelNumber", ResponseFormat = WebMessageFormat.Json)]
    int TabletModelNumber();

    [WebGet(UriTemplate = "/TabletSerialNumber", ResponseFormat = WebMessageFormat.Json)]
    int TabletSerialNumber();

    /// <summary>
    /// File-system paths contain separators that cannot appear unescaped within one path segment,
    /// so callers must URL-encode the whole path.
    /// </summary>
    [WebInvoke(UriTemplate = "/TabletPortPath/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletPortPath(string pos);

    /// <summary>
    /// Same encoding rule as TabletPortPath applies to this file path.
    /// </summary>
    [WebInvoke(UriTemplate = "/TabletLocalIniFilePath/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletLocalIniFilePath(string pos);

    [WebInvoke(UriTemplate = "/TabletModel/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletModel(string pos);

    [WebInvoke(UriTemplate = "/SerialPortCloseDelay/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSerialPortCloseDelay(string pos);

    [WebGet(UriTemplate = "/SerialPortCloseDelay", ResponseFormat = WebMessageFormat.Json)]
    int GetSerialPortCloseDelay();

    [WebInvoke(UriTemplate = "/TabletEncryptionMode/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletEncryptionMode(string pos);

    /// <summary>
    /// This setting has no matching GET route.
    /// </summary>
    [WebInvoke(UriTemplate = "/MaxLogFileSize/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetMaxLogFileSize(string pos);

    [WebGet(UriTemplate = "/SigSockClientName", ResponseFormat = WebMessageFormat.Json)]
    string GetSigSockClientName();

    [WebGet(UriTemplate = "/SigSockPortNumber", ResponseFormat = WebMessageFormat.Json)]
    int GetSigSockPortNumber();

    [WebInvoke(UriTemplate = "/SigSockServerPath/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigSockServerPath(string pos);

    [WebGet(UriTemplate = "/SigSockServerPath", ResponseFormat = WebMessageFormat.Json)]
    string GetSigSockServerPath();

    [WebInvoke(UriTemplate = "/SigSockClientName/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigSockClientName(string pos);

    [WebInvoke(UriTemplate = "/PortNumber/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetPortNumber(string pos);

    [WebInvoke(UriTemplate = "/SigSockPortNumber/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigSockPortNumber(string pos);

    /// <summary>
    /// This template has no leading slash. UriTemplate still matches it relative to the service
    /// base address, like the other routes.
    /// </summary>
    [WebGet(UriTemplate = "FirmwareRevision", ResponseFormat = WebMessageFormat.Json)]
    string GetFirmwareRevision();

  }
}
