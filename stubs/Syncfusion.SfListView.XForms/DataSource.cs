// Stand-in for the Syncfusion data source behind the list view: the filter that picks its items and the group descriptors that sort them into groups.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Syncfusion.DataSource
{
    public class GroupDescriptor
    {
        public string PropertyName { get; set; }
        public Func<object, object> KeySelector { get; set; }

        public object GetKey(object item)
        {
            if (KeySelector != null)
            {
                return KeySelector(item);
            }
            if (item == null || string.IsNullOrEmpty(PropertyName))
            {
                return null;
            }
            var type = item.GetType();
            return type.GetProperty(PropertyName)?.GetValue(item) ?? type.GetField(PropertyName)?.GetValue(item);
        }
    }

    public class GroupResult
    {
        public GroupResult(object key, IList<object> items)
        {
            Key = key;
            Items = items;
        }

        public object Key { get; }
        public IList<object> Items { get; }
        public int Count => Items.Count;

        public override string ToString() => Key?.ToString();
    }

    /// <summary>
    /// Applies neither Filter nor GroupDescriptors to any items and only raises Changed, whereas
    /// the Syncfusion DataSource builds the filtered, grouped view itself.
    /// </summary>
    public class DataSource
    {
        public DataSource()
        {
            GroupDescriptors.CollectionChanged += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<GroupDescriptor>();
        public Predicate<object> Filter { get; set; }

        internal event EventHandler Changed;

        public void RefreshFilter() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
