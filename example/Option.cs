using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents.Navigation;

namespace Example
{
    /// <summary>
    /// A named option.
    /// </summary>
    public class Option : IDisplayable
    {
        /// <summary>
        /// Creates an option with its name.
        /// </summary>
        public Option(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the option's name.
        /// </summary>
        public string Name { get; }
    }
}
