/*
 * Declares the HTTP interface of a WCF web host for a signature tablet. Each operation pairs one
 * HTTP verb and a URI template, resolved against the endpoint's base address, with a method that a
 * service class implements. Reads are GET operations that return an int, string or Stream. Writes
 * are POST operations that take their value either from one URI path segment or from the raw
 * request body as a Stream. Most settings are a GET/POST pair on related paths, and a non-Stream
 * result is sent as bare JSON. The contract keeps no state and sets no call order: each request
 * stands alone.
 */
namespace SigRESTHost
{
  using System.IO;
  using System.ServiceModel;
  using System.ServiceModel.Web;

  /// <summary>
  /// The namespace URI names the contract in service metadata and message XML. It never appears in
  /// a REST path, because every path comes from the operation's UriTemplate. Changing it changes
  /// the contract's identity for metadata-based clients but leaves all URLs as they are.
  /// </summary>
  [ServiceContract(Namespace = "http://Topaz.SigWeb")]
  public interface ISigWeb
  {
    /// <summary>
    /// A POST with no template variables and no body parameter, so the URL alone is the whole call.
    /// The void return leaves the response body empty.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/Reload", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void Reload();

    /// <summary>
    /// Also a bodyless POST. It and ResetParameters further down are separate operations on
    /// different paths, and nothing in this contract links them.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/Reset", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void Reset();

    /// <summary>
    /// The method name and the path differ. Clients call the path, while the operation name in
    /// metadata follows the method name. The int is returned as a bare JSON number, so a value of
    /// 30 comes back as the body text 30.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/DaysUntilCertificateExpires", ResponseFormat = WebMessageFormat.Json)]
    int GetDaysUntilCertificateExpires();

    /// <summary>
    /// A string result is JSON-serialized. The client gets it inside double quotes with JSON
    /// escaping, not as plain text, and must parse JSON to get the bare value.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigWebVersion", ResponseFormat = WebMessageFormat.Json)]
    string GetSigWebVersion();

    /// <summary>
    /// The {state} variable binds to the parameter of the same name (case-insensitive), so both
    /// spellings must be kept in step. WCF rejects the contract when the host opens if a template
    /// variable has no matching parameter. Path variables arrive as strings, so turning the value
    /// into a number is left to the implementation.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletState/{state}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletState(string state);

    /// <summary>
    /// The read side of SetTabletState. The GET uses the bare path, while the write adds one
    /// segment for the new value.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TabletState", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletState();

    /// <summary>
    /// Shares the /TabletData path with GetTabletData below, and WCF tells the two apart only by
    /// HTTP method. The body is handed over as an unread Stream with no JSON or XML
    /// deserialization, so the client's bytes reach the implementation as sent.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletData(Stream data);

    /// <summary>
    /// Returns the data as a JSON string, so any quotes or backslashes in it come back escaped.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TabletData", ResponseFormat = WebMessageFormat.Json)]
    string GetTabletData();

    /// <summary>
    /// The method has no Get prefix, so its operation name is TabletDataBytes. The count comes back
    /// as a JSON number.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TabletDataBytes", ResponseFormat = WebMessageFormat.Json)]
    int TabletDataBytes();

    /// <summary>
    /// Like SetTabletData, it takes the whole request body as a Stream instead of a path segment.
    /// Long or slash-containing text can be sent this way.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SigString", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigString(Stream sigstring);

    /// <summary>
    /// GET on the same path as SetSigString. The stored text comes back as a quoted JSON string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigString", ResponseFormat = WebMessageFormat.Json)]
    string GetSigString();

    /// <summary>
    /// The mode travels as a string segment. For example, POST /CaptureMode/1 passes "1" to the
    /// method.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/CaptureMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetCaptureMode(string mode);

    [OperationContract]
    [WebGet(UriTemplate = "/CaptureMode", ResponseFormat = WebMessageFormat.Json)]
    int GetCaptureMode();

    /// <summary>
    /// The body Stream carries the key text, the same way SetSigString carries its text.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/KeyString", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetKeyString(Stream SigStrm);

