using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents;
using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents.Navigation;
using System.Collections.ObjectModel;

namespace Example
{
    /// <summary>
    /// A named group of options.
    /// </summary>
    public class OptionGroup : IDisplayGroup
    {
        /// <summary>
        /// Creates a group with its name and options.
        /// </summary>
        public OptionGroup(string name, params Option[] options)
        {
            Name = name;
            Options = new ObservableCollection<IDisplayable>(options);
        }

        /// <summary>
        /// Gets the group's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the group's options.
        /// </summary>
        public ObservableCollection<IDisplayable> Options { get; }
    }
}
