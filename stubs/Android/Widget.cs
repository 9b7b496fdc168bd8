// Stand-in for the views of Mono.Android (Android.Views, Android.Widget): plain objects that the phone
// stand-in shows and lets a person type into, tap and pick from.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum WindowFeatures { NoTitle = 1 }

    public enum SoftInput { AdjustPan = 32 }

    public class View
    {
        public int Id { get; set; }
        public string Name;
        internal Activity owner;
        public Drawable Background { get; } = new Drawable();
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        /// <summary>
        /// Always true and shows or hides nothing here; Android gives whether the visibility
        /// changed.
        /// </summary>
        public bool SetVisible(bool visible, bool restart) => true;
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        string text = "";
        public string Hint;

        // A text the app sets once its screen is up (a status) is shown to the person.
        public string Text
        {
            get => text;
            set
            {
                bool changed = text != value;
                text = value;
                if (changed && owner.created && !(this is EditText)) Host.Show(owner, Name + ": " + value);
            }
        }
    }

    public class EditText : TextView { }

    public class Button : TextView
    {
        public event EventHandler Click;

        /// <summary>
        /// Always true here; Android gives true only when a click listener was called.
        /// </summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    public class ProgressBar : View
    {
        public int Progress { get; set; }
    }

    public class ArrayAdapter
    {
        public IList Items;

        public void SetDropDownViewResource(int resource) { }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        /// <summary>
        /// The context and text view resource are ignored here; Android lays out each item with
        /// that resource.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) => Items = (IList)objects;
    }

    public class Spinner : View
    {
        ArrayAdapter adapter;
        int position = -1;

        public ArrayAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                position = value.Items.Count > 0 ? 0 : -1;
            }
        }

        public object SelectedItem => position >= 0 && position < adapter.Items.Count ? adapter.Items[position] : null;

        public void SetSelection(int position)
        {
            if (position >= 0 && position < adapter.Items.Count) this.position = position;
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        Context context;
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration) =>
            new Toast { context = context, text = text };

        public void Show() => Host.Show(context, "Toast: " + text);
    }
}