    [OperationContract]
    [WebGet(UriTemplate = "/KeyString", ResponseFormat = WebMessageFormat.Json)]
    string GetKeyString();

    /// <summary>
    /// This path is distinct from /TabletEncryptionMode/{pos} and
    /// /SetTabletEncryptionModes/{encmodestring} further down. Each is its own operation.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/EncryptionMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetEncryptionMode(string mode);

    [OperationContract]
    [WebGet(UriTemplate = "/EncryptionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetEncryptionMode();

    #region Capture Settings

    /// <summary>
    /// Each capture setting from here on is a pair: a POST that puts the value in one path segment,
    /// and a GET on the bare path. For example, POST /ImageXSize/500 hands the string "500" to
    /// SetImageXSize, and GET /ImageXSize returns an int. The template accepts any segment text, so
    /// a non-numeric value reaches the method and is not refused by routing.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageXSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageXSize(string size);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageXSize", ResponseFormat = WebMessageFormat.Json)]
    int GetImageXSize();

    /// <summary>
    /// Same pattern as the X size, for the vertical dimension.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageYSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageYSize(string size);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageYSize", ResponseFormat = WebMessageFormat.Json)]
    int GetImageYSize();

    /// <summary>
    /// Display sizes are separate settings from the image sizes above, each with its own path.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayXSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayXSize(string size);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayXSize", ResponseFormat = WebMessageFormat.Json)]
    int GetDisplayXSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayYSize/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayYSize(string size);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayYSize", ResponseFormat = WebMessageFormat.Json)]
    int GetDisplayYSize();

    /// <summary>
    /// The width arrives as a string segment and is read back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ImagePenWidth/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImagePenWidth(string size);

    [OperationContract]
    [WebGet(UriTemplate = "/ImagePenWidth", ResponseFormat = WebMessageFormat.Json)]
    int GetImagePenWidth();

    /// <summary>
    /// The display pen width has its own path, apart from the image pen width.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayPenWidth/{size}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayPenWidth(string size);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayPenWidth", ResponseFormat = WebMessageFormat.Json)]
    int GetDisplayPenWidth();

    /// <summary>
    /// The mode is a string segment here and an int on read.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/CompressionMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetCompressionMode(string mode);

    [OperationContract]
    [WebGet(UriTemplate = "/CompressionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetCompressionMode();

    /// <summary>
    /// {pos} must match the parameter name pos for binding.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/JustifyX/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetJustifyX(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/JustifyX", ResponseFormat = WebMessageFormat.Json)]
    int GetJustifyX();

    [OperationContract]
    [WebInvoke(UriTemplate = "/JustifyY/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetJustifyY(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/JustifyY", ResponseFormat = WebMessageFormat.Json)]
    int GetJustifyY();

    /// <summary>
    /// The justify mode is stored apart from the X and Y positions above, on its own path.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/JustifyMode/{mode}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetJustifyMode(string mode);

    [OperationContract]
    [WebGet(UriTemplate = "/JustifyMode", ResponseFormat = WebMessageFormat.Json)]
    int GetJustifyMode();

    /// <summary>
    /// The value is a string segment like the int settings, but it is not read back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AntiAliasSpotSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAntiAliasSpotSize(string value);

    /// <summary>
    /// Unlike most getters this one returns a string, so whatever text the implementation produces
    /// arrives quoted in JSON.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/AntiAliasSpotSize", ResponseFormat = WebMessageFormat.Json)]
    string AntiAliasSpotSize();

    /// <summary>
    /// Same string-in, string-out shape as the anti-alias spot size.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AntiAliasLineScale/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAntiAliasLineScale(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/AntiAliasLineScale", ResponseFormat = WebMessageFormat.Json)]
    string AntiAliasLineScale();

    /// <summary>
    /// The time-stamp text comes in the request body, not the path. It can therefore hold
    /// characters such as '/' that would stop a single path segment from matching.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TimeStamp", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTimeStamp(Stream Strm);

    /// <summary>
    /// The text comes back as a JSON string. The method has no Get prefix, so its operation name is
    /// TimeStamp.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TimeStamp", ResponseFormat = WebMessageFormat.Json)]
    string TimeStamp();

    /// <summary>
    /// The display time-stamp placement settings are four POST/GET pairs: X position, Y position,
    /// size and an on/off or mode value.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayTimeStampPosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStampPosX(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayTimeStampPosX", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStampPosX();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayTimeStampPosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStampPosY(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayTimeStampPosY", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStampPosY();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayTimeStampSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStampSize(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayTimeStampSize", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStampSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayTimeStamp/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayTimeStamp(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayTimeStamp", ResponseFormat = WebMessageFormat.Json)]
    int DisplayTimeStamp();

    /// <summary>
    /// The image time-stamp settings mirror the display ones above on their own paths, so changing
    /// one group does not touch the other through this contract.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageTimeStampPosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStampPosX(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageTimeStampPosX", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStampPosX();

    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageTimeStampPosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStampPosY(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageTimeStampPosY", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStampPosY();

    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageTimeStampSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStampSize(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageTimeStampSize", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStampSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageTimeStamp/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageTimeStamp(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageTimeStamp", ResponseFormat = WebMessageFormat.Json)]
    int ImageTimeStamp();

    /// <summary>
    /// Like SetTimeStamp, the annotation text travels in the body as a Stream.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/Annotate", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAnnotate(Stream Strm);

    /// <summary>
    /// Returns the annotation as a JSON string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/Annotate", ResponseFormat = WebMessageFormat.Json)]
    string Annotate();

    /// <summary>
    /// The annotation placement pairs follow the same scheme as the time-stamp ones, first for
    /// display and then for image.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayAnnotatePosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotatePosX(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayAnnotatePosX", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotatePosX();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayAnnotatePosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotatePosY(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayAnnotatePosY", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotatePosY();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayAnnotateSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotateSize(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayAnnotateSize", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotateSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/DisplayAnnotate/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetDisplayAnnotate(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/DisplayAnnotate", ResponseFormat = WebMessageFormat.Json)]
    int DisplayAnnotate();

    /// <summary>
    /// The image annotation settings start here and use the same layout as the display annotation
    /// settings.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageAnnotatePosX/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotatePosX(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageAnnotatePosX", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotatePosX();

    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageAnnotatePosY/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotatePosY(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageAnnotatePosY", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotatePosY();

    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageAnnotateSize/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotateSize(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageAnnotateSize", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotateSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageAnnotate/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageAnnotate(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageAnnotate", ResponseFormat = WebMessageFormat.Json)]
    int ImageAnnotate();

    /// <summary>
    /// The format is chosen by a string segment and read back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ImageFileFormat/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetImageFileFormat(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/ImageFileFormat", ResponseFormat = WebMessageFormat.Json)]
    int ImageFileFormat();

    /// <summary>
    /// The path segment for the value comes after the fixed SaveSigInfo part.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SaveSigInfo/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSaveSigInfo(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/SaveSigInfo", ResponseFormat = WebMessageFormat.Json)]
    int GetSaveSigInfo();

    /// <summary>
    /// The path reads SavePressureData while the methods are SetPressureData and GetPressureData.
    /// Clients use the path, and the method names only affect operation names.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SavePressureData/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetPressureData(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/SavePressureData", ResponseFormat = WebMessageFormat.Json)]
    int GetPressureData();

    /// <summary>
    /// Same naming split as the pressure setting: the path is /SaveTimeData and the methods drop
    /// the Save prefix.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SaveTimeData/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTimeData(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/SaveTimeData", ResponseFormat = WebMessageFormat.Json)]
    int GetTimeData();

    /// <summary>
    /// An enable flag passed as a string segment, such as "1", and read back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AntiAliasEnable/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAntiAliasEnable(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/AntiAliasEnable", ResponseFormat = WebMessageFormat.Json)]
    int GetAntiAliasEnable();

    /// <summary>
    /// This setting has a setter only. The contract has no GET for UseAmbientColors.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/UseAmbientColors/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetUseAmbientColors(string value);

    /// <summary>
    /// Read-only: the contract has no POST for TotalPoints.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TotalPoints", ResponseFormat = WebMessageFormat.Json)]
    int GetTotalPoints();

    /// <summary>
    /// The "/" template matches the endpoint's base address itself, so a plain GET of the base URL
    /// returns this status string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/", ResponseFormat = WebMessageFormat.Json)]
    string GetStatus();

    /// <summary>
    /// Returns the documentation as one JSON string, so line breaks and quotes in it come back
    /// escaped.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TopazRESTDocs", ResponseFormat = WebMessageFormat.Json)]
    string GetRESTDocs();

    #endregion

    #region Signature Data

    /// <summary>
    /// A Stream result bypasses the JSON serializer. The bytes are written to the response as they
    /// are, ResponseFormat has no effect, and the content type is whatever the implementation sets.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigGetScript/{name}", ResponseFormat = WebMessageFormat.Json)]
    Stream GetScript(string name);

    /// <summary>
    /// The {field} segment picks what to render. The image bytes go out as a raw Stream, not as
    /// JSON.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigImage/{field}", ResponseFormat = WebMessageFormat.Json)]
    Stream GetSigImage(string field);

    /// <summary>
    /// Unlike GetSigImage, this image result is a string, so it comes back quoted and escaped as
    /// JSON.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigLiveImage", ResponseFormat = WebMessageFormat.Json)]
    string GetSigLiveImage();

    /// <summary>
    /// Serves the file name that browser plug-in clients request for cross-domain access. The
    /// Stream return keeps the XML unwrapped. Clients look for that file at the host root, so it is
    /// only found there when the endpoint's base address is the host root.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/clientaccesspolicy.xml", ResponseFormat = WebMessageFormat.Json)]
    Stream GetAccessPolicy();

    /// <summary>
    /// The stroke index arrives as text. For example, GET /NumberOfPointsInStroke/0 passes "0".
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/NumberOfPointsInStroke/{stroke}", ResponseFormat = WebMessageFormat.Json)]
    int NumberOfPointsInStroke(string stroke);

    /// <summary>
    /// Two path variables, stroke then point, bind by name. GET /PointXValue/2/15 gives stroke "2"
    /// and point "15".
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/PointXValue/{stroke}/{point}", ResponseFormat = WebMessageFormat.Json)]
    int PointXValue(string stroke, string point);

    /// <summary>
    /// Same two-segment layout as PointXValue, returning the Y coordinate as a JSON number.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/PointYValue/{stroke}/{point}", ResponseFormat = WebMessageFormat.Json)]
    int PointYValue(string stroke, string point);

    /// <summary>
    /// A separate operation from GetSigWebVersion on /SigWebVersion. The two paths do not share a
    /// handler.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/Version", ResponseFormat = WebMessageFormat.Json)]
    string Version();

    /// <summary>
    /// Returns a JSON number, readable before the per-stroke calls above.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/NumberOfStrokes", ResponseFormat = WebMessageFormat.Json)]
    int NumberOfStrokes();

    #endregion
    /// <summary>
    /// Returns text as a JSON string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/KeyReceiptAscii", ResponseFormat = WebMessageFormat.Json)]
    string KeyReceiptAscii();

    /// <summary>
    /// The signature counterpart of KeyReceiptAscii, also a JSON string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigReceiptAscii", ResponseFormat = WebMessageFormat.Json)]
    string SigReceiptAscii();

    /// <summary>
    /// Several values arrive packed in one path segment. WCF hands over the unescaped text, so the
    /// segment cannot carry a bare '/', and any separator inside it must be URL-safe or
    /// percent-encoded.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SigWindow/{sigwinstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigWindow(string sigwinstring);

    /// <summary>
    /// The {raw} value reaches OpenTablet as a string. Any meaning given to it is decided by the
    /// implementation.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/OpenTablet/{raw}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void OpenTablet(string raw);

    /// <summary>
    /// A bodyless POST with an empty response.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/CloseTablet", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void CloseTablet();

    /// <summary>
    /// The window values are packed into one segment, as with SetSigWindow.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdSetWindow/{lcdwinstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSetWindow(string lcdwinstring);

    /// <summary>
    /// The refresh values are also packed into a single segment.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdRefresh/{lcdrefreshstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdRefresh(string lcdrefreshstring);

    /// <summary>
    /// The image parameters go in a path segment on their own POST, while the image bytes go in the
    /// body of LcdWriteImageStream. The contract ties the two together only by name and enforces no
    /// order between them.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdWriteImageStreamParams/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdWriteImageStreamParams(string value);

    /// <summary>
    /// The template ends in a slash, so clients must use the path exactly as written. The body
    /// Stream carries the image data.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdWriteImageStream/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdWriteImageStream(Stream data);

    /// <summary>
    /// Same split as the image stream: the parameters go in a path segment here and the data goes
    /// in the next operation's body.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdSendCmdStringParams/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSendCmdStringParams(string value);

    /// <summary>
    /// Takes the command in the body and returns a string, which is sent back as JSON even though
    /// the input was raw.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdSendCmdString/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    string LcdSendCmdString(Stream data);

    /// <summary>
    /// The parameter half of the LcdSendCmdData pair.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdSendCmdDataParams/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSendCmdDataParams(string value);

    /// <summary>
    /// The data half of the pair: a raw body in and a JSON string out.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdSendCmdData/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    string LcdSendCmdData(Stream data);

    /// <summary>
    /// POST and GET share the /LcdWriteImage stem. The POST adds a value segment and the GET
    /// returns a JSON string.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdWriteImage/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetLcdWriteImage(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/LcdWriteImage", ResponseFormat = WebMessageFormat.Json)]
    string GetLcdWriteImage();

    /// <summary>
    /// A bodyless POST with an empty response.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdClear", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdClear();

    /// <summary>
    /// The depth arrives as a string segment.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdSetPixelDepth/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void LcdSetPixelDepth(string value);

    /// <summary>
    /// Read-only size query that returns a JSON number.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/LcdGetLcdSize", ResponseFormat = WebMessageFormat.Json)]
    int LcdGetLcdSize();

    /// <summary>
    /// The plain and Z compression modes are two independent POST/GET pairs on their own paths.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdCompressionMode/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetLcdCompressionMode(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/LcdCompressionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetLcdCompressionMode();

    [OperationContract]
    [WebInvoke(UriTemplate = "/LcdZCompressionMode/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetLcdZCompressionMode(string value);

    [OperationContract]
    [WebGet(UriTemplate = "/LcdZCompressionMode", ResponseFormat = WebMessageFormat.Json)]
    int GetLcdZCompressionMode();

    /// <summary>
    /// A GET whose {keycode} segment is passed as text. The int answer comes back as a JSON number.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/KeyPadQueryHotSpot/{keycode}", ResponseFormat = WebMessageFormat.Json)]
    int KeyPadQueryHotSpot(string keycode);

    /// <summary>
    /// The hot-spot values are packed into one segment, under the same slash and encoding rules as
    /// SetSigWindow.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/KeyPadAddHotSpot/{hotspotstring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void KeyPadAddHotSpot(string hotspotstring);

    /// <summary>
    /// A bodyless POST. It is separate from ClearHotSpotPoints further down.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/KeyPadClearHotSpotList", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void KeyPadClearHotSpotList();

    /// <summary>
    /// The modes are packed into one segment. This path is distinct from /EncryptionMode and
    /// /TabletEncryptionMode.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SetTabletEncryptionModes/{encmodestring}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletEncryptionModes(string encmodestring);

    // end LCD functions
    [OperationContract]
    [WebGet(UriTemplate = "/TabletEvents", ResponseFormat = WebMessageFormat.Json)]
    Stream GetTabletEventStream();

    /// <summary>
    /// Differs from GET /TabletEvents by its extra segment and its verb. It takes one value as a
    /// string, while the GET returns a raw Stream.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletEvents/{value}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SendByteToStream(string value);

    /// <summary>
    /// A bodyless POST on its own path, apart from Reset.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ResetParameters", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void ResetParameters();

    [OperationContract]
    [WebGet(UriTemplate = "/ClearSignature", ResponseFormat = WebMessageFormat.Json)]
    void ClearSignature();

    /// <summary>
    /// A POST with no body, separate from KeyPadClearHotSpotList.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ClearHotSpotPoints", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void ClearHotSpotPoints();

    /// <summary>
    /// Key data arrives as a raw body Stream.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SetAutoKeyData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetAutoKeyData(Stream SigStr);

    /// <summary>
    /// AutoKeyStart, AutoKeyAddData or AutoKeyAddANSIData, and AutoKeyFinish are each their own
    /// HTTP request. Any link between these steps has to come from state the service keeps between
    /// requests.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AutoKeyStart", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void AutoKeyStart();

    /// <summary>
    /// The bool result is sent as JSON true or false.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AutoKeyAddData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    bool AutoKeyAddData(Stream SigStrm);

    /// <summary>
    /// Same body-in, bool-out shape as AutoKeyAddData, on its own path.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AutoKeyAddANSIData", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    bool AutoKeyAddANSIData(Stream SigStrm);

    /// <summary>
    /// The variant that puts the key data in a path segment. The data is limited to text that fits
    /// one segment, with no bare '/'.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AutoKeyAddDataOld/{keydata}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void AutoKeyAddDataOld(string keydata);

    /// <summary>
    /// A bodyless POST that closes the AutoKey steps.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/AutoKeyFinish", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void AutoKeyFinish();

    /// <summary>
    /// The {inside} segment is passed as text.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ClearSigWindow/{inside}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void ClearSigWindow(string inside);

    /// <summary>
    /// A bodyless POST with no value. The mode-setting operations above take a value.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/EnableTabletEncryption", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void EnableTabletEncryption();

    /// <summary>
    /// Returns the status as a JSON number.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/EventStatus", ResponseFormat = WebMessageFormat.Json)]
    int GetEventStatus();

    [OperationContract]
    [WebGet(UriTemplate = "/EnableEvents", ResponseFormat = WebMessageFormat.Json)]
    void EnableEvents();

    [OperationContract]
    [WebGet(UriTemplate = "/DisableEvents", ResponseFormat = WebMessageFormat.Json)]
    void DisableEvents();

    /// <summary>
    /// The tablet geometry settings that follow are all POST/GET pairs with a {pos} segment. They
    /// cover the logical size, the start and stop coordinates in X and Y, and the filtering and
    /// timing values. Each write passes text such as "4000" and each read returns an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletLogicalXSize/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletLogicalXSize(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletLogicalXSize", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletLogicalXSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletLogicalYSize/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletLogicalYSize(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletLogicalYSize", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletLogicalYSize();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletXStart/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletXStart(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletXStart", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletXStart();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletYStart/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletYStart(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletYStart", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletYStart();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletXStop/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletXStop(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletXStop", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletXStop();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletYStop/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletYStop(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletYStop", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletYStop();

    /// <summary>
    /// The filter value goes in as a segment string and comes back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletFilterPoints/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletFilterPoints(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletFilterPoints", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletFilterPoints();

    /// <summary>
    /// The timing advance follows the same pair layout.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletTimingAdvance/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletTimingAdvance(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletTimingAdvance", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletTimingAdvance();

    /// <summary>
    /// The port number is given as a string segment and read as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletComPort/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletComPort(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletComPort", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletComPort();

    /// <summary>
    /// For example, POST /TabletBaudRate/19200 passes "19200". The GET returns the stored rate as a
    /// JSON number.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletBaudRate/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletBaudRate(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletBaudRate", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletBaudRate();

    /// <summary>
    /// The rotation is set by a segment string and read back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletRotation/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletRotation(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletRotation", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletRotation();

    /// <summary>
    /// TabletType and ServerTabletType below are separate settings on separate paths.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletType/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletType(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletType", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletType();

    /// <summary>
    /// Stored apart from TabletType, with its own POST/GET pair.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/ServerTabletType/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetServerTabletType(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/ServerTabletType", ResponseFormat = WebMessageFormat.Json)]
    int GetServerTabletType();

    /// <summary>
    /// The test value is passed as text and read back as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletComTest/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletComTest(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletComTest", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletComTest();

    /// <summary>
    /// The resolution is set by a segment string and read as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletResolution/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletResolution(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/TabletResolution", ResponseFormat = WebMessageFormat.Json)]
    int GetTabletResolution();

    /// <summary>
    /// Read-only queries start here. They return JSON numbers and have no setters.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TabletConnectQuery", ResponseFormat = WebMessageFormat.Json)]
    int TabletConnectQuery();

    [OperationContract]
    [WebGet(UriTemplate = "/TabletModelNumber", ResponseFormat = WebMessageFormat.Json)]
    int TabletModelNumber();

    /// <summary>
    /// The serial number is declared as an int, so it comes back as a bare number and not as text.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/TabletSerialNumber", ResponseFormat = WebMessageFormat.Json)]
    int TabletSerialNumber();

    /// <summary>
    /// A file-system path placed in one URI segment must be percent-encoded. Slashes, backslashes
    /// and colons in it cannot appear bare. This setting has no GET in the contract.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletPortPath/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletPortPath(string pos);

    /// <summary>
    /// Same encoding rule as the port path. The value is set only, with no read-back operation.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletLocalIniFilePath/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletLocalIniFilePath(string pos);

    /// <summary>
    /// A setter only: no GET for TabletModel is declared.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletModel/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletModel(string pos);

    /// <summary>
    /// The delay is given as text and read back through the GET below as an int.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SerialPortCloseDelay/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSerialPortCloseDelay(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/SerialPortCloseDelay", ResponseFormat = WebMessageFormat.Json)]
    int GetSerialPortCloseDelay();

    [OperationContract]
    [WebInvoke(UriTemplate = "/TabletEncryptionMode/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetTabletEncryptionMode(string pos);

    /// <summary>
    /// A setter only, taking the size as a segment string.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/MaxLogFileSize/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetMaxLogFileSize(string pos);

    /// <summary>
    /// GET /SigSockClientName and POST /SigSockClientName/{pos} are distinct templates. The read
    /// returns a JSON string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/SigSockClientName", ResponseFormat = WebMessageFormat.Json)]
    string GetSigSockClientName();

    [OperationContract]
    [WebGet(UriTemplate = "/SigSockPortNumber", ResponseFormat = WebMessageFormat.Json)]
    int GetSigSockPortNumber();

    /// <summary>
    /// The server path is set with a segment value, so it falls under the same encoding rule as the
    /// tablet port path.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/SigSockServerPath/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigSockServerPath(string pos);

    [OperationContract]
    [WebGet(UriTemplate = "/SigSockServerPath", ResponseFormat = WebMessageFormat.Json)]
    string GetSigSockServerPath();

    [OperationContract]
    [WebInvoke(UriTemplate = "/SigSockClientName/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigSockClientName(string pos);

    /// <summary>
    /// /PortNumber and /SigSockPortNumber are separate operations. Setting one does not set the
    /// other through this contract.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/PortNumber/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetPortNumber(string pos);

    [OperationContract]
    [WebInvoke(UriTemplate = "/SigSockPortNumber/{pos}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    void SetSigSockPortNumber(string pos);

    /// <summary>
    /// Returns the revision as a JSON string.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "FirmwareRevision", ResponseFormat = WebMessageFormat.Json)]
    string GetFirmwareRevision();

  }
}
