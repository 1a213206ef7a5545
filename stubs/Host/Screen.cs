// Stand-in for the device screen: reads the page's named views, lists and menu as text, and finds and drives views by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>
    /// Renders a page as text and drives its views by name. Names reflects over the fields of
    /// app-assembly types found on the page and its descendants, and maps each element to the first
    /// field name that holds it. Describe walks the visible children and prints named views with
    /// their values, list rows, unnamed buttons that have text and unnamed images with URI sources,
    /// followed by the toolbar and the menu. Find resolves a name to a named view, putting shown
    /// views first, or else to a toolbar item or a shown button with that text. FindInRow,
    /// SelectRow and SetProperty then act on lists that IsList detects and Rows reads.
    /// </summary>
    public class Row
    {
        public object Item { get; set; }
        public Element View { get; set; }
        public string Text { get; set; }
    }

    public static class Screen
    {
        public static string Describe(Page page, string menu)
        {
            var text = new StringBuilder();
            text.AppendLine($"== {page.GetType().Name} \"{page.Title}\"");
            var names = Names(page);
            Write(page, names, text);
            var toolbar = page.ToolbarItems.Select(t => "[" + t.Text + "]").ToList();
            if (toolbar.Count > 0)
            {
                text.AppendLine("  toolbar: " + string.Join(" ", toolbar));
            }
            if (menu != null)
            {
                text.AppendLine("  menu: " + menu);
            }
            return text.ToString();
        }

        static void Write(Element element, Dictionary<Element, string> names, StringBuilder text)
        {
            foreach (var child in Children(element))
            {
                if (child is VisualElement visual && !visual.IsVisible)
                {
                    continue;
                }
                var isList = IsList(child);
                if (!names.ContainsKey(child) && child is Button unnamed && !string.IsNullOrWhiteSpace(Value(unnamed)?.Trim()))
                {
                    text.AppendLine($"  - ({child.GetType().Name}): {Value(unnamed)}");
                }
                if (!names.ContainsKey(child) && child is Image picture && picture.Source is UriImageSource)
                {
                    text.AppendLine($"  - ({child.GetType().Name}): {Value(picture)}");
                }
                if (names.TryGetValue(child, out var name))
                {
                    var kind = child.GetType().Name;
                    if (isList)
                    {
                        var rows = Rows((View)child);
                        text.AppendLine($"  {name} ({kind}): {rows.Count} items");
                        for (int i = 0; i < rows.Count; i++)
                        {
                            text.AppendLine($"    [{i}] {rows[i].Text}");
                        }
                    }
                    else
                    {
                        var value = child is Layout && child is View tappable && tappable.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? Texts(child) : Value(child);
                        text.AppendLine(string.IsNullOrEmpty(value) ? $"  {name} ({kind})" : $"  {name} ({kind}): {value}");
                    }
                }
                if (!isList && !(child is Button))
                {
                    Write(child, names, text);
                }
            }
        }

        static string Value(Element element)
        {
            switch (element)
            {
                case Entry entry:
                    return entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                case Button button:
                    return string.IsNullOrWhiteSpace(button.Text) ? string.Join(" | ", Descendants(button).Select(Value).Where(t => !string.IsNullOrWhiteSpace(t))) : button.Text;
                case Switch toggle:
                    return toggle.IsToggled ? "on" : "off";
                case CheckBox check:
                    return check.IsChecked ? "checked" : "unchecked";
                case Picker picker:
                    return $"{(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)")} of {picker.Items.Count}";
                case DatePicker date:
                    return date.Date.ToString("yyyy-MM-dd");
                case TimePicker time:
                    return time.Time.ToString(@"hh\:mm");
                case Image image:
                    return image.Source is FileImageSource file ? file.File : image.Source is UriImageSource uri ? uri.Uri?.ToString() : null;
                case WebView web:
                    return web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? Shorten(html.Html) : null;
                case Label label:
                    return label.Text ?? label.FormattedText?.ToString();
                case Xamarin.Forms.Maps.Map map:
                    return Texts(map).Replace(Environment.NewLine, ", ");
            }
            var type = element.GetType();
            if (type.GetProperty("DataSource")?.GetValue(element) is IEnumerable source && type.GetProperty("SelectedIndex") != null)
            {
                return $"{type.GetProperty("Text")?.GetValue(element) ?? "(none)"} of {source.Cast<object>().Count()}";
            }
            foreach (var property in new[] { "Text", "IsOn", "IsChecked", "IsBusy", "SelectedIndex" })
            {
                var info = type.GetProperty(property);
                if (info != null && info.GetIndexParameters().Length == 0)
                {
                    return Convert.ToString(info.GetValue(element));
                }
            }
            return null;
        }

        static string Shorten(string text)
        {
            text = (text ?? "").Replace("\n", " ").Replace("\r", "");
            return text.Length > 100 ? text.Substring(0, 100) + "..." : text;
        }

        public static string Texts(Element element)
        {
            var parts = new List<string>();
            CollectTexts(element, parts);
            return string.Join(" | ", parts.Distinct());
        }

        static void CollectTexts(Element element, List<string> parts)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            var value = element is Label || element is Entry || element is Editor || element is Button || element is Switch ? Value(element) : null;
            if (!string.IsNullOrWhiteSpace(value))
            {
                parts.Add(value.Trim());
            }
            if (!(element is Button))
            {
                foreach (var child in Children(element))
                {
                    CollectTexts(child, parts);
                }
            }
        }

        static Dictionary<Element, string> Names(Element root)
        {
            var names = new Dictionary<Element, string>();
            foreach (var owner in new[] { root }.Concat(Descendants(root)))
            {
                var type = owner.GetType();
                if (type.Assembly != typeof(TeachersApp.App).Assembly)
                {
                    continue;
                }
                for (; type != null && type.Assembly == typeof(TeachersApp.App).Assembly; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element named && !names.ContainsKey(named))
                        {
                            names[named] = field.Name;
                        }
                    }
                }
            }
            return names;
        }

        public static Element Find(Page page, string name)
        {
            var found = Names(page).Where(n => n.Value == name).Select(n => n.Key).OrderBy(e => e is VisualElement v && IsShown(v) ? 0 : 1).FirstOrDefault();
            return found ?? page.ToolbarItems.FirstOrDefault(t => t.Text == name)
                ?? (Element)Descendants(page).OfType<Button>().FirstOrDefault(b => IsShown(b) && Value(b) == name);
        }

        public static bool IsShown(VisualElement element)
        {
            for (Element e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement visual && !visual.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

        static IEnumerable<Element> Children(Element element)
        {
            var children = ((IElementController)element).LogicalChildren.ToList();
            if (element.GetType().GetProperty("Content")?.GetValue(element) is View content && !children.Contains(content))
            {
                children.Add(content);
            }
            foreach (var property in new[] { "ContentView", "DrawerContentView" })
            {
                if (element.GetType().GetProperty(property)?.GetValue(element) is View part && !children.Contains(part))
                {
                    children.Add(part);
                }
            }
            return children;
        }

        public static IEnumerable<Element> Descendants(Element root)
        {
            foreach (var child in Children(root))
            {
                yield return child;
                foreach (var below in Descendants(child))
                {
                    yield return below;
                }
            }
        }

        static bool IsList(Element element) =>
            element is ListView || element is ItemsView || (element is Layout && element.GetType().GetProperty("ItemsSource") != null && element.GetType().GetProperty("DisplayMemberPath") == null)
            || element is Layout && BindableLayout.GetItemsSource(element) != null;

        public static IEnumerable<View> Lists(Element root) => Descendants(root).Where(IsList).Cast<View>();

        public static List<Row> Rows(View list)
        {
            switch (list)
            {
                case ListView listView:
                    var cells = listView.IsGroupingEnabled
                        ? Enumerable.Range(0, listView.TemplatedItems.Count).SelectMany(g => ((ITemplatedItemsList<Cell>)listView.TemplatedItems).GetGroup(g).Cast<Cell>())
                        : listView.TemplatedItems.Cast<Cell>();
                    return cells.Select(c => new Row { Item = c.BindingContext, View = c, Text = CellText(c) }).ToList();
                case ItemsView itemsView:
                    var items = itemsView.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();
                    return items.Select(item =>
                    {
                        var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
                        var view = template?.CreateContent() as View;
                        if (view != null)
                        {
                            view.BindingContext = item;
                        }
                        return new Row { Item = item, View = view, Text = view == null ? item?.ToString() : Texts(view) };
                    }).ToList();
                default:
                    var rows = list is ContentView grid && grid.Content is Layout panel ? panel : (Layout)list;
                    var byColumn = list.GetType().GetProperty("Columns") != null;
                    return rows.Children.OfType<View>().Select(v => new Row
                    {
                        Item = v.BindingContext,
                        View = v,
                        Text = byColumn && v is Layout<View> cells ? string.Join(" | ", cells.Children.Where(c => c.IsVisible).Select(Texts)) : Texts(v)
                    }).ToList();
            }
        }

        static string CellText(Cell cell)
        {
            var actions = string.Concat(cell.ContextActions.Select(m => " [" + m.Text + "]"));
            switch (cell)
            {
                case TextCell textCell:
                    return string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t))) + actions;
                case ViewCell viewCell:
                    return Texts(viewCell.View) + actions;
                default:
                    return cell.BindingContext?.ToString() + actions;
            }
        }

        public static Element FindInRow(View list, int row, string name)
        {
            var rows = Rows(list);
            if (row < 0 || row >= rows.Count)
            {
                return null;
            }
            if (rows[row].View is Cell withActions && withActions.ContextActions.FirstOrDefault(m => m.Text == name) is MenuItem action)
            {
                return action;
            }
            var root = rows[row].View is ViewCell cell ? cell.View : rows[row].View;
            foreach (var element in new[] { root }.Concat(Descendants(root)))
            {
                if (NameScope.GetNameScope(element) is INameScope scope && scope.FindByName(name) is Element found)
                {
                    return found;
                }
            }
            var columns = (list.GetType().GetProperty("Columns")?.GetValue(list) as IEnumerable)?.Cast<object>()
                .Where(c => !(c.GetType().GetProperty("IsHidden")?.GetValue(c) is true))
                .Select(c => c.GetType().GetProperty("MappingName")?.GetValue(c) as string).ToList();
            var cells = (root as Layout<View>)?.Children;
            for (int i = 0; columns != null && cells != null && i < Math.Min(columns.Count, cells.Count); i++)
            {
                var input = columns[i] == name ? new Element[] { cells[i] }.Concat(Descendants(cells[i])).FirstOrDefault(e => e is InputView || e is Switch) : null;
                if (input != null)
                {
                    return input;
                }
            }
            return Descendants(root).OfType<Button>().FirstOrDefault(b => Value(b) == name);
        }

        public static void SelectRow(Element element, int index)
        {
            var list = element as View;
            var rows = list != null && IsList(list) ? Rows(list) : null;
            if (rows == null || index < 0 || index >= rows.Count)
            {
                throw new ArgumentException("no row " + index);
            }
            switch (list)
            {
                case ListView listView:
                    listView.NotifyRowTapped(index, (Cell)rows[index].View);
                    break;
                case SelectableItemsView selectable:
                    selectable.SelectedItem = rows[index].Item;
                    break;
                default:
                    var view = (View)rows[index].View;
                    var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                    if (taps.Count == 0)
                    {
                        SetProperty(list, "SelectedItem", rows[index].Item);
                    }
                    foreach (var tap in taps)
                    {
                        tap.SendTapped(view);
                    }
                    break;
            }
        }

        public static void SetProperty(Element element, string name, object value)
        {
            var property = element.GetType().GetProperty(name) ?? throw new ArgumentException(element.GetType().Name + " has no " + name);
            property.SetValue(element, value);
        }
    }
}
