// Does Android's part in starting the app, and no more: creates the main activity, calls its
// OnCreate, writes the page that its WebView holds to page.html, then hands each URL read from
// standard input to the view's client as the WebView would, printing the view's Url after it.
using System;
using System.IO;
using Android.App;
using Android.Webkit;
using MobileTraining;

var activity = new MainActivity();
new Instrumentation().CallActivityOnCreate(activity, null);
var webView = activity.FindViewById<WebView>(Resource.Id.webView);

var page = Path.Combine(AppContext.BaseDirectory, "page.html");
File.WriteAllText(page, webView.Data);
Console.WriteLine(page);

string url;
while ((url = Console.ReadLine()) != null)
{
    // Where the client does not take the link, the view loads it itself.
    if (!webView.WebViewClient.ShouldOverrideUrlLoading(webView, url))
    {
        webView.LoadUrl(url);
    }
    Console.WriteLine(webView.Url);
}
