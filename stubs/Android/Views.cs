// Stand-in for Mono.Android's Android.Views, .Views.InputMethods, .Widget, .Webkit and
// Android.Support.V4.Widget: the views that the app's layouts and code use, with the state that
// the device prints and the taps that it passes on.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum Keycode { Back = 4 }

    [Flags]
    public enum GravityFlags { Left = 3 }

    public class KeyEvent { }

    public class View
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public object Tag { get; set; }
        /// <summary>The stand-in's name of the view: its id in the layout, typed in the device's commands.</summary>
        public string Name { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>
        /// This is always null in this stub, unlike Android, which returns the window's token once
        /// the view is attached.
        /// </summary>
        public IBinder WindowToken => null;
        public ViewGroup Parent { get; internal set; }
        public event EventHandler Click;

        /// <summary>
        /// Padding is ignored in this stub, where Android stores it and uses it in layout.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void ClearFocus() { }
        public View FindViewById(int id) => FindViewById<View>(id);

        public T FindViewById<T>(int id) where T : View
        {
            if (Id == id && this is T found) return found;
            foreach (var child in Children)
                if (child.FindViewById<T>(id) is T t) return t;
            return null;
        }

        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();
        internal virtual IEnumerable<View> ShownChildren => Children;
        internal virtual string Describe() => "";
        internal virtual void Tap() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        internal override IEnumerable<View> Children => children;

        public void AddView(View child)
        {
            // A child that already has a parent is moved here, whereas Android throws
            // IllegalStateException when adding a view that has a parent.
            child.Parent?.children.Remove(child);
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            foreach (var child in children) child.Parent = null;
            children.Clear();
        }

        public class LayoutParams
        {
            public const int FillParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; }
            public int Height { get; }
        }
    }

    public class LayoutInflater
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        /// <summary>
        /// The root is ignored and the view is never attached to it, unlike Android, where this
        /// overload adds the inflated view to a non-null root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => context.Phone.Inflate(context, resource);
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
    }

    public class RadioGroup : LinearLayout { public RadioGroup(Context context) : base(context) { } }

    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }

    public class TextView : View
    {
        Color? color;
        public TextView(Context context) : base(context) { }
        public string Text { get; set; } = "";
        public GravityFlags Gravity { get; set; }
        public void SetText(int resId) => Text = Context.GetString(resId);
        public void SetTextColor(Color color) => this.color = color;
        internal override string Describe() => "\"" + Text + "\"" + (color != null ? " color=" + color : "");
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public bool Checked { get; set; }

        internal override void Tap()
        {
            Checked = !Checked;
            base.Tap();
        }

        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }

    public class ToggleButton : CompoundButton { public ToggleButton(Context context) : base(context) { } }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        internal override void Tap()
        {
            if (Parent is RadioGroup group)
                foreach (var other in group.Children.OfType<RadioButton>()) other.Checked = false;
            Checked = false;
            base.Tap();
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        /// <summary>What the view shows: @drawable/name of a resource or the address of a loaded image.</summary>
        public string Image { get; set; }
        public void SetImageResource(int resId) => Image = "@drawable/" + Context.Resources.Name("Drawable", resId);
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => Image = drawable?.ToString();
        internal override string Describe() => Image == null ? "" : "image=" + Image;
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual object GetItem(int position) => null;
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override object GetItem(int position) => this[position];
    }

    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly IList<T> items;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            items = objects;
        }

        /// <summary>
        /// The drop-down resource is ignored in this stub, while Android uses it for the drop-down
        /// rows.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public override long GetItemId(int position) => position;
        /// <summary>
        /// The constructor's resource id and convertView are both ignored, and a new TextView is
        /// made on every call, whereas Android inflates the given resource and can reuse
        /// convertView.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = items[position]?.ToString() };
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    public class AbsListView : AdapterView
    {
        public AbsListView(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public BaseAdapter Adapter { get; set; }
        public bool FastScrollEnabled { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public void InvalidateViews() { }

        /// <summary>A row for each item, as the adapter makes it.</summary>
        internal override IEnumerable<View> ShownChildren =>
            Enumerable.Range(0, Adapter?.Count ?? 0).Select(i => Adapter.GetView(i, null, this)).Where(v => v != null).ToList();

        internal void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(position));
    }

    public class Spinner : AdapterView
    {
        int selected;
        public Spinner(Context context) : base(context) { }
        public BaseAdapter Adapter { get; set; }
        public object SelectedItem => Adapter != null && selected < Adapter.Count ? Adapter.GetItem(selected) : null;
        public void SetSelection(int position) => selected = position;
        public void SetSelection(int position, bool animate) => selected = position;
        internal override string Describe() => Adapter == null ? "" : "selected=\"" + SelectedItem + "\" (" + Adapter.Count + " items)";
    }
}

namespace Android.Webkit
{
    using Android.Views;

    public class WebViewClient { }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebView : View
    {
        readonly List<string> history = new List<string>();
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        /// <summary>
        /// The client is ignored in this stub, where Android routes page events through it.
        /// </summary>
        public void SetWebViewClient(WebViewClient client) { }
        public void LoadUrl(string url) => history.Add(url);
        public bool CanGoBack() => history.Count > 1;
        /// <summary>
        /// With an empty history this throws ArgumentOutOfRangeException, unlike Android, where
        /// going back with no history does nothing.
        /// </summary>
        public void GoBack() => history.RemoveAt(history.Count - 1);
        internal override string Describe() => history.Count == 0 ? "" : "url=" + history.Last();
    }
}

namespace Android.Support.V4.Widget
{
    using Android.Views;

    /// <summary>Stand-in for the support library's DrawerLayout: the first child is the content, the others are drawers shown while open.</summary>
    public class DrawerLayout : ViewGroup
    {
        readonly HashSet<View> open = new HashSet<View>();
        public DrawerLayout(Context context) : base(context) { }
        public void OpenDrawer(View drawer) => open.Add(drawer);
        public void CloseDrawer(View drawer) => open.Remove(drawer);
        internal override IEnumerable<View> ShownChildren => Children.Where((child, i) => i == 0 || open.Contains(child));
    }
}
