// Stand-in for the phone: it starts the app's activity marked MainLauncher = true on the Android stand-in,
// prints the shown screen and what the app shows meanwhile, and lets a person use the screens with typed
// commands. Arguments: the Wi-Fi networks in range, the first being the one the phone is on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Stubs
{
    public class Phone
    {
        public Phone(string dataDir, params string[] networksInRange) => Host.Reset(dataDir, networksInRange);

        public static Type Launcher(Assembly app) =>
            app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        public View View(string name)
        {
            lock (Host.Ui) return Host.Top?.Views.FirstOrDefault(v => v.Name == name);
        }

        public void Type(string name, string text)
        {
            lock (Host.Ui) ((EditText)View(name)).Text = text;
        }

        public void Tap(string name)
        {
            lock (Host.Ui) ((Button)View(name)).PerformClick();
        }

        public void Pick(string name, string item)
        {
            lock (Host.Ui)
            {
                var spinner = (Spinner)View(name);
                spinner.SetSelection(spinner.Adapter.Items.IndexOf(item));
            }
        }

        public static string Screen()
        {
            lock (Host.Ui)
            {
                var top = Host.Top;
                if (top == null) return "== the app is closed ==";
                var lines = new List<string> { "== " + top.GetType().GetCustomAttribute<ActivityAttribute>().Label + " ==" };
                foreach (var view in top.Views.Where(v => v.Name != null))
                    lines.Add("  " + view.Name + Describe(view));
                return string.Join(Environment.NewLine, lines);
            }
        }

        static string Describe(View view) => view switch
        {
            Button button => " [" + button.Text + "]",
            EditText field => " (" + field.Hint + "): " + field.Text,
            TextView text => ": " + text.Text,
            Spinner spinner => ": " + string.Join(" | ", spinner.Adapter?.Items.Cast<object>() ?? new object[0]) + " (chosen: " + spinner.SelectedItem + ")",
            ProgressBar bar => ": " + bar.Progress + "%",
            _ => ""
        };

        static void Main(string[] args)
        {
            string dataDir = Environment.GetEnvironmentVariable("DRADARA_PHONE_DATA") ?? Path.Combine(AppContext.BaseDirectory, "phone-data");
            var phone = new Phone(dataDir, args);
            Activity shown = null;
            Host.OnShow = Console.WriteLine;
            Host.OnChange = () =>
            {
                if (Host.Top == shown) return;
                shown = Host.Top;
                Console.WriteLine(Screen());
            };
            Console.WriteLine("Commands: type <id> <text> | tap <id> | pick <id> <item> | show | quit");
            Host.Start(Launcher(Assembly.Load("DradaRaDroid")));
            for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            {
                var words = line.Trim().Split(' ', 3);
                try
                {
                    switch (words[0])
                    {
                        case "type": phone.Type(words[1], words.Length > 2 ? words[2] : ""); break;
                        case "tap": phone.Tap(words[1]); break;
                        case "pick": phone.Pick(words[1], words[2]); break;
                        case "show": Console.WriteLine(Screen()); break;
                        default: Console.WriteLine("Commands: type <id> <text> | tap <id> | pick <id> <item> | show | quit"); break;
                    }
                }
                catch (Exception e) when (e is InvalidCastException || e is NullReferenceException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine("No such view on this screen: " + line);
                }
            }
            Environment.Exit(0);
        }
    }
}
