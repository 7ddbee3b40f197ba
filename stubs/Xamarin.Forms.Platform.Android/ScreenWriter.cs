// Stands in for the renderers of Xamarin.Forms.Platform.Android (LabelRenderer, EntryRenderer,
// ButtonRenderer, ListViewRenderer, WebViewRenderer, ...): instead of native views it writes the
// page as text, one numbered line per visible element in layout order (Grid children by row, then
// column; IsVisible=false subtrees skipped). Elements that a tap reaches (TapGestureRecognizer)
// show as one "tap" line with the texts inside them; list views show one line per row, built from
// the row's cell, with the row's own tappable elements numbered below it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms.Internals;
using InputKitCheckBox = Plugin.InputKit.Shared.Controls.CheckBox;
using InputKitRadioButton = Plugin.InputKit.Shared.Controls.RadioButton;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>One numbered element of the last screen.</summary>
    public class ScreenItem
    {
        public int Number { get; set; }

        /// <summary>label, entry, editor, button, image, tap, picker, date, time,
        /// checkbox, radio, progress, chart, calendar, list, web</summary>
        public string Kind { get; set; }

        /// <summary>The x:Name (or StyleId) of the element, when it has one.</summary>
        public string Name { get; set; }

        /// <summary>The element's text as shown (label text, button text, texts inside a tap area).</summary>
        public string Text { get; set; }

        public object Element { get; set; }

        public bool Tappable { get; set; }
    }

    class ScreenWriter
    {
        static readonly Assembly formsAssembly = typeof(Element).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> elementFields = new Dictionary<Type, FieldInfo[]>();
        static readonly FieldInfo nameScopeNames = typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly Dictionary<object, string> names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
        readonly HashSet<object> scanned = new HashSet<object>(ReferenceEqualityComparer.Instance);
        readonly List<Line> lines = new List<Line>();
        readonly Func<WebView, string> webText;

        public ScreenWriter(Func<WebView, string> webText)
        {
            this.webText = webText;
        }

        public List<ScreenItem> Items { get; } = new List<ScreenItem>();

        public string Text
        {
            get
            {
                var text = new StringBuilder();
                foreach (var line in lines)
                {
                    if (line.Item != null)
                    {
                        text.Append(line.Item.Number).Append(' ');
                    }
                    text.Append(' ', line.Indent).Append(line.Text).Append('\n');
                }
                return text.ToString();
            }
        }

        public void Page(Page page, string tag)
        {
            Scan(page);
            var title = string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"";
            AddLine(null, "== " + page.GetType().Name + title + (tag == null ? "" : " (" + tag + ")"), 0);
            if (page is ContentPage content && content.Content != null)
            {
                Visit(content.Content, null, 0);
            }
            if (page.IsBusy)
            {
                AddLine(null, "-- busy", 0);
            }
        }

        public void Note(string text)
        {
            AddLine(null, text, 0);
        }

        void Visit(Element element, Collector collector, int indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            Scan(element);
            string name = NameOf(element);
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    collector?.Add(text);
                    if (HasTap(label))
                    {
                        Emit(label, "label", name, Quote(text) + " (tap)", text, true, indent);
                    }
                    else if (collector == null && !string.IsNullOrWhiteSpace(text))
                    {
                        Emit(label, "label", name, Quote(text), text, false, indent);
                    }
                    return;
                case Entry entry:
                    Emit(entry, "entry", name, InputText(entry, entry.IsPassword), entry.Text, false, indent);
                    return;
                case Editor editor:
                    Emit(editor, "editor", name, InputText(editor, false), editor.Text, false, indent);
                    return;
                case Button button:
                    Emit(button, "button", name, Quote(button.Text), button.Text, true, indent);
                    return;
                // An image with no TapGestureRecognizer that sits outside a tap area produces no
                // line at all. An image inside a tap area only adds its file name to that area's
                // text. On Android, ImageRenderer draws every visible image.
                case Image image:
                    if (HasTap(image))
                    {
                        Emit(image, "image", name, Quote(ImageName(image.Source)) + " (tap)", ImageName(image.Source), true, indent);
                    }
                    else if (collector != null && collector.WantsImages)
                    {
                        collector.Add("[" + ImageName(image.Source) + "]");
                    }
                    return;
                case Picker picker:
                    var items = string.Join(" | ", picker.Items);
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? Quote(picker.Items[picker.SelectedIndex]) : "none";
                    Emit(picker, "picker", name, (string.IsNullOrEmpty(picker.Title) ? "" : Quote(picker.Title) + " ")
                        + "[" + items + "] selected " + selected, picker.Title, false, indent);
                    return;
                case DatePicker date:
                    Emit(date, "date", name, date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), null, false, indent);
                    return;
                case TimePicker time:
                    Emit(time, "time", name, time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture), null, false, indent);
                    return;
                case CheckBox check:
                    Emit(check, "checkbox", name, check.IsChecked ? "[x]" : "[ ]", null, true, indent);
                    return;
                case InputKitCheckBox kitCheck:
                    Emit(kitCheck, "checkbox", name, (kitCheck.IsChecked ? "[x] " : "[ ] ") + Quote(kitCheck.Text), kitCheck.Text, true, indent);
                    return;
                case InputKitRadioButton kitRadio:
                    Emit(kitRadio, "radio", name, (kitRadio.IsChecked ? "(o) " : "( ) ") + Quote(kitRadio.Text), kitRadio.Text, true, indent);
                    return;
                case ProgressBar progress:
                    Emit(progress, "progress", name, Math.Round(progress.Progress * 100) + "%", null, false, indent);
                    return;
                case Microcharts.Forms.ChartView chart:
                    var entries = chart.Chart?.Entries ?? Enumerable.Empty<Microcharts.Entry>();
                    Emit(chart, "chart", name, string.Join(" | ", entries.Select(e => (e.Label ?? "") + ": "
                        + (e.ValueLabel ?? e.Value.ToString(CultureInfo.InvariantCulture)))), null, false, indent);
                    return;
                case XamForms.Controls.Calendar calendar:
                    Emit(calendar, "calendar", name, CalendarText(calendar), null, false, indent);
                    return;
                case ListView list:
                    List(list, name, indent);
                    return;
                case WebView web:
                    var page = webText(web) ?? "";
                    Emit(web, "web", name, "", page, false, indent);
                    foreach (var textLine in page.Split('\n').Where(l => l.Length > 0))
                    {
                        AddLine(null, "    " + textLine, indent);
                    }
                    return;
            }
            if (element is View view && HasTap(view))
            {
                // A tap area: one line with the texts inside; its own interactive children follow.
                var inner = new Collector(collector, true);
                var line = Emit(view, "tap", name, "", null, true, indent);
                Children(element, inner, indent);
                line.Item.Text = inner.Text;
                line.Text = "tap" + (name == null ? "" : " " + name) + " " + view.GetType().Name
                    + (inner.Text.Length > 0 ? ": " + inner.Text : "");
                return;
            }
            Children(element, collector, indent);
        }

        void Children(Element element, Collector collector, int indent)
        {
            IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
            if (element is Grid)
            {
                // Grid children are ordered by row, then column, then declaration order. Spans,
                // row and column sizes and overlapping cells play no part, unlike the Android
                // layout, which measures and places each child.
                children = children.Select((c, i) => new { c, i })
                    .OrderBy(x => x.c is BindableObject b ? Grid.GetRow(b) : 0)
                    .ThenBy(x => x.c is BindableObject b ? Grid.GetColumn(b) : 0)
                    .ThenBy(x => x.i).Select(x => x.c);
            }
            foreach (var child in children.ToList())
            {
                Visit(child, collector, indent);
            }
        }

        void List(ListView list, string name, int indent)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var rows = new List<Cell>();
            for (int i = 0; i < templated.Count; i++)
            {
                rows.Add(templated[i]);
            }
            Emit(list, "list", name, "(" + rows.Count + (rows.Count == 1 ? " row)" : " rows)"), null, false, indent);
            for (int i = 0; i < rows.Count; i++)
            {
                var row = new Collector(null, false);
                var line = AddLine(null, "", indent + 4);
                Cell(rows[i], row, indent + 6);
                line.Text = "[" + i + "] " + row.Text;
            }
        }

        void Cell(Cell cell, Collector row, int indent)
        {
            Scan(cell);
            // Only a ViewCell's content is visited. A TextCell, ImageCell, SwitchCell or EntryCell
            // leaves its row's text empty, whereas Android's cell renderers show their text and
            // controls.
            if (cell is ViewCell view && view.View != null)
            {
                Visit(view.View, row, indent);
            }
        }

        Line Emit(object element, string kind, string name, string shown, string text, bool tappable, int indent)
        {
            var item = new ScreenItem { Number = Items.Count + 1, Kind = kind, Name = name, Text = text, Element = element, Tappable = tappable };
            Items.Add(item);
            return AddLine(item, kind + (name == null ? "" : " " + name) + (string.IsNullOrEmpty(shown) ? "" : " " + shown), indent);
        }

        Line AddLine(ScreenItem item, string text, int indent)
        {
            var line = new Line { Item = item, Text = text, Indent = indent };
            lines.Add(line);
            return line;
        }

        // The x:Name of an element: its StyleId, else the name its page's (or custom view's)
        // generated field or name scope gives it.
        string NameOf(object element)
        {
            if (element is Element e && !string.IsNullOrEmpty(e.StyleId))
            {
                return e.StyleId;
            }
            return names.TryGetValue(element, out var name) ? name : null;
        }

        void Scan(Element element)
        {
            if (!scanned.Add(element))
            {
                return;
            }
            if (NameScope.GetNameScope(element) is NameScope scope && nameScopeNames?.GetValue(scope) is Dictionary<string, object> scoped)
            {
                foreach (var pair in scoped)
                {
                    names.TryAdd(pair.Value, pair.Key);
                }
            }
            var type = element.GetType();
            if (type.Assembly == formsAssembly)
            {
                return;
            }
            FieldInfo[] fields;
            lock (elementFields)
            {
                if (!elementFields.TryGetValue(type, out fields))
                {
                    var found = new List<FieldInfo>();
                    for (var t = type; t != null && t.Assembly != formsAssembly; t = t.BaseType)
                    {
                        found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            .Where(f => typeof(Element).IsAssignableFrom(f.FieldType) && !f.Name.Contains('<')));
                    }
                    elementFields[type] = fields = found.ToArray();
                }
            }
            foreach (var field in fields)
            {
                if (field.GetValue(element) is Element value)
                {
                    names.TryAdd(value, field.Name);
                }
            }
        }

        public static string LabelText(Label label)
        {
            if (label.FormattedText != null && label.FormattedText.Spans.Count > 0)
            {
                return OneLine(string.Concat(label.FormattedText.Spans.Select(s => s.Text)));
            }
            return OneLine(label.Text);
        }

        static string InputText(InputView input, bool password)
        {
            var text = input.Text ?? "";
            var shown = password ? "(password) " + Quote(new string('*', text.Length)) : Quote(text);
            var placeholder = input.Placeholder;
            if (!string.IsNullOrEmpty(placeholder))
            {
                shown += " placeholder " + Quote(placeholder);
            }
            return shown;
        }

        static string CalendarText(XamForms.Controls.Calendar calendar)
        {
            return (calendar.SelectedDate ?? DateTime.Today).ToString("MMMM yyyy", CultureInfo.InvariantCulture) + ", selected "
                + (calendar.SelectedDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? "none");
        }

        public static bool HasTap(object element)
        {
            return element is IGestureRecognizers g && g.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        }

        public static string ImageName(ImageSource source)
        {
            // Only a FileImageSource yields a name. A UriImageSource or StreamImageSource shows as
            // an empty name, while the Android renderers load and display those sources too.
            return (source as FileImageSource)?.File ?? "";
        }

        static string OneLine(string text)
        {
            return text?.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", " / ");
        }

        public static string Quote(string text)
        {
            return "\"" + OneLine(text ?? "") + "\"";
        }

        class Line
        {
            public ScreenItem Item;
            public string Text;
            public int Indent;
        }

        /// <summary>Gathers the texts of a row or a tap area; its parent gathers them too.</summary>
        class Collector
        {
            readonly Collector parent;
            readonly List<string> texts = new List<string>();

            public Collector(Collector parent, bool wantsImages)
            {
                this.parent = parent;
                WantsImages = wantsImages;
            }

            public bool WantsImages { get; }

            public string Text => string.Join(" | ", texts);

            public void Add(string text)
            {
                if (!string.IsNullOrWhiteSpace(text))
                {
                    texts.Add(text.Trim());
                    parent?.Add(text);
                }
            }
        }
    }
}
