/*
 * Keeps a RadGridView's column headers showing the values of same-named properties on the grid's
 * DataContext. At construction it records each column's Header binding path and subscribes to
 * DataContextChanged and to the data view's PropertyChanged. It then sets each Header by
 * reflection. A DataContext change moves the PropertyChanged subscription and refreshes all
 * columns. A PropertyChanged refreshes only the columns whose recorded path matches. Dispose
 * removes both subscriptions, so the data view no longer refers to this helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace O4W.View
{
  public class TelerikRadGridViewBindColumnHeaders : IDisposable
  {
    private readonly RadGridView _rgv;
    /// <summary>
    /// Maps each column to its Header binding path, or null when Header is not bound. It is filled
    /// only at construction, so columns added later are never refreshed.
    /// </summary>
    private readonly Dictionary<GridViewColumn, string> _columnVsHeaderBindingProperty = new Dictionary<GridViewColumn, string>();

    public TelerikRadGridViewBindColumnHeaders(RadGridView rgv)
    {
      _rgv = rgv;
      // Paths must be read before the first refresh. Assigning Header a local value replaces its
      // binding, after which GetBindingExpression returns null.
      RegisterColumnHeaderBindings();
      HookRadGridViewEvents();
      HookDataViewEvents(_rgv.DataContext as INotifyPropertyChanged);
      RefreshColumnHeaders();
    }

    public void Dispose()
    {
      UnhookRadGridViewEvents();
      // Unhooks the current DataContext. Any earlier one was already unhooked when
      // DataContextChanged moved the subscription.
      UnhookDataViewEvents(_rgv.DataContext as INotifyPropertyChanged);
    }

    private void RegisterColumnHeaderBindings()
    {
      _columnVsHeaderBindingProperty.Clear();
      foreach (var column in _rgv.Columns)
      {
        _columnVsHeaderBindingProperty[column] = GetColumnHeaderBindingProperty(column);
      }
    }

    private void HookRadGridViewEvents()
    {
      _rgv.DataContextChanged += DataContextChanged;
    }

    private void UnhookRadGridViewEvents()
    {
      _rgv.DataContextChanged -= DataContextChanged;
    }

    private void RefreshColumnHeaders()
    {
      foreach (var column in _rgv.Columns)
      {
        RefreshColumnHeader(column);
      }
    }

    private static string GetColumnHeaderBindingProperty(GridViewColumn column)
    {
      var bindingExpression = column.GetBindingExpression(GridViewColumn.HeaderProperty);
      if (bindingExpression == null)
      {
        return null;
      }
      // Only the path text is kept. A dotted path such as A.B is later looked up as a single
      // property name, finds none, and that header stays unchanged.
      return bindingExpression.ParentBinding.Path.Path;
    }

    private string GetRegisteredColumnHeaderBindingProperty(GridViewColumn column)
    {
      string prop;
      if (_columnVsHeaderBindingProperty.TryGetValue(column, out prop))
      {
        return prop;
      }
      return null;
    }

    private void RefreshColumnHeader(GridViewColumn column)
    {
      // If DataContext does not implement INotifyPropertyChanged, no header is set, even when a
      // matching property exists.
      var control = _rgv.DataContext as INotifyPropertyChanged;
      if (control == null)
      {
        return;
      }
      var bindingProperty = GetRegisteredColumnHeaderBindingProperty(column);
      if (!string.IsNullOrEmpty(bindingProperty))
      {
        var prop = control.GetType().GetProperty(bindingProperty);
        if (prop != null)
        {
          // Header receives the property's raw value as an object, not converted to a string.
          column.Header = prop.GetValue(control, null);
        }
      }
    }

    private void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (!(sender is RadGridView))
      {
        return;
      }
      // Moving the subscription stops the previous data view from refreshing headers and releases
      // its reference to this helper.
      UnhookDataViewEvents(e.OldValue as INotifyPropertyChanged);
      HookDataViewEvents(e.NewValue as INotifyPropertyChanged);
      RefreshColumnHeaders();
    }

    private void HookDataViewEvents(INotifyPropertyChanged dataView)
    {
      if (dataView != null)
      {
        dataView.PropertyChanged += DataViewPropertyChanged;
      }
    }

    private void UnhookDataViewEvents(INotifyPropertyChanged dataView)
    {
      if (dataView != null)
      {
        dataView.PropertyChanged -= DataViewPropertyChanged;
      }
    }

    private void DataViewPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      foreach (var column in _rgv.Columns)
      {
        // A null or empty PropertyName, by convention meaning all properties changed, matches no
        // column here and triggers no refresh.
        if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName == GetRegisteredColumnHeaderBindingProperty(column))
        {
          RefreshColumnHeader(column);
        }
      }
    }
  }
}
