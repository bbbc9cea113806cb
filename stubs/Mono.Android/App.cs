// Stands in for Android's framework (Android.App, Android.OS, Android.Runtime, Android.Views,
// Android.Widget): only the members that the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity p_activity, Bundle p_icicle)
        {
            p_activity.OnCreate(p_icicle);
        }
    }

    public class Activity : Context
    {
        Dictionary<int, View> m_views = new Dictionary<int, View>();

        protected internal virtual void OnCreate(Bundle p_savedInstanceState)
        {
        }

        // Nothing is drawn, so there is no title to hide.
        public bool RequestWindowFeature(WindowFeatures p_featureId)
        {
            return true;
        }

        /// <summary>
        /// Inflates Resources/layout/NAME.axml from the program's folder, NAME being the field of
        /// the app's Resource.Layout that holds p_layoutResID. Each element's android:id names a
        /// field of Resource.Id, under whose value its view is kept.
        /// </summary>
        public void SetContentView(int p_layoutResID)
        {
            var name = ResourceClass("Layout").GetFields().First(f => (int)f.GetValue(null) == p_layoutResID).Name;
            var layout = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".axml"));
            XNamespace android = "http://schemas.android.com/apk/res/android";

            m_views.Clear();
            foreach (var element in layout.Descendants())
            {
                var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
                var view = (View)Activator.CreateInstance(type);
                var id = (string)element.Attribute(android + "id");

                if (id != null)
                {
                    m_views[(int)ResourceClass("Id").GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null)] = view;
                }
            }
        }

        public T FindViewById<T>(int p_id) where T : View
        {
            return m_views.TryGetValue(p_id, out var view) ? (T)view : null;
        }

        Type ResourceClass(string p_kind)
        {
            return GetType().Assembly.GetTypes().First(t => t.Name == p_kind && t.DeclaringType?.Name == "Resource");
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // With no library projects there is nothing to renumber.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Views
{
    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public class View
    {
    }
}

namespace Android.Widget
{
    public class LinearLayout : Android.Views.View
    {
    }
}
