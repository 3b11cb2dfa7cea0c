using System.Collections.Generic;
using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents
{
    /// <summary>
    /// Locates each model's view through the DataTemplate that the application's
    /// resources hold for the model's type.
    /// </summary>
    public class ViewLocator<TLocatable> : IViewLocator<TLocatable> where TLocatable : class
    {
        /// <summary>
        /// Locates a view for each of the given models, in their order; a model whose
        /// type has no DataTemplate gets no view.
        /// </summary>
        /// <param name="models">The models whose views are located.</param>
        /// <returns>A list built once, so that enumerating it again creates no new views.</returns>
        public IEnumerable<LocatedView<TLocatable>> GetViews(IEnumerable<TLocatable> models)
        {
            var views = new List<LocatedView<TLocatable>>();

            foreach (var model in models)
            {
                var template = Application.Current.TryFindResource(new DataTemplateKey(model.GetType())) as DataTemplate;

                if (template != null)
                {
                    views.Add(new LocatedView<TLocatable>(template.LoadContent() as FrameworkElement, model));
                }
            }

            return views;
        }
    }
}
