using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.Behaviours
{
    /// <summary>
    /// Defines a behaviour that makes the element in which it is used
    /// display a View from an ItemsSource.
    /// </summary>
    public class ViewLocatorBehaviour<TLocatable> where TLocatable : class
    {
        /// <summary>
        /// Collection handlers attached per element, so they can be detached later.
        /// </summary>
        private static readonly ConditionalWeakTable<DependencyObject, NotifyCollectionChangedEventHandler> CollectionHandlers =
            new ConditionalWeakTable<DependencyObject, NotifyCollectionChangedEventHandler>();

        /// <summary>
        /// Default protected constructor.
        /// </summary>
        protected ViewLocatorBehaviour() { }
        #region Properties

        /// <summary>
        /// Get a value indicating whether we are in design mode.
        /// </summary>
        private static bool IsInDesignMode
        {
            get
            {
                // Reads the default value of the design-mode property's metadata, not a value on
                // any element; every callback below returns early when it is true, so nothing is
                // built at design time.
                PropertyMetadata metadata = DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject));
                return (bool)metadata.DefaultValue;
            }
        }
        #endregion

        #region ItemsSource

        /// <summary>
        /// Represents the bindable ItemsSource property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.RegisterAttached(nameof(ItemsSourceProperty).Substring(0, nameof(ItemsSourceProperty).Length - 8),
                typeof(ObservableCollection<TLocatable>),
                typeof(ViewLocatorBehaviour<TLocatable>),
                new FrameworkPropertyMetadata(null, ItemsSourceChanged));

        /// <summary>
        /// Gets the value of the ItemsSourceProperty.
        /// </summary>
        /// <param name="element">The element this behaviour is attached to.</param>
        /// <returns>The linked ItemsSource</returns>
        public static ObservableCollection<TLocatable> GetItemsSource(Panel element)
        {
            // When nothing is bound, a new empty collection is returned instead of null, so the
            // null checks after this call never skip a rebuild.
            var result = (ObservableCollection<TLocatable>)element.GetValue(ItemsSourceProperty);

            // An empty result clears the panel's children when a rebuild follows.
            if (result == null)
            {
                result = new ObservableCollection<TLocatable>();
            }

            return result;
        }

        /// <summary>
        /// Sets the value of the ItemsSource property.
        /// </summary>
        /// <param name="element">The element this behaviour is attached to.</param>
        /// <param name="options">The linked ItemsSource.</param> 
        public static void SetItemsSource(Panel element, ObservableCollection<TLocatable> options)
        {
            element.SetValue(ItemsSourceProperty, options);
        }

        /// <summary>
        /// Callback called when the ItemsSource is changed.
        /// </summary>
        private static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (IsInDesignMode)
            {
                return;
            }

            // The lambda captures the panel, so a shared collection's event still reaches the
            // right panel, and the same delegate instance must be kept to detach it later.
            NotifyCollectionChangedEventHandler handler = (sender, args) =>
             {
                 ItemsSourceCollectionChanged(sender, d, args);
             };

            if (e.OldValue != null)
            {
                // Detach old collection handler
                NotifyCollectionChangedEventHandler oldHandler;
                // The handler stored for this panel is the one attached to the old collection; a
                // freshly built lambda would not match it, and removing it would leave the old
                // subscription in place.
                if (CollectionHandlers.TryGetValue(d, out oldHandler))
                {
                    ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= oldHandler;
                }
            }

            // Removed unconditionally, because ConditionalWeakTable.Add throws when the key
            // already exists.
            CollectionHandlers.Remove(d);

            if (e.NewValue != null)
            {
                // Attach to new collection changes
                ((INotifyCollectionChanged)e.NewValue).CollectionChanged += handler;
                // The table holds the panel weakly, so the entry does not keep a removed panel
                // alive.
                CollectionHandlers.Add(d, handler);

                // Fire a collection changed event of the reset type
                handler(e.NewValue, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Responds to a collection changed event.
        /// </summary>
        private static void ItemsSourceCollectionChanged(object sender, DependencyObject d, NotifyCollectionChangedEventArgs e)
        {
            if (IsInDesignMode)
            {
                return;
            }

            Panel panel = d as Panel;
            var options = sender as ObservableCollection<TLocatable>;

            // Update the view's accordingly
            UpdateViews(panel, options, e);
        }
        #endregion

        #region Public ViewContainerStyle property

        /// <summary>
        /// The attached property name is the field name with the trailing "Property" (8 characters)
        /// removed, giving "ViewContainerStyle".
        /// </summary>
        public static readonly DependencyProperty ViewContainerStyleProperty =
            DependencyProperty.RegisterAttached(nameof(ViewContainerStyleProperty).Substring(0, nameof(ViewContainerStyleProperty).Length - 8),
                typeof(Style),
                typeof(ViewLocatorBehaviour<TLocatable>),
                new FrameworkPropertyMetadata(null, ViewContainerStyleChanged));

        /// <summary>
        /// Gets the current ViewContainer style.
        /// </summary>        
        public static Style GetViewContainerStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(ViewContainerStyleProperty);
        }

        /// <summary>
        /// Sets the view container style.
        /// </summary>
        public static void SetViewContainerStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ViewContainerStyleProperty, value);
        }

        /// <summary>
        /// Change the view container style.
        /// </summary>
        private static void ViewContainerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (IsInDesignMode)
            {
                return;
            }

            Panel panel = d as Panel;

            // Update views container style
            var items = GetItemsSource(panel);

            if (items != null)
            {
                // Container style is applied only when a container is created, so every view is
                // recreated to pick up the new style.
                UpdateViews(panel, items, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
        #endregion

        #region Public ContentPadding property

        public static readonly DependencyProperty ContentPaddingProperty =
            DependencyProperty.RegisterAttached(nameof(ContentPaddingProperty).Substring(0, nameof(ContentPaddingProperty).Length - 8),
                typeof(Thickness),
                typeof(ViewLocatorBehaviour<TLocatable>),
                new FrameworkPropertyMetadata(new Thickness(), ContentPaddingChanged));

        /// <summary>
        /// Gets the content padding.
        /// </summary>        
        public static Thickness GetContentPadding(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(ContentPaddingProperty);
        }

        /// <summary>
        /// Sets the content padding.
        /// </summary>
        public static void SetContentPadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ContentPaddingProperty, value);
        }

        /// <summary>
        /// Change the content padding.
        /// </summary> 
        private static void ContentPaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (IsInDesignMode)
            {
                return;
            }

            Panel panel = d as Panel;

            // Attempt to update the existing view's content padding
            var items = GetItemsSource(panel);

            if (items != null)
            {
                // Padding is copied onto each container when it is created, so a change takes
                // effect only through a full rebuild.
                UpdateViews(panel, items, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
        #endregion

        #region Public IsOnlyOne property

        /// <summary>
        /// Without metadata, the default is false and no callback runs, so setting it has no side
        /// effects.
        /// </summary>
        public static readonly DependencyProperty IsOnlyOneProperty =
            DependencyProperty.RegisterAttached(nameof(IsOnlyOneProperty).Substring(0, nameof(IsOnlyOneProperty).Length - 8),
                typeof(bool),
                typeof(ViewLocatorBehaviour<TLocatable>));

        /// <summary>
        /// Gets whether that view is the only one.
        /// </summary> 
        public static bool GetIsOnlyOne(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsOnlyOneProperty);
        }

        /// <summary>
        /// Sets whether that view is the only one.
        /// </summary> 
        public static void SetIsOnlyOne(DependencyObject obj, bool isOnlyOne)
        {
            obj.SetValue(IsOnlyOneProperty, isOnlyOne);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Resolve views for all models in the collection
        /// and update the view's container accordingly.
        /// </summary>        
        private static void UpdateViews(Panel panel, ObservableCollection<TLocatable> options, NotifyCollectionChangedEventArgs e)
        {
            // Retrieve the IViewLocator from the IoC container.
            var viewLocator = (IViewLocator<TLocatable>)CommonServiceLocator.ServiceLocator.Current.GetService(typeof(IViewLocator<TLocatable>));

            // Analyze the CollectionChanged event EventArgs
            switch (e.Action)
            {
                // Replace, Move and Remove are not handled item by item; all of them fall through
                // to a full rebuild.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Reset:
                    {
                        // completely reset the item collection
                        panel.Children.Clear();

                        // Obtain an IEnumerable of views from teh provided TLocatable models
                        var views = viewLocator.GetViews(options);

                        // Views are counted once here and enumerated again by AddViews, so
                        // GetViews may be enumerated twice.
                        int viewCount = views.Count();

                        // Add all re-obtained views to the panel
                        AddViews(panel, views, 0, viewCount > 1);
                        break;
                    }
                case NotifyCollectionChangedAction.Add:
                    {
                        // A single existing child was marked as the only one; it loses that flag
                        // before more views join it.
                        if (panel.Children.Count == 1)
                        {
                            // The only view currently in the panel will be set to false if it is the only one
                            SetIsOnlyOne(panel.Children[0], false);
                        }
                        // Obtain an IEnumerable of views from the newly added TLocatable models
                        var views = viewLocator.GetViews(e.NewItems.OfType<TLocatable>());

                        // Treat all known existing model objects as the total amount of views. Exactness not relevant here.
                        var moreThanOne = panel.Children.Count + views.Count() > 1;

                        // Insert the new views at the new models' index in the collection, or at the panel's
                        // end when models without a view leave the panel shorter than that index
                        AddViews(panel, views, Math.Min(e.NewStartingIndex, panel.Children.Count), moreThanOne);
                        break;
                    }
            }
        }

        /// <summary>
        /// Given an IEnumerable of LocatedViews, set their containers and display status in the panel,
        /// inserting them in order from the given index.
        /// </summary>
        private static void AddViews(Panel panel, IEnumerable<LocatedView<TLocatable>> views, int index, bool moreThanOne)
        {
            foreach (var view in views)
            {
                // Create the container
                ContentControl control = new ContentControl();

                // Obtain the ViewContainerStyle and apply it
                var style = GetViewContainerStyle(panel);

                // Determine whether we should apply the ViewContainerStyle or
                // simply reset the FocusScope attached property
                if (style != null)
                {
                    control.Style = style;
                }
                else
                {
                    // Without a style, each container is explicitly not a focus scope, so keyboard
                    // focus inside the view stays in the window's scope.
                    control.SetValue(FocusManager.IsFocusScopeProperty, false);
                }

                control.Padding = GetContentPadding(panel);
                // The located element becomes the container's content, and its data context is the
                // model object that produced it.
                control.Content = view.Element;
                // Setting DataContext after Content lets the view inherit the model through the
                // container.
                control.DataContext = view.Object;

                // Apply the IsOnlyOne attachment property
                SetIsOnlyOne(control, !moreThanOne);

                // Insert the content control into the item panel
                panel.Children.Insert(index++, control);
            }
        }
        #endregion
    }
}
