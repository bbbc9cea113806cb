/*
 * Shows one full-screen WebView whose HTML comes from a Razor view built over a MainModel of
 * stored scores. The page reports a finished run by navigating to a "valmenia:" link. The WebView
 * client passes that link's query to the same model instance the view was built from, which saves
 * the score. The client then runs update_scores in the page with the refreshed lists, so what the
 * page shows follows what is stored.
 */
using System;
using System.Linq;
using System.Web;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MobileTraining.Models;
using MobileTraining.Views;

namespace MobileTraining
{
    [Activity(Label = "VALMENIA Mobile Training", MainLauncher = true)]
    public class MainActivity : Activity
    {
        MainModel m_model;
        /// <summary>
        /// Intercepts navigation so the page can report scores through the "valmenia:" scheme
        /// instead of loading a page.
        /// </summary>
        class HybridWebViewClient : WebViewClient
        {
            MainModel m_model;

            public HybridWebViewClient(MainModel p_model) {
                m_model = p_model;
            }

            [Obsolete]
            public override bool ShouldOverrideUrlLoading(WebView p_webView, string p_url)
            {
                var prefix = "valmenia:";
                // Returning false lets the WebView load any other URL itself; returning true at
                // the end marks this link as handled, so no page is loaded for it.
                if (!p_url.StartsWith(prefix)) {
                    return false;
                }

                // For "valmenia:put_score?score=120&level=2&challenge=1&started=1000", split[0] is
                // "put_score" and split[1] is the query text given to ParseQueryString.
                var split = p_url.Substring(prefix.Length).Split('?');
                // Only "put_score" with a query string stores a score, but every "valmenia:" link
                // still gets the score lists pushed back.
                if (split[0] == "put_score" && split.Length > 1)
                {
                    System.Collections.Specialized.NameValueCollection queryString = HttpUtility.ParseQueryString(split[1]);

                    m_model.PutScore(queryString);
                }

                p_webView.LoadUrl("javascript: " + String.Join(" ", m_model.GetJavascriptScores()));

                return  true;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);
            var webView = FindViewById<WebView>(Resource.Id.webView);
            webView.Settings.JavaScriptEnabled = true;

            // The page's base URL below is a file URL, so this lets its scripts read other file
            // URLs such as asset files.
            webView.Settings.AllowFileAccessFromFileURLs = true;

            webView.Settings.UseWideViewPort = true;
            webView.Settings.LoadWithOverviewMode = true;

            // Zoom is set before the model is handed to the view generator below.
            m_model = new MainModel() { Zoom = 1.0f };

            webView.SetWebViewClient(new HybridWebViewClient(m_model));

            var viewGenerator = new RazorView() { Model = m_model };
            var data = viewGenerator.GenerateString();

            // With the asset base URL, relative script, style and image paths in the generated
            // HTML resolve to files in the app's assets folder.
            webView.LoadDataWithBaseURL("file:///android_asset/", data, "text/html", "UTF-8", null);
        }
    }
}
