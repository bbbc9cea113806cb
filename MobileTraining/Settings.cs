/*
 * Holds the app's score strings in one static instance and moves them to and from private shared
 * preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.App;

namespace MobileTraining
{
    public class Settings
    {
        public static Settings Default { get; private set; }

        static Settings()
        {
            Default = new Settings();
        }
        
        public List<String> Scores { get; set; }
        
        public Settings()
        {
            
        }

        public void Save() {
			var editor = Application.Context.GetSharedPreferences ("VALMENIA.Mobile.Training", FileCreationMode.Private).Edit ();

			// A string set keeps neither order nor duplicates, so identical entries collapse into
			// one and readers must sort.
			editor.PutStringSet ("Scores", Scores);

			editor.Commit ();
        }

        public void Load() {
			var prefs = Application.Context.GetSharedPreferences ("VALMENIA.Mobile.Training", FileCreationMode.Private);

            // A missing key yields an empty list.
            Scores = prefs.GetStringSet("Scores", new List<String>()).ToList();
        }
    }
}
