// Stands in for Android's framework (Android.Webkit): a WebView that renders nothing; it keeps
// the page that it was given and the last URL that it loaded.
using Android.Views;

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView p_view, string p_url)
        {
            return false;
        }
    }

    public class WebView : View
    {
        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public string Url { get; private set; }
        // The page given to LoadDataWithBaseURL, which a real WebView would render.
        public string Data { get; private set; }

        public void SetWebViewClient(WebViewClient p_client)
        {
            WebViewClient = p_client;
        }

        public void LoadUrl(string p_url)
        {
            Url = p_url;
        }

        public void LoadDataWithBaseURL(string p_baseUrl, string p_data, string p_mimeType, string p_encoding, string p_historyUrl)
        {
            Data = p_data;
            Url = p_baseUrl;
        }
    }
}
