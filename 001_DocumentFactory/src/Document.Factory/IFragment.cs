namespace Document.Factory
{
    /// <summary>
    ///  A Fragment is a container of potentially different type of data.
    /// </summary>
    public interface IFragment
    {
	/// <summary>
	///  Adds a reference to a parent (fragment) which this fragment has
	///  lost over the course of the transformation.
	/// </summary>
	/// <param name="parent">The parent fragment.</param>
	void AddParent(IFragment parent);

	/// <summary>
	///  Returns the value of a property by name. 
	/// </summary>
	/// <param name="name">The property name.</param>
	/// <returns>The value. If the property is not present, string.Empty is returned.</returns>
	string PropertyValue(string name);

	/// <summary>
	///  Optionally gives access to property information about this fragment.
	/// </summary>
	Factory.Core.IPropertyProvider Metadata { get; }
    }
}
