// Stand-in for Android.App of Mono.Android: activities run on the phone stand-in's Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Application : Context
    {
        public static Context Context => Host.App;
    }

    public class Activity : Context
    {
        public readonly List<View> Views = new List<View>();
        internal bool created;

        public Application Application => Host.App;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnDestroy() { }

        internal void Launch()
        {
            OnCreate(null);
            created = true;
        }

        /// <summary>
        /// Always true and changes nothing here, unlike Android, which applies the feature to the
        /// window.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        // Builds the screen from the app's layout file named like the Resource.Layout constant of that id.
        public void SetContentView(int layoutResID)
        {
            var resource = GetType().Assembly.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            string layout = Constants(resource, "Layout").First(f => (int)f.GetValue(null) == layoutResID).Name;
            var ids = Constants(resource, "Id");
            Views.Clear();
            foreach (var element in XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", layout + ".xml")).DescendantsAndSelf())
            {
                var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(View));
                view.owner = this;
                string id = Attribute(element, "id");
                if (id != null)
                {
                    view.Name = id.Substring(id.IndexOf('/') + 1);
                    view.Id = (int)ids.First(f => f.Name == view.Name).GetValue(null);
                }
                if (view is TextView text)
                {
                    text.Text = Attribute(element, "text") ?? "";
                    text.Hint = Attribute(element, "hint");
                }
                Views.Add(view);
            }
        }

        static FieldInfo[] Constants(Type resource, string kind) => resource.GetNestedType(kind).GetFields();

        static string Attribute(XElement element, string name) =>
            element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        public T FindViewById<T>(int id) where T : View => Views.FirstOrDefault(v => v.Id == id) as T;

        public void StartActivity(Type type) => Host.Start(type, this);

        /// <summary>
        /// Only records the intent's Data as shown text; Android starts an activity that handles
        /// the intent.
        /// </summary>
        public void StartActivity(Intent intent) => Host.Show(this, "Browser: " + intent.Data);

        public void Finish()
        {
            lock (Host.Ui)
            {
                if (run != Host.Run) return;
                Host.Activities.Remove(this);
            }
            OnDestroy();
            Host.OnChange?.Invoke();
        }

        /// <summary>
        /// Runs the action at once under the Ui lock; Android runs it at once only on the UI thread
        /// and otherwise queues it there.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            lock (Host.Ui) action();
        }
    }

    public class Notification
    {
        internal string title, text;

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context) { }

            public Builder SetContentTitle(string title)
            {
                notification.title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.text = text;
                return this;
            }

            /// <summary>
            /// Ignores the icon, which Android sets as the small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;

            public Notification Build() => notification;
        }
    }

    public class NotificationManager
    {
        internal Context context;

        // One id shows one notification: posting it again with the same text changes nothing.
        public void Notify(int id, Notification notification) =>
            Host.Show(context, "Notification " + id + ": " + notification.title + " | " + notification.text, id);
    }
}
