namespace Document.Factory.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// Named properties; itself a property, so providers can nest.
    /// </summary>
    public interface IPropertyProvider : IProperty
    {
        IEnumerable<string> PropertyNames();

        /// <summary>
        /// Returns the property of that name, or null if there is none.
        /// </summary>
        IProperty Property(string name);
    }
}
