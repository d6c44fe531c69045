// SigWebSecure.js: calls the SigWeb REST service on this computer over https.
var SigWebBaseURL = "https://localhost:47290/SigWeb/";

// GETs a route, such as "TabletState", and returns the reply text.
function SigWebGet(route) {
    var xhr = new XMLHttpRequest();
    xhr.open("GET", SigWebBaseURL + route, false);
    xhr.send(null);
    return xhr.responseText;
}

// POSTs a route, such as "TabletState/1", with a text/plain body and returns the reply text.
function SigWebPost(route, body) {
    var xhr = new XMLHttpRequest();
    xhr.open("POST", SigWebBaseURL + route, false);
    xhr.setRequestHeader("Content-Type", "text/plain");
    xhr.send(body || "");
    return xhr.responseText;
}
